using System;
using Elsalix.PowerView.PQ;
using Elsalix.PowerView.Common;

namespace Elsalix.PowerView.Instrument
{
    /// <summary>
    /// Repairs interval timestamps. Non-circular records are handed to the PQ100 fix; circular ones
    /// get the out-of-order sample corrected here.
    /// </summary>
    internal class PQ110FixTimeIntervals : IPostProcessing
    {
        #region IPostProcessing Members

        public void Process(PQDataSingleRecord pqDataSingleRecord)
        {
            if (pqDataSingleRecord.IsRecordWaveformSnapshot || pqDataSingleRecord.IsRecordTriggered)
                return;

            // PQ110 has no issue with fixing IP_800 timestamp
            if (pqDataSingleRecord.PQRecordProperties.SubType == RecordSubType.RecEvFlicker)
                return;

            if (pqDataSingleRecord.PQTimeAxis == null)
                return;

            if (!pqDataSingleRecord.PQRecordProperties.IsRecordCircular)
            {
                // Non-circular records go through the PQ100 fix only, and the circular repair
                // below is skipped.
                new PQ100FixTimeIntervals().Process(pqDataSingleRecord);
                return;
            }

            DateTime[] dateTime = pqDataSingleRecord.PQTimeAxis.ActualDateTime;

            if (dateTime == null)
                return;

            // With two or fewer samples no repair is made.
            if (dateTime.Length > 2)
            {
                // One of the time intervals is out of order. We need to find
                // the zero time offset (the Index Of Max time) and shift the
                // entire array by one element
                int indexOfMax = dateTime.IndexOfMax();
                int count = dateTime.Length;
                int indexOfPrevSample = indexOfMax - 1;

                // If the maximum is at index 0, the previous sample wraps around to the last
                // element.
                if (indexOfPrevSample < 0)
                {
                    indexOfPrevSample = count - 1;
                }

                // Shift entire array by one element
                DateTime first = dateTime[0];
                for (int i = 0; i < count - 1; i++)
                    dateTime[i] = dateTime[i + 1];
                dateTime[count - 1] = first;

                // Determine the interval duration
                double intervalDur =
                        pqDataSingleRecord.PQRecordProperties.ActualSettingsUsed.IntervalDuration;
                double correctedIntervalDur = intervalDur;
                // The record stop time is used only when it is set. If the stop time falls less
                // than one interval after the previous sample, that shorter gap becomes the
                // duration, e.g. a 600 s interval with a stop 120 s after the sample gives 120.
                if (pqDataSingleRecord.PQRecordProperties.ActualStopTime !=
                                                           UnixTime.MinUnixDateTime &&
                    pqDataSingleRecord.PQRecordProperties.ActualStopTime > DateTime.MinValue)
                {
                    TimeSpan retVal = pqDataSingleRecord.PQRecordProperties.ActualStopTime -
                                      dateTime[indexOfPrevSample];
                    if (retVal.TotalSeconds < intervalDur)
                    {
                        correctedIntervalDur = retVal.TotalSeconds;
                    }
                }

                // Fix the last sample which contains the max index
                dateTime[indexOfMax] = dateTime[indexOfPrevSample].AddSeconds(correctedIntervalDur);
            }
        }

        #endregion
    }
}
