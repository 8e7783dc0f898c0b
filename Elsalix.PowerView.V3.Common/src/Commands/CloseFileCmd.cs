/*
 * Builds and interprets the SD-card F_CLOSE command for one file handle. The command text depends
 * on the protocol version, and a reply of OK with a single digit counts as success. The parsed
 * digit is the success argument and the handle is the error argument.
 */
using Elsalix.PowerView.Common;
using Elsalix.PowerView.V3.Common.Commands.Base;

namespace Elsalix.PowerView.V3.Common.Commands
{
    internal static class F_CLOSEFormatProvider
    {
        public static string F_CLOSEFormat(int protocolVersion)
        {
            // Protocol version 0 takes only the handle; any other version adds a second field.
            return protocolVersion == 0 ? "~SD;F_CLOSE;{0}\n\r" : "~SD;F_CLOSE;{0};{1}\n\r";
        }
    }

    public class CloseFileCmd : CommandBase<int, int>
    {
        private readonly int _fileHandle;
        private readonly int _protocolVersion;

        public CloseFileCmd(int fileHandle, int protocolVersion)
        {
            _fileHandle = fileHandle;
            _protocolVersion = protocolVersion;
        }

        public override string GetCommandString()
        {
            // The second field is always 0; for version 0, string.Format ignores the unused extra
            // argument.
            return string.Format(F_CLOSEFormatProvider.F_CLOSEFormat(_protocolVersion), _fileHandle, 0);
        }

        protected override bool IsFinishedSuccessful()
        {
            var isFinishedSuccessful = MatchInternalDataToRegex("OK;\\d\\n\\r").Success;
            if (ReceivedData.Length > 0 & isFinishedSuccessful)
            {
                Log.DebugWriteLine(ReceivedData);
            }
            return isFinishedSuccessful;
        }

        protected override bool IsFinishedWithError()
        {
            var isFinishedWithError = MatchInternalDataToRegex(CommandRegexProvider.F_CLOSEErrorRegexString()).Success;
            if (ReceivedData.Length > 0 & isFinishedWithError)
            {
                Log.DebugWriteLine(ReceivedData);
            }
            
            return isFinishedWithError;
        }

        public override int GetSuccessArgument()
        {
            // Takes the single digit between "OK;" and the line end, so "OK;3\n\r" yields 3.
            return int.Parse(MatchInternalDataToRegex(@"(?<=OK;)(\d)(?=\n\r)").ToString());
        }

        public override int GetErrorArgument()
        {
            // A failure reports the handle that was being closed.
            return _fileHandle;
        }
    }
}
