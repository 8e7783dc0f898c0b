/*
 * Lists SD-card entries with the DIR command and returns only the reply lines that the supplied
 * specification accepts.
 */
using System.Linq;
using Elsalix.PowerView.V3.Common.Commands.Base;
using Elsalix.PowerView.V3.Common.Specification.Framework;

namespace Elsalix.PowerView.V3.Common.Commands
{
    public class DirCmd : CommandBase<string[]>
    {
        private readonly ISpecification<string> _isValidFileEntrySpec;

        public DirCmd(ISpecification<string> isIsValidFileEntrySpec)
        {
            _isValidFileEntrySpec = isIsValidFileEntrySpec;
        }

        public override string GetCommandString()
        {
            return "~SD;DIR\n\r";
        }

        protected override bool IsFinishedSuccessful()
        {
            // Completion is detected by an OK line anywhere in the received data.
            return MatchInternalDataToRegex(@"OK\n\r").Success;
        }

        protected override bool IsFinishedWithError()
        {
            return MatchInternalDataToRegex(@"ERROR\n\r").Success;
        }

        public override string[] GetSuccessArgument()
        {
            // Splits on "\n\r" keeping empty pieces, and each piece, empty ones included, is
            // offered to the specification to decide whether it is an entry.
            return (from file in ReceivedData.Split(new[] {"\n\r"}, System.StringSplitOptions.None)
                where _isValidFileEntrySpec.IsSatisfiedBy(file)
                select  file).ToArray();
        }
    }
}
