/*
 * Requests the version string and returns the first reply line that starts with MI or CS, followed
 * by a space, then letters, digits or spaces up to a comma and the rest of the line.
 */
using Elsalix.PowerView.V3.Common.Commands.Base;

namespace Elsalix.PowerView.V3.Common.Commands
{
    public class VerCmd 
        : CommandBase<string>
    {
        private const string pattern = "(?<=.*)((MI|CS){1}[ ]{1}[a-zA-Z0-9 ]+,.+)(?=\\n\\r)";

        protected override bool IsFinishedSuccessful()
        {
            return MatchInternalDataToRegex(pattern).Success;
        }

        public override string GetCommandString()
        {
            return "~VER\n\r";
        }
        public override string GetSuccessArgument()
        {
            return MatchInternalDataToRegex(pattern).ToString();
        }
    }
}
