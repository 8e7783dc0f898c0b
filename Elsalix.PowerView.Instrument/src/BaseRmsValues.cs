/*
 * Recomputes the scalar results of a waveform snapshot record from its raw measurements. It
 * derives RMS, peak, crest factor, THD, frequency average, per-phase and total powers, and power
 * and displacement factors. Process hands the record to CalculateScalars, which starts from the
 * record's existing scalars and sends each measurement to a calculator chosen by quantity type. It
 * then picks the three-wire or four-wire power path from the wiring configuration, removes
 * duplicates and writes the list back into the record. Calculators come from virtual factory
 * methods and hold the parent, through which they reach the shared scaling and the other
 * factories. Voltage and current RMS values must be in the list before the power calculators run.
 */
using Elsalix.PowerView.Common;
using Elsalix.PowerView.Common.Fourier;
using Elsalix.PowerView.PQ;
using System;
using System.Collections.Generic;

namespace Elsalix.PowerView.Instrument
{
    /// <summary>
    /// Each Get...Calculator call builds a new calculator instance, so calculators keep no state
    /// between records. A subclass overrides a factory to replace one step of the pipeline.
    /// </summary>
    public class BaseRmsValues : IPostProcessing
    {
        /// <summary>
        /// The voltage/current calculator below creates BaseSimpleRms directly rather than calling
        /// this method.
        /// </summary>
        public virtual SimpleRmsCalculator GetSimpleRmsCalculator()
        {
            return new BaseSimpleRms();
        }

        protected virtual QuantityAvgSmartQuListCalculator GetFrequencyCalculator()
        {
            return new BaseFrequencyAvgSmartQuList(this);
        }

        protected virtual QuantityRmsSmartQuListCalculator GetVoltageCurrentCalculator()
        {
            return new BaseVoltageCurrentRmsSmartQuList(this);
        }

        protected virtual QuantityRmsSmartQuListCalculator GetVoltageCurrentHarmonicsCalculator()
        {
            return new BaseVoltageCurrentHarmonicsRmsSmartQuList(this);
        }

        protected virtual PhaseRmsCalculator GetPower4WCalculator()
        {
            return new BasePower4WRms(this);
        }

        protected virtual TotalsRmsCalculator GetPower3WCalculator()
        {
            return new BasePower3WRms(this);
        }

        protected virtual TotalsRmsCalculator GetTotalsCalculator()
        {
            return new BaseTotalsRms(this);
        }

        /// <summary>
        /// The scaling given here is the one every calculator reads through GetScaling. It supplies
        /// the square root and noise correction for RMS and the sign of reactive power.
        /// </summary>
        public BaseRmsValues(BaseScaling scaling)
        {
            _scaling = scaling;
        }

        public BaseScaling GetScaling()
        {
            return _scaling;
        }

        /// <summary>
        /// The four-wire calculator uses this to take the first-harmonic vectors of voltage and
        /// current for the displacement factor.
        /// </summary>
        public virtual BaseHarmonics GetHarmonicsCalculator()
        {
            return new BaseHarmonics();
        }

        /// <summary>
        /// Shared by the three-wire and totals paths to turn total P, Q and S into a total power
        /// factor.
        /// </summary>
        protected virtual BaseTotalsFactors GetTotalsFactorsCalculator()
        {
            return new BaseTotalsFactors(this);
        }

        public void Process(PQDataSingleRecord pqDataSingleRecord)
        {
            CalculateRMSvalues(pqDataSingleRecord);
        }

        #region Internal

        /// <summary>
        /// Only records that are waveform snapshots and carry properties are processed; any other
        /// record passes through unchanged. The result is computed before the record's scalar list
        /// is cleared. Because that result is seeded with the existing scalars, clearing and
        /// refilling replaces the list rather than dropping its earlier entries.
        /// </summary>
        protected virtual void CalculateRMSvalues(PQDataSingleRecord pqDataSingleRecord)
        {
            Log.DebugWriteLine(this, "Calculating RMS values (for snapshots only)");

            if (pqDataSingleRecord != null &&
                pqDataSingleRecord.PQRecordProperties != null &&
                pqDataSingleRecord.IsRecordWaveformSnapshot)
            {
                var measurementData = MeasurementData.CreateFrom(
                    pqDataSingleRecord.PQRecord.GetMeasurements(),
                    pqDataSingleRecord.PQRecordProperties.ActualSettingsUsed);
                var rmsValues = CalculateScalars(measurementData, pqDataSingleRecord.PQRecord.GetScalars());
                pqDataSingleRecord.PQRecord.PQScalars.Clear();
                pqDataSingleRecord.PQRecord.PQScalars.AddRange(rmsValues);
            }
        }

