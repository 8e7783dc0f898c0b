/*
 * Enumeration of provider states whose members have implicit values from 0 in declaration order,
 * so reordering or inserting members changes their numbers.
 */
using Elsalix.PowerView.PQ;

namespace Elsalix.PowerView.Instrument
{
    public enum ProviderState
    {
        /// <summary>
        /// Undefined is first, so it is the value 0 of any unassigned ProviderState.
        /// </summary>
        Undefined,
        Idle,

        InstrumentDetectionInProgress,

        RecordListDownloadInProgress,

        RecordsDownloadInProgress,

        OperationFinished,

        GetRecordFailed,

        Receiving,

        AnalyzeError,

        Closed
    }
}
