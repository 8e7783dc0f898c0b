/*
 * Sends the parameter save request. A reply of OK with the newline and carriage-return terminator
 * completes it successfully, while ERROR with the same terminator completes it with an error.
 */
using Elsalix.PowerView.V3.Common.Commands.Base;

namespace Elsalix.PowerView.V3.Common.Commands
{
    public class ParametersSaveCmd : CommandBase
    {
        public override string GetCommandString()
        {
            return "~PARAMS;SAVE\n\r";
        }

        protected override bool IsFinishedSuccessful()
        {
            return MatchInternalDataToRegex("OK\\n\\r").Success;
        }

        protected override bool IsFinishedWithError()
        {
            return MatchInternalDataToRegex("ERROR\\n\\r").Success;
        }
    }
}
