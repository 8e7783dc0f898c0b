/*
 * A post-processing step that moves an interval record's timestamps one place earlier and
 * recomputes the last one. It skips waveform snapshots, triggered records, POW records and records
 * with no time axis or dates. With more than two stamps, each stamp takes its successor's value,
 * and the last becomes the one before it plus the interval duration. That duration is shortened
 * when a valid stop time comes sooner.
 */
using System;
using Elsalix.PowerView.PQ;
using Elsalix.PowerView.Common;

namespace Elsalix.PowerView.Instrument
{
	class PQ92FixTimeIntervals : IPostProcessing
	{
		#region IPostProcessing Members

		public void Process(PQDataSingleRecord pqDataSingleRecord)
		{
            if (pqDataSingleRecord.IsRecordWaveformSnapshot || pqDataSingleRecord.IsRecordTriggered)
                return;

            if (pqDataSingleRecord.PQRecordProperties.SubType == RecordSubType.POW)
                return;
            
            if (pqDataSingleRecord.PQTimeAxis == null)
                return;

            DateTime[] dts = pqDataSingleRecord.PQTimeAxis.ActualDateTime;
            if (dts == null)
                return;
            int length = dts.Length;
            // For example, stamps 10:00, 10:10 and 10:20 with a 600 s interval and a stop at 10:25
            // become 10:10, 10:20 and 10:25. One or two stamps stay unchanged.
            if (length > 2)
            {
                //shift timestamps, the last one is recalculated below
                for (int i = 0; i < length - 1; i++)
                    dts[i] = dts[i + 1];

                double durationSec = pqDataSingleRecord.PQRecordProperties.ActualSettingsUsed.IntervalDuration;
                double lastDurationSec = durationSec;

                if (pqDataSingleRecord.PQRecordProperties.ActualStopTime != UnixTime.MinUnixDateTime
                        && pqDataSingleRecord.PQRecordProperties.ActualStopTime > DateTime.MinValue)
                {
                    //use ActualStopTime to determine duration of last measurement
                    TimeSpan tsLast = pqDataSingleRecord.PQRecordProperties.ActualStopTime - dts[length - 2];
                    if (tsLast.TotalSeconds < durationSec)
                        lastDurationSec = tsLast.TotalSeconds;
                }
                dts[length - 1] = dts[length - 2].AddSeconds(lastDurationSec);
            }
        }
        #endregion
    }
}
