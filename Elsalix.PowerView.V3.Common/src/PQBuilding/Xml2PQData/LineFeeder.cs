/*
 * Reads a text file as ISO-8859-1 and returns its lines one by one, skipping lines that are empty
 * or start with ">>"; disposing closes the underlying reader.
 */
using System;
using System.IO;
using System.Text;

namespace Elsalix.PowerView.V3.Common.PQBuilding.Xml2PQData
{
    public class LineFeeder : IFileLineFeeder, IDisposable
    {
        private readonly StreamReader _reader;

        public LineFeeder(string path)
        {
            _reader = new StreamReader(path, Encoding.GetEncoding("iso-8859-1"));
        }

        public string NextLine()
        {
            string line = _reader.ReadLine();

            if (line == null)
                return null;
            // A skipped line recurses to fetch the next, so consecutive skipped lines are all
            // passed over and end of file still yields null.
            if (line.IsEmpty() || line.StartsWith(">>"))
                line = NextLine();

            return line;
        }

        public void Dispose(bool disposing)
        {
            if (disposing)
                _reader?.Dispose();
        }

        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }
    }
}
