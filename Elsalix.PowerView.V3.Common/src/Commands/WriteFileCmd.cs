/*
 * Writes one chunk of data to an open device file. The command line announces the handle, the byte
 * count and the checksum, and the payload itself is handed out once through DequeueData. The
 * instrument's reply either confirms the number of bytes written or names an error, which is
 * mapped onto ErrorType.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Elsalix.PowerView.V3.Common.Commands.Base;

namespace Elsalix.PowerView.V3.Common.Commands
{
    public class WriteFileCmd : CommandBase<WriteFileCmdArgs, WriteFileCmdArgs>, ITxCommand, ITransferCommand
    {
        public enum ErrorType
        {
            NONE,
            UNKNOWN,
            TIMEOUT,
            CHKSUM,
            FILE
        }

        private readonly WriteFileCmdArgs _writeFileCmdArgs;
        private readonly FileEntryTransferParams _transferParams;
        /// <summary>
        /// Set by the first DequeueData call, so the payload is handed out only once; later calls
        /// return an empty sequence.
        /// </summary>
        private bool _dataIsDequeued;
        /// <summary>
        /// Holds the bytes the reply confirmed and is filled in by GetSuccessArgument. It stays 0
        /// until then, so GetBytesTransferred reports only the starting offset before success.
        /// </summary>
        private int _successBytes;

        public WriteFileCmd(FileEntryTransferParams transferParams, WriteFileCmdArgs writeFileCmdArgs)
        {
            _writeFileCmdArgs = writeFileCmdArgs;
            _transferParams = transferParams;
        }

        public override string GetCommandString()
        {
            return string.Format("~SD;F_WRITE;{0};{1};!{2}\n\r", _transferParams.FileHandle, _writeFileCmdArgs.Data.Count(), _writeFileCmdArgs.Crc);
        }

        protected override bool IsFinishedSuccessful()
        {
            return MatchInternalDataToRegex("OK;\\d+\\n\\r").Success;
        }

        protected override bool IsFinishedWithError()
        {
            return MatchInternalDataToRegex("ERROR;(TIMEOUT|CHKSUM|FILE|\\w+)\\n\\r").Success;
        }

        public bool IsReady()
        {
            return MatchInternalDataToRegex("READY\\n\\r").Success;
        }

        public override WriteFileCmdArgs GetSuccessArgument()
        {
            _successBytes =
                int.Parse(
                    MatchInternalDataToRegex("(?<=OK;)(\\d+)(?=\\n\\r)")
                        .ToString());

            return new WriteFileCmdArgs(_writeFileCmdArgs, _successBytes, ErrorType.NONE);
        }

        public override WriteFileCmdArgs GetErrorArgument()
        {
            ErrorType errorType;

            // The error pattern accepts any word after ERROR;, but only TIMEOUT, CHKSUM or FILE
            // are captured here. ERROR;CHKSUM gives CHKSUM, while ERROR;BUSY yields an empty
            // string, which fails TryParse and becomes UNKNOWN.
            var error = MatchInternalDataToRegex("(?<=ERROR;)((TIMEOUT|CHKSUM|FILE))(?=\\n\\r)").ToString();

            if (!Enum.TryParse(error, true, out errorType))
                errorType = ErrorType.UNKNOWN;

            return new WriteFileCmdArgs(_writeFileCmdArgs, 0, errorType);
        }

        public IEnumerable<byte> DequeueData()
        {
            if (_dataIsDequeued)
            {
                return Enumerable.Empty<byte>();
            }
                
            _dataIsDequeued = true;
            return _writeFileCmdArgs.Data;
        }

        public long GetBytesTransferred()
        {
            return _transferParams.Transferred + _successBytes;
        }

        public long GetByteFileSize()
        {
            return _transferParams.FileEntry.FileSize;
        }
    }
}
