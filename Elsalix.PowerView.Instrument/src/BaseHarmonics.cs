/*
 * Derives harmonic data from sampled waveforms using the 2048-point spectrum from
 * GetHarmonicComponents. For waveform snapshot records, each selected measurement adds a harmonic
 * channel, an interharmonic channel and a first-harmonic vector to the record. GetSignalingValue
 * reads the amplitude near one signaling frequency from the same kind of spectrum. The harmonic
 * math treats every 20th bin as the next harmonic order.
 */
using System;

using Elsalix.PowerView.Common;
using Elsalix.PowerView.Common.Fourier;
using Elsalix.PowerView.Connections;
using Elsalix.PowerView.PQ;

namespace Elsalix.PowerView.Instrument
{
    public class BaseHarmonics : IPostProcessing
    {
        public BaseHarmonics()
        {
        }

        private void CalculateHarmonics(PQDataSingleRecord pqDataSingleRecord)
        {
            Log.DebugWriteLine(this, "Calculating harmonics (for snapshots only)");

            if (pqDataSingleRecord?.PQRecordProperties == null)
            {
                return;
            }

            if (pqDataSingleRecord.IsRecordWaveformSnapshot)
            {
                // Only the measurements returned for VoltageL1 and CurrentL1 are analysed, and
                // each one adds two channels and one vector to the same record.
                pqDataSingleRecord.PQRecord
                    .GetMeasurements(QuantityType.VoltageL1, QuantityType.CurrentL1)
                    .ExecuteForAll(meas =>
                    {
                        var harmos = GetHarmonicsAndVectors(meas);
                        pqDataSingleRecord.PQRecord.AddChannel(harmos.HarmonicChannel);
                        pqDataSingleRecord.PQRecord.AddChannel(harmos.InterHarmonicChannel);
                        pqDataSingleRecord.PQRecord.AddVector(harmos.FirstHarmonic);
                    });
            }
        }

        public HarmonicCalculation GetHarmonicsAndVectors(IPQMeasurement measurement)
        {
            var meas = measurement.AsArray;
            // At most 51 orders (0 to 50) are produced, fewer for short input: 1024 samples give
            // 512 / 10 = 51, while 400 samples give only 20.
            var numOfHarmonics = 51;
            if (((meas.Length / 2) / 10) < 51)
            {
                numOfHarmonics = (meas.Length / 2) / 10;
            }

            var harmoFourier = GetHarmonicComponents(meas);

            var HarmonicComp = new float[numOfHarmonics];
            // Order 0 is the DC term: the bin-0 modulus divided by the FFT length of 2048.
            HarmonicComp[0] = harmoFourier[0].GetModulus() / harmoFourier.Length;

            for (var i = 1; i < numOfHarmonics; i++)
            {
                // Order i combines bin i * 20 with one neighbour bin on each side as the root of
                // their summed squared moduli; Length / 100 is integer division (2048 / 100 = 20),
                // so the result is divided by 2000 overall, and order 50 reaches bin 1001.
                var index = i * 20;
                HarmonicComp[i] = (float)(Math.Sqrt(harmoFourier[index - 1].GetModulusSquared() + harmoFourier[index].GetModulusSquared() + harmoFourier[index + 1].GetModulusSquared()) * Math.Sqrt(2) / (harmoFourier.Length / 100) / 100);
            }

            PQChannel harChan = new PQChannel(measurement.QuantityInfo.SetIsHarmonicListSnapshot(measurement.QuantityInfo.QuantityType.GetHarmonicType()));
            var desiredUnitLib = PQConversion.GetDefaultUnit(measurement.QuantityInfo.QuantityType);
            var measInfo1 = new UnitInfo(desiredUnitLib, measurement.UnitInfo.UnitPrefix);
            PQMeasurement harmMeasur = new PQMeasurement(IntervalType.Normal, measInfo1, HarmonicComp);
            harChan.PQMeasurements.Add(harmMeasur);


            // Interharmonic group k sums the squared moduli of the six bins from k * 20 + 2 to k *
            // 20 + 7 (bins 2 to 7 for k = 0), then scales by sqrt 2 / 2048.
            var InterHarmonicComp = new float[numOfHarmonics];
            for (int index = 0; index < numOfHarmonics; index++)
            {
                var HarmIndex = (index * 20) + 2;
                var HarmIndexTo = (index * 20) + 8;
                float TempMeas = 0;

                for (var j = HarmIndex; j < HarmIndexTo; j++)
                {
                    TempMeas += harmoFourier[j].GetModulusSquared();
                }

                InterHarmonicComp[index] = (float)(Math.Sqrt(TempMeas) * Math.Sqrt(2) / harmoFourier.Length);
            }
            PQChannel inharChan = new PQChannel(measurement.QuantityInfo.SetIsInterHarmonicListSnapshot(measurement.QuantityInfo.QuantityType.GetInterHarmonicType()));
            
            var measInfo2 = new UnitInfo(desiredUnitLib, measurement.UnitInfo.UnitPrefix);
            var Intharmeas = new PQMeasurement(IntervalType.Normal, measInfo2, InterHarmonicComp);
            inharChan.PQMeasurements.Add(Intharmeas);

            // Bin 20 holds the first harmonic; both parts are scaled by sqrt 2 over the original
            // sample count rather than the padded length, and the real part is negated.
            var firstHarmonicFourier = harmoFourier[20];
            VectorValue firstHarmonicVector = new VectorValue(measurement.QuantityInfo.SetIsSingleHarmonic(measurement.QuantityInfo.PhaseType, 1), harmMeasur.UnitInfo)
            {
                Real = -(firstHarmonicFourier.Re * Math.Sqrt(2)) / meas.Length,
                Imag = (firstHarmonicFourier.Im * Math.Sqrt(2)) / meas.Length
            };

            return new HarmonicCalculation(harChan, inharChan, firstHarmonicVector);
        }

