/*
 * Holds the result of OpenFileCmd. On success it carries the assigned handle with HandlersToClose
 * 0; on failure it carries handle -1 and the count parsed from the error reply.
 */
namespace Elsalix.PowerView.V3.Common.Commands
{
    public class OpenFileCmdArgs
    {
        public string FileName { get; private set; }

        public int FileHandle { get; private set; }

        public int HandlersToClose { get; private set; }

        public OpenFileCmdArgs(string fileName, int fileHandle, int handlersToClose)
        {
            FileName = fileName;
            FileHandle = fileHandle;
            HandlersToClose = handlersToClose;
        }
    }
}
