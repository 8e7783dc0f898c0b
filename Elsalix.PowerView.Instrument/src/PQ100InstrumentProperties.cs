/*
 * Extends the PQ92 properties with partial block download and online snapshot support, its own
 * numbering of record entries and a PQ100 parser.
 */
using Elsalix.PowerView.Connections;
using Elsalix.PowerView.PQ;

namespace Elsalix.PowerView.Instrument
{
    public class PQ100InstrumentProperties : PQ92InstrumentProperties
    {
        public override bool SupportsPartialBlockDownload
        {
            get { return true; }
        }

        public override bool SupportsOnlineSnapshot
        {
            get { return true; }
        }

        public override bool IsRecordSystem(IntermediateData recordEntry)
        {
            // Entries 0 to 6 count as system records, and only entries 0 to 2 of those count as
            // valid.
            return (recordEntry.EntryNumber < 7);
        }
        public override bool IsRecordSystemValid(IntermediateData recordEntry)
        {
            return (recordEntry.EntryNumber < 3);
        }
        public override string GetDisplayRecordEntryNumber(IntermediateData recordEntry)
        {
            // Shifts the numbering so that entry 7 shows as "1"; entry 6 shows as "0", and lower
            // entries show as negative numbers.
            return (recordEntry.EntryNumber - 6).ToString();
        }

        public override IParser GetParser(PortWrapper portWrapper)
        {
            // Builds a new parser on each call and passes it this properties object together with
            // the port.
            return new PQ100Parser(this, portWrapper);
        }
    }
}
