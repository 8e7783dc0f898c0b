/*
 * Moves the trigger time of transient records when the samples before it show that the trigger had
 * already occurred. It finds the first timestamp at or after InrushTriggerTime, then compares the
 * trigger quantity's samples 2048 and 1024 positions earlier against the stored trigger value. On
 * a large enough jump, it sets InrushTriggerTime to the timestamp 1024 samples back and logs the
 * three values.
 */
using System;
using System.Linq;
using Elsalix.PowerView.PQ;
using Elsalix.PowerView.Common;
using Elsalix.PowerView.Connections;

namespace Elsalix.PowerView.Instrument
{
    internal class PQ110TriggerPositionFix : IPostProcessing
    {

        #region IPostProcessing Members

        public void Process(PQDataSingleRecord pqSRec)
        {
            if (!pqSRec.PQRecordProperties.IsRecordTransient)
                return;

            DateTime triggerPos = pqSRec.PQRecordProperties.InrushTriggerTime;

            int index = GetIndexOfTriggerPos(triggerPos, pqSRec.PQTimeAxis.ActualDateTime);

            // index - 2048 must be a valid position, so any index below 2048, including a negative
            // one, leaves the trigger untouched.
            if (index < 2048)
                return;

            QuantityInfo qI = pqSRec.PQRecordProperties.AdvancedProperties.TriggerQuantity;

            // TriggerQuantity is filled by PQ110RecSpec; without a known quantity, there is no
            // channel to compare.
            if (qI == null || qI.QuantityType == QuantityType.Unknown)
                return;

            float triggerVal = pqSRec.PQRecordProperties.AdvancedProperties.TriggerValue;

            PQMeasurement meas = pqSRec.PQRecord.GetMeasurements(qI).FirstOrDefault();

            if (meas == null)
                return; // Trigger source is not enabled for recording, no need to continue because we can't do anything about it

            float valueBefore = meas.AsArray[index - 2048];
            float valueAfter = meas.AsArray[index - 1024];

            float valueInfractionTrigger = meas.AsArray[index];

            // The 1.1 factor widens the difference by ten percent: before 10 and after 100 give
            // 99, which exceeds a trigger value of 90, so the trigger moves to index - 1024.
            if ((Math.Abs(valueBefore - valueAfter) * 1.1f) > triggerVal)
            {
                // The trigger point is newly calculated. Make a log for this.
                pqSRec.PQRecordProperties.AdvancedProperties.Add(
                    nameof(PQ110TriggerPositionFix),
                    string.Format("Transient trigger position was moved (values:{0:0.00}/{1:0.00}/{2:0.00})",
                    valueBefore, valueAfter, valueInfractionTrigger));

                pqSRec.PQRecordProperties.InrushTriggerTime = pqSRec.PQTimeAxis.ActualDateTime[index - 1024];
            }
        }

        private int GetIndexOfTriggerPos(DateTime triggerPos, DateTime[] dateTime)
        {
            // Scans the time axis from the start for the first timestamp that is not earlier than
            // the trigger time.
            return dateTime.From().IndexOfFirst(dt => dt >= triggerPos);
        }

        #endregion
    }
}