        /// <summary>
        /// Public, so the scalar pipeline can run on measurement data without a record.
        /// </summary>
        public SmartQUList<ScalarValue> CalculateScalars(IMeasurementData measurementData, IEnumerable<ScalarValue> existingScalars)
        {
            // Seeded with the existing scalars, and each calculator below but the totals one
            // receives this growing list. Order matters: the power calculators read the V/A RMS
            // values added by the loop, and the totals calculator gets only the per-phase powers
            // computed just before it.
            var calculatedValues = new SmartQUList<ScalarValue>(existingScalars);
            // Measurements are handled in their stored order. A later measurement's calculator
            // sees the values that earlier ones added.
            foreach (var single in measurementData.Measurements)
            {
                var pq = single.Measurement;
                ISmartQUListCalculator calc = null;
                // Quantity types other than V, A, the two harmonic RMS types and Frequency get no
                // calculator and add nothing here.
                switch (pq.QuantityInfo.QuantityType)
                {
                    case QuantityType.V: case QuantityType.A:
                        calc = GetVoltageCurrentCalculator();
                        break;
                    case QuantityType.harmRealVrms: case QuantityType.harmRealArms:
                        calc = GetVoltageCurrentHarmonicsCalculator();
                        break;
                    case QuantityType.Frequency:
                        calc = GetFrequencyCalculator();
                        break;
                }

                if (calc != null)
                {
                    // The V/A calculator checks this growing list for an existing RMS before it
                    // computes one, so an RMS already present is reused and not added again.
                    calculatedValues.AddRange(calc.GetCalculatedValues(single, calculatedValues));
                }
            }
            var wiringConfiguration = measurementData.Settings.WiringConfiguration;
            // Only ThreePhaseThreeWireType1 takes the three-wire path; every other wiring
            // configuration gets per-phase powers plus totals.
            if (wiringConfiguration == WiringConfiguration.ThreePhaseThreeWireType1)
            {
                calculatedValues.AddRange(GetPower3WCalculator().GetCalculatedValues(measurementData, calculatedValues));
            }
            else
            {
                var phasePowers = GetPower4WCalculator().GetCalculatedValues(measurementData, calculatedValues);
                calculatedValues.AddRange(phasePowers);
                // The totals calculator gets only the per-phase powers from the line above, so it
                // sums exactly those P and Q values and nothing else in the list.
                calculatedValues.AddRange(GetTotalsCalculator().GetCalculatedValues(measurementData, phasePowers));
            }
            // Entries whose QuantityInfo and UnitInfo both compare equal under == count as
            // duplicates and collapse to one.
            return calculatedValues.Distinct((ScalarValue a, ScalarValue b) => a.QuantityInfo == b.QuantityInfo && a.UnitInfo == b.UnitInfo);
        }

