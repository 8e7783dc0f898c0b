/*
 * Sends the KEY;OFF command and reports success on every check and never an error, so the reply
 * content is not examined.
 */
using Elsalix.PowerView.V3.Common.Commands.Base;

namespace Elsalix.PowerView.V3.Common.Commands
{
    public class KeyOffCmd : CommandBase
    {
        public override string GetCommandString()
        {
            return "~KEY;OFF;200\n\r";
        }

        protected override bool IsFinishedSuccessful()
        {
            return true;
        }

        protected override bool IsFinishedWithError()
        {
            return false;
        }
    }
}
