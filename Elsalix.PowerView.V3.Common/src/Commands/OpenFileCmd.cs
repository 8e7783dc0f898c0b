/*
 * Opens a file on the device and reports either the handle it was given or, on failure, how many
 * handles the reply says to close. The request is built from a shared format string with the
 * access mode's command token and the file name. The reply is matched against a fixed success
 * pattern and a protocol-version-specific error pattern.
 */
using System;
using Elsalix.PowerView.V3.Common.Commands.Base;

namespace Elsalix.PowerView.V3.Common.Commands
{
    public class OpenFileCmd : CommandBase<OpenFileCmdArgs, OpenFileCmdArgs>
    {
        private readonly string _fileName;
        private readonly FileAccess _fileAccess;
        private readonly int _protocolVersion;

        public OpenFileCmd(string fileName, FileAccess fileAccess, int protocolVersion)
        {
            _fileName = fileName;
            _fileAccess = fileAccess;
            _protocolVersion = protocolVersion;
        }

        public override string GetCommandString()
        {
            return string.Format(F_OPENFormatProvider.F_OPENFormat(), _fileAccess.Command, _fileName);
        }

        protected override bool IsFinishedSuccessful()
        {
            // The handle must be a single digit: a reply such as OK;3 completes the command, while
            // a handle with more digits does not match.
            return MatchInternalDataToRegex("OK;\\d\\n\\r").Success;
        }

        protected override bool IsFinishedWithError()
        {
            return MatchInternalDataToRegex(CommandRegexProvider.F_OPENErrorRegexString(_protocolVersion)).Success;
        }

        public override OpenFileCmdArgs GetSuccessArgument()
        {
            var intAsString = MatchInternalDataToRegex("(?<=OK;)(\\d)(?=\\n\\r)").ToString();

            var handler = int.Parse(intAsString);

            return new OpenFileCmdArgs(_fileName, handler, 0);
        }

        public override OpenFileCmdArgs GetErrorArgument()
        {
            int handlersToClose = 0;

            // Only replies longer than 9 characters carry a count. The two characters at offset 6
            // are read as hex, so 0A gives 10. A non-hex pair falls back to 1, and a shorter reply
            // leaves the count at 0.
            if (ReceivedData.Length > 9)
            {
                var intAsHexString =
                    ReceivedData.Substring(6, 2);
                try
                {
                    handlersToClose = Convert.ToInt32(intAsHexString, 16);
                }
                catch
                {
                    handlersToClose = 1;
                }
            }

            // A handle of -1 marks the failed open.
            return new OpenFileCmdArgs(_fileName, -1, handlersToClose);
        }
    }
}
