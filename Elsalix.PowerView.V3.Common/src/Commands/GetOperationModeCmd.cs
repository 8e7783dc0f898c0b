/*
 * Reads the instrument's operation mode as a single digit.
 */
using Elsalix.PowerView.V3.Common.Commands.Base;
using PVInstrument = Elsalix.PowerView.PQ.PVInstrument;

namespace Elsalix.PowerView.V3.Common.Commands
{
    public class GetOperationModeCmd : CommandBase<int>
    {
        protected override bool IsFinishedSuccessful()
        {
            // Any digit directly followed by the line end counts as success.
            return MatchInternalDataToRegex(@"\d\n\r").Success;
        }

        public override string GetCommandString()
        {
            return "~OPERATIONMODE;GET\n\r";
        }

        public override int GetSuccessArgument()
        {
            // Parses that one digit, so "2\n\r" yields 2, while "12\n\r" would yield only 2.
            return int.Parse(MatchInternalDataToRegex(@"(?<=)(\d)(?=\n\r)").ToString());
        }

        protected override bool IsFinishedWithError()
        {
            return MatchInternalDataToRegex(@"ERROR\n\r").Success;
        }
    }
}