        /// <summary>
        /// Per-measurement calculator for voltage, current and harmonic RMS. It takes one
        /// measurement and the scalars gathered so far.
        /// </summary>
        public abstract class QuantityRmsSmartQuListCalculator : ISmartQUListCalculator
        {
            public abstract SmartQUList<ScalarValue> GetCalculatedValues(ISingleMeasurement measurement,
              SmartQUList<ScalarValue> existingScalars);
        }
        /// <summary>
        /// Per-measurement calculator for averaged quantities. Its signature is the same as the RMS
        /// one, so the dispatch loop can hold either as ISmartQUListCalculator.
        /// </summary>
        public abstract class QuantityAvgSmartQuListCalculator : ISmartQUListCalculator
        {
            public abstract SmartQUList<ScalarValue> GetCalculatedValues(ISingleMeasurement measurement,
              SmartQUList<ScalarValue> existingScalars);
        }
        /// <summary>
        /// Works on the whole measurement set rather than one measurement, because power needs
        /// voltage and current together.
        /// </summary>
        public abstract class PhaseRmsCalculator
        {
            public abstract SmartQUList<ScalarValue> GetCalculatedValues(IMeasurementData measurements,
              SmartQUList<ScalarValue> existingScalars);
        }
        /// <summary>
        /// Produces unit-level totals. The three-wire power calculator and the totals summer both
        /// derive from it.
        /// </summary>
        public abstract class TotalsRmsCalculator
        {
            public abstract SmartQUList<ScalarValue> GetCalculatedValues(IMeasurementData measurements,
              SmartQUList<ScalarValue> existingScalars);
        }

        /// <summary>
        /// Turns raw samples into an RMS value. The scaling supplies the square root and the noise
        /// correction.
        /// </summary>
        public abstract class SimpleRmsCalculator
        {
            public abstract double GetRms(BaseScaling scaling, float[] meas, double noiseCorrection);
        }

        /// <summary>
        /// Returns the arithmetic mean of the frequency samples. For example, samples 49.9 and 50.1
        /// give 50.0.
        /// </summary>
        private class BaseFrequencyAvgSmartQuList : QuantityAvgSmartQuListCalculator
        {
            private readonly BaseRmsValues _parent;

            public BaseFrequencyAvgSmartQuList(BaseRmsValues parent)
            {
                _parent = parent;
            }

            public override SmartQUList<ScalarValue> GetCalculatedValues(ISingleMeasurement measurement, SmartQUList<ScalarValue> existingScalars)
            {
                var calculatedValues = new SmartQUList<ScalarValue>();
                var pq = measurement.Measurement;
                var pqData = pq.AsArray;
                var count = pqData.Length;
                // An empty sample array returns an empty list before the division by count.
                if (count == 0)
                {
                    return calculatedValues;
                }
                var quantityType = pq.QuantityInfo.QuantityType;
                var phaseType = pq.QuantityInfo.PhaseType;
                var unitPrefix = pq.UnitInfo.UnitPrefix;
                var phaseNo = pq.QuantityInfo.PhaseNumber;
                var avg = 0.0;
                for (int i = 0; i < count; i++)
                {
                    avg += pqData[i];
                }
                avg /= count;
                if (quantityType == QuantityType.Frequency)
                {
                    calculatedValues.Add(new ScalarValue(new QuantityInfo(QuantityType.Frequency, phaseType, phaseNo), unitPrefix, avg));
                }
                return calculatedValues;
            }
        }

        /// <summary>
        /// Computes total P, Q and S from line voltages and phase currents when there is no
        /// neutral. It reads the raw waveforms directly instead of per-phase scalars.
        /// </summary>
        private class BasePower3WRms : TotalsRmsCalculator
        {
            private readonly BaseRmsValues _parent;

            public BasePower3WRms(BaseRmsValues parent)
            {
                _parent = parent;
            }

