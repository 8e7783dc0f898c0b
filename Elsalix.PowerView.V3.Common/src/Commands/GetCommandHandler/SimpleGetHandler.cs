/*
 * Collects downloaded blocks in memory and writes them all to a temporary file when the last block
 * arrives. The path it reports is that file.
 */
using System.Collections.Generic;
using System.IO;

namespace Elsalix.PowerView.V3.Common.Commands.GetCommandHandler
{
    public class SimpleGetHandler : IGetCommandHandler
    {
        private readonly string _snpTempFileName;
        private readonly List<byte> _internalData;
        public SimpleGetHandler()
        {
            // Path.GetTempFileName creates an empty file on disk here, so the reported path exists
            // even before any data is written to it.
            _snpTempFileName = Path.GetTempFileName();
            _internalData = new List<byte>();
        }

        public void HandleBlock(byte[] data)
        {
            _internalData.AddRange(data);
        }

        public void HandleLastBlock(byte[] data)
        {
            HandleBlock(data);
            File.WriteAllBytes(_snpTempFileName, _internalData.ToArray());
        }

        public string GetLocalFilePath()
        {
            return _snpTempFileName;
        }
    }
}
