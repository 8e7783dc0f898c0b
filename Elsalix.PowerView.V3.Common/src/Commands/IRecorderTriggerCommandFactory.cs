/*
 * Supplies a trigger command typed the same way as the start command, with RecorderAnswer twice.
 */
using Elsalix.PowerView.V3.Common.Commands.Base;

namespace Elsalix.PowerView.V3.Common.Commands
{
    public interface IRecorderTriggerCommandFactory
    {
        CommandBase<RecorderAnswer, RecorderAnswer> GetCommand();
    }
}
