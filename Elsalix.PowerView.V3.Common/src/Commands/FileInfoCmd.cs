/*
 * Requests information on an open file handle with F_INFO and parses the five numeric fields of
 * the OK reply into FileInfoArgs.
 */
using Elsalix.PowerView.V3.Common.Commands.Base;

namespace Elsalix.PowerView.V3.Common.Commands
{
    public class FileInfoCmd : CommandBase<FileInfoArgs>
    {
        private readonly int _fileHandle;

        public FileInfoCmd(int fileHandle)
        {
            _fileHandle = fileHandle;
        }

        protected override bool IsFinishedSuccessful()
        {
            // Completion needs exactly five semicolon-separated decimal fields after OK.
            return MatchInternalDataToRegex(@"OK;\d+;\d+;\d+;\d+;\d+\n\r").Success;
        }

        public override string GetCommandString()
        {
            return string.Format("~SD;F_INFO;{0}\n\r", _fileHandle);
        }

        protected override bool IsFinishedWithError()
        {
            return MatchInternalDataToRegex(@"ERROR\n\r").Success;
        }

        public override FileInfoArgs GetSuccessArgument()
        {
            // Each field is picked out by its position among the others, so
            // "OK;1;2048;128;64;30\n\r" gives type 1, size 2048, header 128, record size 64 and 30
            // records.
            var typeOfFile = int.Parse(MatchInternalDataToRegex(@"(?<=OK;)(\d+)(?=;\d+;\d+;\d+;\d+\n\r)").ToString());
            var fileSize = long.Parse(MatchInternalDataToRegex(@"(?<=OK;\d+;)(\d+)(?=;\d+;\d+;\d+\n\r)").ToString());
            var headerSize = int.Parse(MatchInternalDataToRegex(@"(?<=OK;\d+;\d+;)(\d+)(?=;\d+;\d+\n\r)").ToString());
            var recordSize = long.Parse(MatchInternalDataToRegex(@"(?<=OK;\d+;\d+;\d+;)(\d+)(?=;\d+\n\r)").ToString());
            var recordNum = long.Parse(MatchInternalDataToRegex(@"(?<=OK;\d+;\d+;\d+;\d+;)(\d+)(?=\n\r)").ToString());
            return new FileInfoArgs(typeOfFile, fileSize, headerSize, recordSize, recordNum);
        }

    }
}
