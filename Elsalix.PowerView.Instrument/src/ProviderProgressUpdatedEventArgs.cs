/*
 * Progress event data that adds the provider's state and the record entry being handled to the
 * base progress report. The three constructors cover progress alone, progress with state and
 * entry, and a full form that also forwards byte counts and conversion step info to the base
 * class.
 */
using Elsalix.PowerView.Connections;

namespace Elsalix.PowerView.Instrument
{
    public class ProviderProgressUpdatedEventArgs : ProgressUpdatedEventArgs
    {
        #region Constructor

        public ProviderProgressUpdatedEventArgs(float progress) : base(progress)
        {
            // When no state is given, it defaults to Undefined and the entry number to 0.
            ProviderState = ProviderState.Undefined;
            RecordEntryNo = 0;
        }

        public ProviderProgressUpdatedEventArgs(float progress, ProviderState providerState, int recordEntryNo)
            : base(progress)
        {
            ProviderState = providerState;
            RecordEntryNo = recordEntryNo;
        }

        public ProviderProgressUpdatedEventArgs(float progress, ProviderState providerState, int recordEntryNo, long totalBytes, long bytesDownloaded, ConvertStepInfo stepInfo)
            : base(progress, totalBytes, bytesDownloaded, stepInfo)
        {
            ProviderState = providerState;
            RecordEntryNo = recordEntryNo;
        }

        #endregion

        #region Properties

        public ProviderState ProviderState { get; set; }

        public int RecordEntryNo { get; set; }

        #endregion
    }
}
