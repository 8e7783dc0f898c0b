/*
 * Sends the parameter load request and completes successfully once the reply contains OK followed
 * by the newline and carriage-return terminator.
 */
using Elsalix.PowerView.V3.Common.Commands.Base;

namespace Elsalix.PowerView.V3.Common.Commands
{
    public class ParametersLoadCmd : CommandBase
    {
        public override string GetCommandString()
        {
            return "~PARAMS;LOAD\n\r";
        }

        protected override bool IsFinishedSuccessful()
        {
            return MatchInternalDataToRegex("OK\\n\\r").Success;
        }
    }
}
