/*
 * Removes the rows outside the provider's valid index range at both ends of a record, editing the
 * record in place. The tail is trimmed first, then the head. Each RecordTrimmer is built just
 * before its Trim, so its ranges come from the current, possibly already shortened, time axis. A
 * negative index skips that end.
 */
using Elsalix.PowerView.Common;
using Elsalix.PowerView.PQ;

namespace Elsalix.PowerView.Presentation.Trimming
{
    public class EvmenoRecordTrimmer : IRecordTrimmer
    {
        private readonly PQDataSingleRecord _record;
        private readonly IValidIndexProvider _validIndexProvider;

        public EvmenoRecordTrimmer( PQDataSingleRecord record, IValidIndexProvider validIndexProvider)
        {
            _record = record;
            _validIndexProvider = validIndexProvider;
        }

        public void Trim( ) 
        {
            if (_validIndexProvider.GetLastValidIndex(_record.PQTimeAxis.ActualDateTime) >= 0)
                ((ISpecificRecordTrimmer)new RecordTrimmer(_record, GetEndRange())).Trim();
            if (_validIndexProvider.GetFirstValidIndex(_record.PQTimeAxis.ActualDateTime) >= 0)
                ((ISpecificRecordTrimmer)new RecordTrimmer(_record, GetStartRange())).Trim();
        }

        private Range<int> GetEndRange()
        {
            return new Range<int>
                (_validIndexProvider.GetLastValidIndex(_record.PQTimeAxis.ActualDateTime) + 1, 
                _record.PQTimeAxis.ActualDateTime.Length - 1);
        }

        private Range<int> GetStartRange()
        {
            var firstValidIndex = _validIndexProvider.GetFirstValidIndex(_record.PQTimeAxis.ActualDateTime);
            // With a first valid index of 0 the range is (0, -1), and RecordTrimmer then keeps
            // every row.
            return new Range<int>(0, firstValidIndex - 1);
        }
    }
}
