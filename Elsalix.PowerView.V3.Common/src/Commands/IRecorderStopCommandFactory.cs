/*
 * Supplies a stop command as a plain, non-generic CommandBase.
 */
using Elsalix.PowerView.V3.Common.Commands.Base;

namespace Elsalix.PowerView.V3.Common.Commands
{
    public interface IRecorderStopCommandFactory
    {
        CommandBase GetCommand();
    }
}
