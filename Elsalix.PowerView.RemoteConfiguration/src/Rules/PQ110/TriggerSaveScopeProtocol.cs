/*
 * Sends the fixed command TS0000 and treats an exact echo as success. It works on
 * RemoteData.Recorders, but its rule's only mapping is the spare command text.
 */
using Elsalix.PowerView.RemoteConfiguration.Data;

namespace Elsalix.PowerView.RemoteConfiguration.Rules.PQ110
{
    class TriggerSaveScopeProtocol : StartProtocol<RecordersData>
    {
        public TriggerSaveScopeProtocol(RemoteData setup)
            : base(setup)
        {
        }

        protected override string ActivateCommand
        {
            get { return "TS0000"; }
        }

        protected override RecordersData Instance
        {
            get { return RemoteData.Recorders; }
        }
    }
}