            public override SmartQUList<ScalarValue> GetCalculatedValues(IMeasurementData measurementData, SmartQUList<ScalarValue> allScalarValues)
            {
                var calculatedScalars = new SmartQUList<ScalarValue>();
                var allMeasurements = measurementData.GetIPQMeasurements();
                var voltages = allMeasurements.FilterByQuantityPhase(QuantityType.V, PhaseType.Line);
                var currents = allMeasurements.FilterByQuantity(QuantityType.A);
                var scaling = _parent.GetScaling();
                // Fewer than three line voltages or three currents yields an empty list, so no
                // totals are produced for that record.
                if (voltages.Count < 3 || currents.Count < 3)
                    return calculatedScalars;
                var v_L1 = voltages.FindByPhase(1).AsArray;
                var v_L2 = voltages.FindByPhase(2).AsArray;
                var v_L3 = voltages.FindByPhase(3).AsArray;
                var i_L1 = currents.FindByPhase(1).AsArray;
                var i_L2 = currents.FindByPhase(2).AsArray;
                var i_L3 = currents.FindByPhase(3).AsArray;
                // Indexed directly by phase number 1 to 3, which is why the arrays have length 4.
                var VRMS = new double[4];
                var IRMS = new double[4];
                allScalarValues.FilterByQuantityPhaseType(QuantityType.V, PhaseType.Line).ExecuteForAll(scalar => VRMS[scalar.QuantityInfo.PhaseNumber] = scalar.Value);
                allScalarValues.FilterByQuantity(QuantityType.A).ExecuteForAll(scalar => IRMS[scalar.QuantityInfo.PhaseNumber] = scalar.Value);
                double Vrs = this.GetPowerFromUI(v_L1, i_L1);
                // The next two products are negated; Vts and Vtr enter the P and Q formulas with
                // the opposite sign.
                double Vts = -this.GetPowerFromUI(v_L2, i_L3);
                double Vtr = -this.GetPowerFromUI(v_L3, i_L1);
                double Vrt = this.GetPowerFromUI(v_L3, i_L3);
                // Active power is the sum of the two averaged voltage-current products.
                double P = Vrs + Vts;
                double Q = 1.0 / Math.Sqrt(3.0) * (2.0 * (Vtr - Vrt) + Vts - Vrs);
                // S is taken from P and Q. For example, P = 3 and Q = 4 give S = 5.
                double S = Math.Sqrt(Math.Pow(P, 2.0) + Math.Pow(Q, 2.0));
                calculatedScalars.Add(new ScalarValue(new QuantityInfo(QuantityType.ActivePower, PhaseType.Unit), P));
                calculatedScalars.Add(new ScalarValue(new QuantityInfo(QuantityType.ApparentPower, PhaseType.Unit), S));
                calculatedScalars.Add(new ScalarValue(new QuantityInfo(QuantityType.ReactivePower, PhaseType.Unit), Q));
                // Adds the total power factor derived from these three values.
                calculatedScalars.AddRange(_parent.GetTotalsFactorsCalculator().GetRmsValuesFromTotalPowers(P, Q, S));
                return calculatedScalars;
            }

            /// <summary>
            /// Mean of the sample-wise products over the voltage length, so the current array must
            /// be at least as long. An empty array gives 0.0/0, which is NaN.
            /// </summary>
            private double GetPowerFromUI(float[] volt, float[] curr)
            {
                double power = 0.0;
                int count = volt.Length;
                for (int i = 0; i < count; ++i)
                {
                    power += volt[i] * curr[i];
                }
                return power / count;
            }
        }

        /// <summary>
        /// For each of phases 1 to 3, derives P, S, Q, power factor and displacement factor. It
        /// pairs the phase's raw V and A waveforms with the RMS values already in the scalar list.
        /// </summary>
        private class BasePower4WRms : PhaseRmsCalculator
        {
            private readonly BaseRmsValues _parent;

            public BasePower4WRms(BaseRmsValues parent)
            {
                _parent = parent;
            }

