/*
 * Deletes a named entry on the SD card with the DEL command, treating an OK line as success and an
 * ERROR line as failure.
 */
using Elsalix.PowerView.V3.Common.Commands.Base;

namespace Elsalix.PowerView.V3.Common.Commands
{
    public class DelCmd : CommandBase<string, string>
    {
        private readonly string _fileEntryName;

        public DelCmd(string fileEntryName)
        {
            _fileEntryName = fileEntryName;
        }

        public override string GetCommandString()
        {
            // The name is inserted as given, between "~SD;DEL;" and the line end.
            return "~SD;DEL;" + _fileEntryName + "\n\r";
        }

        protected override bool IsFinishedSuccessful()
        {
            return MatchInternalDataToRegex(@"OK\n\r").Success;
        }

        protected override bool IsFinishedWithError()
        {
            return MatchInternalDataToRegex(@"ERROR\n\r").Success;
        }

        /// <summary>
        /// Both outcomes report the entry name, so a listener can tell which deletion finished.
        /// </summary>
        public override string GetSuccessArgument()
        {
            return _fileEntryName;
        }

        public override string GetErrorArgument()
        {
            return _fileEntryName;
        }
    }
}
