/*
 * Device command that downloads one file entry by sending "~SD;GET;<entry>\n\r". It counts
 * incoming bytes against the size given at construction and forwards each block to the injected
 * IGetCommandHandler. The block on which the command reports finished goes to HandleLastBlock, and
 * every earlier block goes to HandleBlock. The success argument is the local path that the handler
 * reports.
 */
using Elsalix.PowerView.V3.Common.Commands.Base;

namespace Elsalix.PowerView.V3.Common.Commands
{
    public class GetCmd : CommandBase<string>, ITransferCommand
    {
        private long _bytesTransfered;

        private readonly string _fileEntryName;
        private readonly long _byteFileSize;

        private readonly IGetCommandHandler _saveFileHandler;

        public GetCmd(string fileEntryName, long byteFileSize, IGetCommandHandler saveFileHandler)
        {
            _fileEntryName = fileEntryName;
            _byteFileSize = byteFileSize;
            _saveFileHandler = saveFileHandler;
        }

        public override string GetCommandString()
        {
            return string.Format("~SD;GET;{0}\n\r", _fileEntryName);
        }

        /// <summary>
        /// Success needs an exact match: for a size of 1000, blocks of 600 and then 400 reach it,
        /// while a count that overshoots never equals the size.
        /// </summary>
        protected override bool IsFinishedSuccessful()
        {
            return _bytesTransfered == _byteFileSize;
        }

        public override void HandleReceivedBytes(byte[] data)
        {
            // The counter is raised before the finish check, so the current block is already
            // counted when deciding whether it is the last.
            _bytesTransfered += data.Length;

            if (IsFinished())
            {
                _saveFileHandler.HandleLastBlock(data);
                return;
            }

            _saveFileHandler.HandleBlock(data);
        }

        long ITransferCommand.GetBytesTransferred()
        {
            return _bytesTransfered;
        }

        long ITransferCommand.GetByteFileSize()
        {
            return _byteFileSize;
        }

        public override string GetSuccessArgument()
        {
            return _saveFileHandler.GetLocalFilePath();
        }
    }
}