            public override SmartQUList<ScalarValue> GetCalculatedValues(IMeasurementData measurementData, SmartQUList<ScalarValue> existingScalarValues)
            {
                var calculatedValues = new SmartQUList<ScalarValue>();   // Return list
                var scaling = _parent.GetScaling();
                for (int phaseNumber = 1; phaseNumber <= 3; phaseNumber++)
                {
                    var phaseMeasurements = measurementData.GetIPQMeasurements().FilterByPhase(phaseNumber);
                    // A phase with no measurements, or lacking either a current or a voltage
                    // measurement, is skipped and adds no values.
                    if (phaseMeasurements.Count == 0) continue;
                    var phaseScalarValues = existingScalarValues.FilterByPhase(phaseNumber);
                    var currMeasurement = phaseMeasurements.FindByQuantity(QuantityType.A);
                    var voltMeasurement = phaseMeasurements.FindByQuantity(QuantityType.V);
                    if (currMeasurement == null || voltMeasurement == null) continue;

                    double rms_v = 0;
                    double rms_i = 0;
                    // The voltage RMS must be a phase-type scalar; a current RMS of any phase type
                    // is accepted.
                    var rms_v_scalar = phaseScalarValues.FindByQuantityPhaseType(QuantityType.V, PhaseType.Phase);
                    var rms_i_scalar = phaseScalarValues.FindByQuantity(QuantityType.A);
                    // If either RMS scalar is missing, the phase produces no power values at all.
                    if (rms_v_scalar != null && rms_i_scalar != null)
                    {
                        rms_v = rms_v_scalar.Value;
                        rms_i = rms_i_scalar.Value;

                        var volt = voltMeasurement.AsArray;
                        var curr = currMeasurement.AsArray;
                        // The loop runs over the current length, so the voltage array must be at
                        // least that long.
                        var count = curr.Length;
                        double pw = 0;
                        for (int i = 0; i < count; i++)
                        {
                            pw += curr[i] * volt[i];
                        }
                        // Active power is the mean of the instantaneous products v·i.
                        var p = pw / count;
                        // Apparent power is Vrms·Irms and carries the sign of p; when p is 0,
                        // Math.Sign makes s 0. For example, Vrms 230, Irms 10 and p 1840 give s
                        // 2300.
                        double s = rms_i * rms_v * Math.Sign(p);
                        double q;
                        // The guard keeps the square root real when |p| reaches |s|, in which case
                        // q is 0. Continuing the example, q = sqrt(2300² − 1840²) = 1380.
                        if (Math.Abs(s) > Math.Abs(p))
                        {
                            q = Math.Sqrt(Math.Pow(s, 2.0) - Math.Pow(p, 2.0));
                        }
                        else
                        {
                            q = 0.0;
                        }

                        // Pythagoras gives only the size of q, so its sign comes from the
                        // scaling's comparison of the two waveforms.
                        int q_sign = scaling.GetQsign(voltMeasurement.AsArray, currMeasurement.AsArray);
                        if (q_sign < 0)
                            q = -q;

                        calculatedValues.Add(new ScalarValue(new QuantityInfo(QuantityType.ActivePower, PhaseType.Phase, phaseNumber), p));
                        calculatedValues.Add(new ScalarValue(new QuantityInfo(QuantityType.ApparentPower, PhaseType.Phase, phaseNumber), s));
                        calculatedValues.Add(new ScalarValue(new QuantityInfo(QuantityType.ReactivePower, PhaseType.Phase, phaseNumber), q));

                        var PF = 0.0;
                        // PF is p/|s| and keeps the sign of p; in the example it is 1840/2300 =
                        // 0.8. A zero s gives NaN.
                        if (s != 0)
                        {
                            PF = p / Math.Abs(s);
                        }
                        else
                        {
                            PF = double.NaN;
                        }
                        QuantityType pft;
                        QuantityType disp;
                        // P and Q with the same sign are labelled inductive; opposite signs, or
                        // either value zero, are labelled capacitive. The same choice labels the
                        // displacement factor below.
                        if ((p > 0 && q > 0) || (p < 0 && q < 0))
                        {
                            pft = QuantityType.PowerFactorInductive;
                            disp = QuantityType.DisplacementFactorInductive;
                        }
                        else
                        {
                            pft = QuantityType.PowerFactorCapacitive;
                            disp = QuantityType.DisplacementFactorCapacitive;
                        }
                        calculatedValues.Add(new ScalarValue(new QuantityInfo(pft, PhaseType.Phase, phaseNumber), PF));

                        var harmonicsCalculator = _parent.GetHarmonicsCalculator();
                        VectorValue hVec_i = harmonicsCalculator.GetHarmonicsAndVectors(currMeasurement).FirstHarmonic;
                        VectorValue hVec_v = harmonicsCalculator.GetHarmonicsAndVectors(voltMeasurement).FirstHarmonic;
                        double Cos_Phi;
                        // A missing, NaN or zero RMS gives NaN, even though the harmonic vectors
                        // were already computed.
                        if (Double.IsNaN(rms_i) || Double.IsNaN(rms_v) || rms_i == 0 || rms_v == 0)
                        {
                            Cos_Phi = double.NaN;
                        }
                        else
                        {
                            // The phase angle is the current fundamental's angle minus the voltage
                            // fundamental's. Cosine is even, so swapping the order would not
                            // change the result.
                            double phi_1 = Math.Atan2(hVec_i.Imag, hVec_i.Real) - Math.Atan2(hVec_v.Imag, hVec_v.Real);
                            Cos_Phi = Math.Cos(phi_1);
                        }
                        calculatedValues.Add(new ScalarValue(new QuantityInfo(disp, PhaseType.Phase, phaseNumber), Cos_Phi));
                    }
                }
                return calculatedValues;
            }
        }

