/*
 * Stops recording by sending RS0000 and expecting the same string back. GetErrorMessage is not
 * overridden, so an error reply gets an empty message.
 */
using Elsalix.PowerView.RemoteConfiguration.Data;

namespace Elsalix.PowerView.RemoteConfiguration.Rules.PQ110
{
    public class RecordersStopProtocol : StartProtocol<RecordersData>
    {
        public RecordersStopProtocol(RemoteData setup)
            : base(setup)
        {
        }

        protected override string ActivateCommand
        {
            get { return "RS0000"; }
        }

        protected override RecordersData Instance
        {
            get { return RemoteData.Recorders; }
        }
    }
}