        public ScalarValue GetSignalingValue(IPQMeasurement meas, AdditionalQuantityInfo signalingInfo)
        {
            var value = GetSignalingValueInternal(meas, signalingInfo.SignalingFrequency);
            return new ScalarValue(meas.QuantityInfo.SetQuantityType(QuantityType.Signaling).SetAdditionalInfo(signalingInfo), meas.UnitInfo, value);
        }

        private double GetSignalingValueInternal(IPQMeasurement measurement, double sigFrequency)
        {
            var meas = measurement.AsArray;
            var harmoFourier = GetHarmonicComponents(meas);

            // The frequency is scaled by 1000 and truncated, then divided by 5000, so each bin
            // spans 5 frequency units: 200 gives bin 40 exactly, while 216.66 gives 216660 and bin
            // 43 with a remainder.
            int resFreq2 = (int)(sigFrequency * 1000);
            int j2 = resFreq2 / 5000;

            if ((resFreq2 % 5000) == 0)
            {
                // An exact bin match uses that single bin, scaled by sqrt 2 / 1024.
                return harmoFourier[j2].GetModulus() * Math.Sqrt(2) / 1024;
            }
            else
            {
                // Clamping to 1..509 keeps the three-bin window j2 - 1 to j2 + 1 inside bins
                // 0..510; for 216.66 the window is bins 42 to 44.
                if (j2 == 0)
                {
                    j2 = 1;
                }
                else if (j2 > 509)
                {
                    j2 = 509;
                }

                double TempMeas = 0;
                for (var j = j2 - 1; j < j2 + 2; j++)
                {
                    TempMeas += harmoFourier[j].GetModulusSquared();
                }

                return Math.Sqrt(TempMeas) * Math.Sqrt(2) / (1024);

            }
        }

        private static ComplexF[] GetHarmonicComponents(float[] meas)
        {
            // Samples are zero-padded to 2048 points; Array.Copy throws if the input holds more
            // than 2048 samples.
            var fftOut = new float[2048];
            Array.Copy(meas, fftOut, meas.Length);
            var canvasSize = fftOut.Length;
            var FFT = new ComplexF[canvasSize];

            //FFT Calculation
            for (int i = 0; i < canvasSize; i++)
            {
                FFT[i] = fftOut[i];
            }

            Common.Fourier.Fourier.FFT(FFT, FourierDirection.Forward);
            return FFT;
        }

        public void Process(PQDataSingleRecord pqDataSingleRecord)
        {
            CalculateHarmonics(pqDataSingleRecord);
        }
    }
}
