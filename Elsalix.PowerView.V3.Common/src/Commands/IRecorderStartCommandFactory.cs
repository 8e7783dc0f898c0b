/*
 * Supplies a start command whose two type arguments are both RecorderAnswer.
 */
using Elsalix.PowerView.V3.Common.Commands.Base;

namespace Elsalix.PowerView.V3.Common.Commands
{
    public interface IRecorderStartCommandFactory
    {
        CommandBase<RecorderAnswer, RecorderAnswer> GetCommand();
    }
}
