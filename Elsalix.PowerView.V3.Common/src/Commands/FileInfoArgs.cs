/*
 * Read-only holder for the five numbers of an F_INFO reply, set once by the constructor in reply
 * order: file type, file size, header size, record size and record count.
 */
namespace Elsalix.PowerView.V3.Common.Commands
{
    public class FileInfoArgs
    {
        public int TypeOfFile { get; private set; }
        public long FileSize { get; private set; }
        public int HeaderSize { get; private set; }
        public long RecordSize { get; private set; }
        public long RecordNum { get; private set; }

        public FileInfoArgs(int typeOfFile, long fileSize, int headerSize, long recordSize, long recordNum)
        {
            TypeOfFile = typeOfFile;
            FileSize = fileSize;
            HeaderSize = headerSize;
            RecordSize = recordSize;
            RecordNum = recordNum;
        }
    }
}
