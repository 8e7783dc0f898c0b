/*
 * Device command that asks the instrument to save a snapshot with "~SNAPSHOT;SAVE\n\r". It returns
 * the snapshot's file size, which it reads from the file entry line of the reply.
 */
using Elsalix.PowerView.V3.Common.Commands.Base;
using Elsalix.PowerView.V3.Common.Structures;

namespace Elsalix.PowerView.V3.Common.Commands
{
    public class SaveSnapshotCmd : CommandBase<long>
    {
        private readonly IFileEntryParser _fileEntryParser;

        public SaveSnapshotCmd(IFileEntryParser fileEntryParser)
        {
            _fileEntryParser = fileEntryParser;
        }

        public override string GetCommandString()
        {
            return "~SNAPSHOT;SAVE\n\r";
        }

        protected override bool IsFinishedSuccessful()
        {
            return MatchInternalDataToRegex("OK\\n\\rSNAPSHOT \\d+ .*\\n\\r").Success;
        }

        public override long GetSuccessArgument()
        {
            // Captures the text between "OK\n\r" and the next "\n\r", which is the line starting
            // with "SNAPSHOT" that the success check required. That line is handed to the injected
            // IFileEntryParser.
            var responseString = MatchInternalDataToRegex("(?<=OK\\n\\r)(.*)(?=\\n\\r)").ToString();
            var fileEntry = _fileEntryParser.Parse(responseString);
            return fileEntry.FileSize;
        }
    }      
}
