/*
 * Supplies a command typed on RecorderStatusInfo.
 */
using Elsalix.PowerView.V3.Common.Commands.Base;

namespace Elsalix.PowerView.V3.Common.Commands
{
    public interface IRecorderStatusCommandProvider
    {
        CommandBase<RecorderStatusInfo> GetCommand();
    }
}
