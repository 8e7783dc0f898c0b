/*
 * Event data carrying the downloaded record entries; the array reference is stored as given,
 * without copying.
 */
using System;
using Elsalix.PowerView.PQ;

namespace Elsalix.PowerView.Instrument
{
    public class RecordListDownloadedEventArgs : EventArgs
    {
        public RecordListDownloadedEventArgs(IntermediateData[] recordEntryList)
        {
            RecordEntryList = recordEntryList;
        }

        public IntermediateData[] RecordEntryList { get; set; }
    }
}