        /// <summary>
        /// Computes sqrt(sum/n) as sqrt(sum·100/n)/10, which is equal in value. For example,
        /// samples 3, −3, 3, −3 give 36·100/4 = 900, then sqrt 30, then 30/10 = 3. The result is
        /// then passed to the scaling's noise correction.
        /// </summary>
        private class BaseSimpleRms : SimpleRmsCalculator
        {
            public override double GetRms(BaseScaling scaling, float[] meas, double noiseCorrection)
            {
                double sum = 0;
                for (int i = 0; i < meas.Length; i++)
                {
                    double d = meas[i];
                    sum += d * d;
                }
                return scaling.NoiseCorrectionRms(scaling.NativeSqrt(sum * 100 / meas.Length) / 10, noiseCorrection);
            }
        }

        /// <summary>
        /// Protected, so subclasses can extend it. It produces only a total power factor; there is
        /// no total displacement factor.
        /// </summary>
        protected class BaseTotalsFactors
        {
            private readonly BaseRmsValues _parent;

            public BaseTotalsFactors(BaseRmsValues parent)
            {
                _parent = parent;
            }

            public SmartQUList<ScalarValue> GetRmsValuesFromTotalPowers(double totalsActivePower, double totalsReactivePower, double totalsApparentPower)
            {
                var calcScalars = new SmartQUList<ScalarValue>();

                // Totals
                var Phi = 0.0;
                // An apparent power at or below double.Epsilon gives NaN instead of a division by
                // zero.
                if (Math.Abs(totalsApparentPower) > double.Epsilon)
                {
                    // Both callers build S with Math.Sqrt, so it is non-negative here and the
                    // factor carries the sign of P.
                    Phi = totalsActivePower / totalsApparentPower;
                }
                else
                {
                    Phi = double.NaN;
                }
                QuantityType pft;
                if ((totalsActivePower > 0 && totalsReactivePower > 0) || (totalsActivePower < 0 && totalsReactivePower < 0))
                {
                    pft = QuantityType.PowerFactorInductive;
                }
                else
                {
                    pft = QuantityType.PowerFactorCapacitive;
                }
                // Uses the constructor that takes the quantity type and phase type directly, with
                // no phase number.
                calcScalars.Add(new ScalarValue(pft, PhaseType.Unit, Phi));
                return calcScalars;
            }
        }

        /// <summary>
        /// Sums the per-phase active and reactive powers it receives into unit totals.
        /// </summary>
        private class BaseTotalsRms : TotalsRmsCalculator
        {
            private readonly BaseRmsValues _parent;

            public BaseTotalsRms(BaseRmsValues parent)
            {
                _parent = parent;
            }

            public override SmartQUList<ScalarValue> GetCalculatedValues(IMeasurementData measurementData, SmartQUList<ScalarValue> allScalarValues)
            {
                var calculatedScalar = new SmartQUList<ScalarValue>();

                bool foundPhasePowers = false;

                double P = 0;
                var S = 0.0;
                double Q = 0;

                // The flag is set if any active or reactive scalar is found, even when only one of
                // the two kinds is present.
                allScalarValues.FilterByQuantity(QuantityType.ActivePower).ExecuteForAll(rms => { P += rms.Value; foundPhasePowers = true; });
                allScalarValues.FilterByQuantity(QuantityType.ReactivePower).ExecuteForAll(rms => { Q += rms.Value; foundPhasePowers = true; });
                // S is built from the summed P and Q, not by adding per-phase S values. For
                // example, three phases each with P 1840 and Q 1380 give P 5520, Q 4140 and S
                // 6900.
                S = Math.Sqrt(P * P + Q * Q);

                if (foundPhasePowers)
                {
                    // They calculated correctly by Phase, so just ADD them
                    calculatedScalar.Add(new ScalarValue(new QuantityInfo(QuantityType.ActivePower, PhaseType.Unit), P));
                    calculatedScalar.Add(new ScalarValue(new QuantityInfo(QuantityType.ApparentPower, PhaseType.Unit), S));
                    calculatedScalar.Add(new ScalarValue(new QuantityInfo(QuantityType.ReactivePower, PhaseType.Unit), Q));
                    calculatedScalar.AddRange(_parent.GetTotalsFactorsCalculator().GetRmsValuesFromTotalPowers(P, Q, S));
                }
                else
                {
                    // With no per-phase powers, falls back to the three-wire method on the raw
                    // waveforms, which adds the totals' power factor itself.
                    calculatedScalar = _parent.GetPower3WCalculator().GetCalculatedValues(measurementData, allScalarValues);
                }
                return calculatedScalar;
            }
        }

