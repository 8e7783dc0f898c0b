/*
 * Moves the read position of an open file with F_SEEK; the protocol version only selects which
 * error reply is recognised.
 */
using Elsalix.PowerView.V3.Common.Commands.Base;

namespace Elsalix.PowerView.V3.Common.Commands
{
    public class FileSeekCmd : CommandBase<FileSeekCmdArgs, FileSeekCmdArgs>
    {
        private readonly FileSeekCmdArgs _seekCmdArgs;
        private readonly int _protocolVersion;

        public FileSeekCmd(FileSeekCmdArgs seekCmdArgs, int protocolVersion)
        {
            _seekCmdArgs = seekCmdArgs;
            _protocolVersion = protocolVersion;
        }

        public override string GetCommandString()
        {
            return string.Format("~SD;F_SEEK;{0};{1}\n\r", _seekCmdArgs.FileHandle, _seekCmdArgs.Position);
        }

        protected override bool IsFinishedSuccessful()
        {
            return MatchInternalDataToRegex(@"OK\n\r").Success;
        }

        protected override bool IsFinishedWithError()
        {
            // Version 0 accepts only a bare ERROR line; later versions also accept a code after
            // it.
            return MatchInternalDataToRegex(CommandRegexProvider.F_SEEKErrorRegexString(_protocolVersion)).Success;
        }

        /// <summary>
        /// Both outcomes hand back the original handle and position, so the caller knows which seek
        /// completed.
        /// </summary>
        public override FileSeekCmdArgs GetSuccessArgument()
        {
            return _seekCmdArgs;
        }

        public override FileSeekCmdArgs GetErrorArgument()
        {
            return _seekCmdArgs;
        }
    }
}
