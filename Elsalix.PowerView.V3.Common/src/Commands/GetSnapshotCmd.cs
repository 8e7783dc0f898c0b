/*
 * Device command that downloads the instrument snapshot by sending the fixed "~SNAPSHOT;GET\n\r".
 * It counts received bytes against the size supplied by the caller and passes blocks to the
 * injected IGetCommandHandler. That handler also provides the local file path returned on success.
 * Completion is declared only when the count equals the size exactly.
 */
using Elsalix.PowerView.V3.Common.Commands.Base;

namespace Elsalix.PowerView.V3.Common.Commands
{
    public class GetSnapshotCmd : CommandBase<string>, ITransferCommand
    {
        private long BytesTransfered { get; set; }

        private readonly long _byteFileSize;

        private readonly IGetCommandHandler _saveFileHandler;

        public GetSnapshotCmd(long byteFileSize, IGetCommandHandler saveFileHandler)
        {
            _byteFileSize = byteFileSize;
            _saveFileHandler = saveFileHandler;
        }

        public override string GetCommandString()
        {
            return "~SNAPSHOT;GET\n\r";
        }

        protected override bool IsFinishedSuccessful()
        {
            return BytesTransfered == _byteFileSize;
        }

        public override void HandleReceivedBytes(byte[] data)
        {
            // Updating the count first lets the finish check see the current block. The block that
            // brings the total to the expected size therefore goes to HandleLastBlock instead of
            // HandleBlock.
            BytesTransfered += data.Length;

            if (IsFinished())
            {
                _saveFileHandler.HandleLastBlock(data);
                return;
            }

            _saveFileHandler.HandleBlock(data);
        }

        long ITransferCommand.GetBytesTransferred()
        {
            return BytesTransfered;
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
