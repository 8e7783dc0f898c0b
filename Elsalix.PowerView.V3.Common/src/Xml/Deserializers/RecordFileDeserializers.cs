using System.IO;
using Elsalix.PowerView.Common;

namespace Elsalix.PowerView.V3.Common.Xml.Deserializers
{
    /// <summary>Reads a whole record file of root type T, as RvcDeserializer does.</summary>
    public abstract class RecordFileDeserializer<T> : IRecordXmlDeserializer<T>
    {
        private readonly string _xmlPath;

        protected RecordFileDeserializer(string xmlPath)
        {
            _xmlPath = xmlPath;
        }

        public T Deserialize()
        {
            using (var reader = new StreamReader(_xmlPath))
            {
                return (T)XmlSerializerCache<T>.GetInstance().Deserialize(reader);
            }
        }
    }

    /// <summary>The inrush list file (INL).</summary>
    public class InlDeserializer : RecordFileDeserializer<Inl.Project>
    {
        public InlDeserializer(string xmlPath) : base(xmlPath) { }
    }

    /// <summary>The transient list file (TRL).</summary>
    public class TrlDeserializer : RecordFileDeserializer<Trl.Project>
    {
        public TrlDeserializer(string xmlPath) : base(xmlPath) { }
    }

    /// <summary>The averages file (AVG).</summary>
    public class AvgDeserializer : RecordFileDeserializer<Avg.Project>
    {
        public AvgDeserializer(string xmlPath) : base(xmlPath) { }
    }
}
