/*
 * Writes received file blocks straight to a local file, reopening it in append mode for each block
 * and closing it again. Blocks therefore land in arrival order, after any content already at that
 * path. The last block is handled like any other.
 */
using System.IO;
namespace Elsalix.PowerView.V3.Common.Commands.GetCommandHandler
{
    public class OptimisedGetHandler : IGetCommandHandler
    {
        private readonly string _filePath;

        public OptimisedGetHandler(string filePath)
        {
            _filePath = filePath;
        }

        public void HandleBlock(byte[] data)
        {
            using (var fileStream = new FileStream(_filePath, FileMode.Append))
            {
                fileStream.Write(data, 0, data.Length);
            }
        }

        public void HandleLastBlock(byte[] data)
        {
            HandleBlock(data);
        }

        public string GetLocalFilePath()
        {
            return _filePath;
        }

    }
}