        /// <summary>
        /// Computes harmonic distortion from a spectrum array. Index 1 is taken as the fundamental,
        /// and indices from 2 up to the limit are summed.
        /// </summary>
        private class BaseVoltageCurrentHarmonicsRmsSmartQuList : QuantityRmsSmartQuListCalculator
        {
            private readonly BaseRmsValues _parent;

            public BaseVoltageCurrentHarmonicsRmsSmartQuList(BaseRmsValues parent)
            {
                _parent = parent;
            }

            /// <summary>
            /// Exclusive upper index of the summed range. With 40, indices 2 to 39 are included,
            /// and a shorter array stops at its own length.
            /// </summary>
            protected virtual int NumberOfHarmonicsToConsiderForThd => 40;

            public override SmartQUList<ScalarValue> GetCalculatedValues(ISingleMeasurement measurement, SmartQUList<ScalarValue> existingScalars)
            {
                var calculatedValues = new SmartQUList<ScalarValue>();
                var pq = measurement.Measurement;
                var convertionConstants = measurement.ConversionConstants;
                var pqData = pq.AsArray;
                int count = pqData.Length;
                // An empty array returns early; with a single element, pqData[1] would be out of
                // range.
                if (count == 0)
                {
                    return calculatedValues;
                }
                var quantityType = pq.QuantityInfo.QuantityType;
                var phaseType = pq.QuantityInfo.PhaseType;
                var unitPrefix = pq.UnitInfo.UnitPrefix;
                var phaseNo = pq.QuantityInfo.PhaseNumber;
                double harmonicSquareSum = 0;

                var indexLimit = pqData.Length < NumberOfHarmonicsToConsiderForThd ? pqData.Length : NumberOfHarmonicsToConsiderForThd;
                for (int i = 2; i < indexLimit; ++i)
                {
                    var harmonic = pqData[i];
                    harmonicSquareSum += Math.Pow(harmonic, 2);
                }
                // The root-sum-square of the harmonics. For example, a fundamental of 100 with
                // harmonics 3 and 4 gives rms 5 and thd 5%.
                var rms = Math.Sqrt(harmonicSquareSum);
                // A zero fundamental makes this division infinite or NaN.
                var thd = rms / pqData[1] * 100.0;
                // Each quantity emits two THD scalars with the same QuantityInfo: one in the
                // measurement's unit prefix and one in percent.
                if (quantityType == QuantityType.harmRealVrms)
                {
                    calculatedValues.Add(new ScalarValue(new QuantityInfo(QuantityType.VoltageTHD, phaseType, phaseNo), unitPrefix, rms));
                    calculatedValues.Add(new ScalarValue(new QuantityInfo(QuantityType.VoltageTHD, phaseType, phaseNo), new UnitInfo(Unit.Percent), thd));
                }
                else if (quantityType == QuantityType.harmRealArms)
                {
                    calculatedValues.Add(new ScalarValue(new QuantityInfo(QuantityType.CurrentTHD, phaseType, phaseNo), unitPrefix, rms));
                    calculatedValues.Add(new ScalarValue(new QuantityInfo(QuantityType.CurrentTHD, phaseType, phaseNo), new UnitInfo(Unit.Percent), thd));
                }
                return calculatedValues;
            }
        }

