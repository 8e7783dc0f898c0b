/*
 * Overwrites each record's actual start and stop times with values taken from its time axis, then
 * returns the same PQData instance it was given.
 */
using System.Linq;
using Elsalix.PowerView.PQ;

namespace Elsalix.PowerView.V3.Common.PQBuilding.Xml2PQData
{
    internal class PQDataRepair
    {
        private readonly PQData _data;

        public PQDataRepair(PQData data)
        {
            _data = data;
        }

        public PQData Repair()
        {
            RepairStartStopTime();
            return _data;
        }

        private void RepairStartStopTime()
        {
            foreach (var rec in _data.PQDataRecords)
            {
                // Start is the first timestamp minus one interval in seconds: a first timestamp of
                // 10:10:00 with IntervalDuration 600 gives 10:00:00.
                rec.PQRecordProperties.RepairActualStartTime(rec.PQTimeAxis.ActualDateTime.First().AddSeconds(-rec.PQRecordProperties.ActualSettingsUsed.IntervalDuration));
                rec.PQRecordProperties.RepairActualStopTime(rec.PQTimeAxis.ActualDateTime.Last());
            }
        }
    }
}
