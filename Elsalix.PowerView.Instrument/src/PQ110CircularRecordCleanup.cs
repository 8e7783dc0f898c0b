using System;
using Elsalix.PowerView.PQ;
using Elsalix.PowerView.Common;

namespace Elsalix.PowerView.Instrument
{
    /// <summary>
    /// When circular recording is done on PQ110 instruments, the record itself
    /// is saved in a rotating array. The PQ110 instrument does not remember
    /// at what point its recording started. That is why the circular records
    /// need cleaning
    /// </summary>
    public class PQ110CircularRecordCleanup : IPostProcessing
    {
        #region IPostProcessing Members

        public void Process(PQDataSingleRecord pqDataSingleRecord)
        {
            if (pqDataSingleRecord.IsRecordWaveformSnapshot)
                return;

            if (!pqDataSingleRecord.PQRecordProperties.IsRecordCircular)
                return;

            DateTime[] dates = pqDataSingleRecord.PQTimeAxis.ActualDateTime;
            // If the latest timestamp is already last, the buffer never wrapped and nothing is
            // rotated.
            int maxIndex = dates.IndexOfMax();
            if (maxIndex == dates.Length - 1)
                return;

            foreach (PQMeasurement meas in pqDataSingleRecord.PQRecord.GetMeasurements())
            {
                // Every measurement is rotated at the same index as the dates, so samples stay
                // paired with their timestamps.
                meas.AsArray.SwapArrayParts(maxIndex);

            }

            // The dates are rotated last because maxIndex was taken from them and has to stay
            // valid for every measurement above.
            dates.SwapArrayParts(maxIndex);
        }

        #endregion
    }
}