        /// <summary>
        /// Derives RMS, crest factor and max/min peaks for one voltage or current waveform.
        /// </summary>
        private class BaseVoltageCurrentRmsSmartQuList : QuantityRmsSmartQuListCalculator
        {
            private readonly BaseRmsValues _parent;

            public BaseVoltageCurrentRmsSmartQuList(BaseRmsValues parent)
            {
                _parent = parent;
            }

            public override SmartQUList<ScalarValue> GetCalculatedValues(ISingleMeasurement measurement, SmartQUList<ScalarValue> existingScalars)
            {
                var calculatedValues = new SmartQUList<ScalarValue>();
                var scaling = _parent.GetScaling();
                var pq = measurement.Measurement;
                var convertionConstants = measurement.ConversionConstants;
                var pqData = pq.AsArray;
                int count = pqData.Length;
                if (count == 0)
                {
                    return calculatedValues;
                }
                var quantityType = pq.QuantityInfo.QuantityType;
                var phaseType = pq.QuantityInfo.PhaseType;
                var unitPrefix = pq.UnitInfo.UnitPrefix;
                var phaseNo = pq.QuantityInfo.PhaseNumber;
                double rms = 0;
                // Max and min both start at the first sample, so a sample can only exceed one of
                // them and the else-if misses nothing.
                double max = pqData[0];
                double min = max;
                for (int i = 0; i < count; i++)
                {
                    var value = pqData[i];
                    if (value > max)
                    {
                        max = value;
                    }
                    else if (value < min)
                    {
                        min = value;
                    }
                }
                // Matches on quantity type, phase type and phase number only. A scalar with the
                // same identity but another unit still counts as an existing RMS.
                var existingRmsScalings = existingScalars.FindAll(s =>
                    {
                        var span = s.QuantityInfo;
                        return span.QuantityType == quantityType && span.PhaseType == phaseType && span.PhaseNumber == phaseNo;
                    });
                // With no match, the RMS is computed from the samples and added; otherwise the
                // first match is reused and no new RMS scalar is emitted.
                if (existingRmsScalings.Count == 0)
                {
                    rms = new BaseSimpleRms().GetRms(scaling, pqData, convertionConstants.NoiseCorrection);
                    calculatedValues.Add(new ScalarValue(new QuantityInfo(quantityType, phaseType, phaseNo), unitPrefix, rms));
                }
                else
                {
                    rms = existingRmsScalings[0].Value;
                }
                // Uses the positive peak only. For example, max 325 and rms 230 give about 1.413;
                // a zero RMS makes the factor infinite or NaN.
                var crestFactor = max / rms;
                // Only V and A reach this calculator, and each adds crest factor, max peak and min
                // peak.
                switch (quantityType)
                {
                    case QuantityType.V:
                        {
                            calculatedValues.Add(new ScalarValue(new QuantityInfo(QuantityType.VoltageCrestFactor, phaseType, phaseNo), crestFactor));
                            calculatedValues.Add(new ScalarValue(new QuantityInfo(QuantityType.VoltageMaxPeak, phaseType, phaseNo), unitPrefix, max));
                            calculatedValues.Add(new ScalarValue(new QuantityInfo(QuantityType.VoltageMinPeak, phaseType, phaseNo), unitPrefix, min));
                            break;
                        }

                    case QuantityType.A:
                        {
                            calculatedValues.Add(new ScalarValue(new QuantityInfo(QuantityType.CurrentCrestFactor, phaseType, phaseNo), crestFactor));
                            calculatedValues.Add(new ScalarValue(new QuantityInfo(QuantityType.CurrentMaxPeak, phaseType, phaseNo), unitPrefix, max));
                            calculatedValues.Add(new ScalarValue(new QuantityInfo(QuantityType.CurrentMinPeak, phaseType, phaseNo), unitPrefix, min));
                            break;
                        }
                }

                return calculatedValues;
            }
        }

        /// <summary>
        /// Set once in the constructor and shared with every calculator through GetScaling.
        /// </summary>
        private readonly BaseScaling _scaling;

        #endregion Internal
    }
}
