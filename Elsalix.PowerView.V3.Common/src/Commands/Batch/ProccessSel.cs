/*
 * Keeps a file path and returns the whole file as text, decoded with the platform's default
 * encoding (Encoding.Default).
 */
using System.IO;
using System.Text;

namespace Elsalix.PowerView.V3.Common.Commands.Batch
{
    public class ProccessSel
    {

        private readonly string _path;
        public ProccessSel(string path)
        {
            _path = path;
        }

        public string GetContent()
        {
            return File.ReadAllText(_path, Encoding.Default);
        }

    }
}
