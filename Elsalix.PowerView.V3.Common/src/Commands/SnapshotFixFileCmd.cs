/*
 * Asks the instrument to fix its snapshot file and, on success, returns the file entry described
 * in the reply. A single IsSnapshotFileEntryResponse object both recognises a complete reply and
 * parses it, through the two interfaces it is cast to. Errors are detected with a
 * protocol-version-specific pattern and reduced to an integer code.
 */
using Elsalix.PowerView.V3.Common.Commands.Base;
using Elsalix.PowerView.V3.Common.Commands.Batch;
using Elsalix.PowerView.V3.Common.Specification;
using Elsalix.PowerView.V3.Common.Specification.Framework;
using Elsalix.PowerView.V3.Common.Structures;

namespace Elsalix.PowerView.V3.Common.Commands
{
    public class SnapshotFixFileCmd : 
        CommandBase<FileEntry, int>
    {
        private readonly FileEntryParserBase _isSnapshotFileEntrySpec;
        private readonly int _protocolVersion;

        public SnapshotFixFileCmd(int protocolVersion)
        {
            _isSnapshotFileEntrySpec = new IsSnapshotFileEntryResponse();
            _protocolVersion = protocolVersion;
        }

        protected override bool IsFinishedSuccessful()
        {
            return ((ISpecification<string>)_isSnapshotFileEntrySpec).IsSatisfiedBy(ReceivedData);
        }

        protected override bool IsFinishedWithError()
        {
            return MatchInternalDataToRegex(CommandRegexProvider.FIX_FILEErrorRegexString(_protocolVersion)).Success;
        }

        public override string GetCommandString()
        {
            return "~SNAPSHOT;FIX_FILE\n\r";
        }

        public override FileEntry GetSuccessArgument()
        {
            return ((IFileEntryParser)_isSnapshotFileEntrySpec).Parse(ReceivedData);
        }

        public override int GetErrorArgument()
        {
            // The codes are checked in order. A reply containing ;1 gives 7 even if it also
            // contains ;2, which on its own gives 6. Anything else, including a reply that is not
            // an error, gives 0.
            if (IsFinishedWithError())
            {
                if (ReceivedData.Contains(";1"))
                {
                    return 7;
                }

                if (ReceivedData.Contains(";2"))
                {
                    return 6;
                }
            }

            return 0;
        }
    }
}
