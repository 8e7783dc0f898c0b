using System.IO;

namespace Elsalix.PowerView.V3.Common.PQBuilding.Xml2PQData.Processor
{
    /// <summary>Hands out the lines of a text file (the system event log, SEL) one by one.</summary>
    public class LineFeeder : IFileLineFeeder
    {
        private readonly StreamReader _reader;

        public LineFeeder(string path)
        {
            _reader = new StreamReader(path);
        }

        /// <summary>The next line, or null at the end of the file.</summary>
        public string NextLine()
        {
            return _reader.ReadLine();
        }

        public void Dispose()
        {
            _reader.Dispose();
        }
    }
}
