/*
 * Post-processing step that skips waveform snapshot records and, for all others, subtracts 273.15
 * from each sample of the PRESENT_HUM_TEMP_TEMP measurements, so 293.15 becomes 20.0, then
 * recomputes each measurement's feature values.
 */
using Elsalix.PowerView.PQ;

namespace Elsalix.PowerView.Instrument
{
    internal class PQ100Temperature : IPostProcessing
    {
        public void Process(PQDataSingleRecord pqDataSingleRecord)
        {
            if (pqDataSingleRecord.IsRecordWaveformSnapshot)
                return;

            pqDataSingleRecord.PQRecord.GetMeasurements(QuantityType.PRESENT_HUM_TEMP_TEMP)
                                       .ExecuteForAll(ConvertKelvinToCelsius);
        }

        private void ConvertKelvinToCelsius(PQMeasurement meas)
        {
            for (int i = 0; i < meas.AsArray.Length; i++)
            {
                meas.AsArray[i] -= 273.15f;
            }

            meas.CalculateFeatureValues();

        }
    }
}
