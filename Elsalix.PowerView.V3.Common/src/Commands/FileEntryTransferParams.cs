/*
 * Tracks the transfer of one file entry through a device file handle: the byte offset reached so
 * far, the chunk size to request next, and the protocol version ReadFileCmd uses to pick its error
 * pattern.
 */
using Elsalix.PowerView.V3.Common.Structures;

namespace Elsalix.PowerView.V3.Common.Commands
{
    public class FileEntryTransferParams
    {
        public FileEntry FileEntry { get; private set; }
        public long Transferred { get; private set; }
        public int FileHandle { get; private set; }
        public int NumberOfBytesRequested { get; set; }
        public int ProtocolVersion { get; set; }

        public bool IsWholeFileTransfered
        {
            // This is an exact equality. With FileSize 1000, a transfer of 600 followed by
            // IncreaseBytesTransfered(400) reads true, but a total that passes the size reads
            // false.
            get { return Transferred == FileEntry.FileSize; }
        }

        public FileEntryTransferParams(FileEntry fileEntry, long transferred, int fileHandle, int numberOfBytesRequested, int protocolVersion)
        {
            FileEntry = fileEntry;
            Transferred = transferred;
            FileHandle = fileHandle;
            NumberOfBytesRequested = numberOfBytesRequested;
            ProtocolVersion = protocolVersion;
        }

        public void IncreaseBytesTransfered(int numOfBytes)
        {
            Transferred += numOfBytes;
        }
    }
}
