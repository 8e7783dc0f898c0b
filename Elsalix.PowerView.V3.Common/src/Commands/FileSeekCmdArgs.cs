/*
 * Holds a device file handle and the byte position to seek to; both are fixed at construction.
 */
namespace Elsalix.PowerView.V3.Common.Commands
{
    public class FileSeekCmdArgs
    {
        public int FileHandle { get; private set; }
        public long Position { get; private set; }

        public FileSeekCmdArgs(int fileHandle, long position)
        {
            FileHandle = fileHandle;
            Position = position;
        }
    }
}
