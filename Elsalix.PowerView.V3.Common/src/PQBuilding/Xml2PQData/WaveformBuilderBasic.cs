/*
 * Chooses a waveform builder by the file version in the XML header and hands PQData building to
 * it. The file is deserialized here only to read the version, and the chosen builder reads the
 * same path again.
 */
using System.IO;
using System.Xml.Serialization;
using Elsalix.PowerView.V3.Common.Extensions;
using Elsalix.PowerView.PQ;
using Elsalix.PowerView.V3.Common.Xml.GeneralRecord;

namespace Elsalix.PowerView.V3.Common.PQBuilding.Xml2PQData
{
    public class WaveformBuilderBasic : IPQBuilder
    {
        private readonly string _xmlPath;

        public WaveformBuilderBasic (string xmlPath)
        {
            _xmlPath = xmlPath;
        }

        public PQData GetPQData()
        {
            var xmlSerializer = new XmlSerializer(typeof (Project));
            var reader = new StreamReader(_xmlPath);

            // The first Items entry must be the file header. Otherwise the as-cast yields null and
            // reading FILE_VERSION throws.
            int version;
            (((Project) xmlSerializer.Deserialize(reader)).Items[0]
                   as IProjectFILE_HEADER).FILE_VERSION.TryParseInt(out version);

            IPQBuilder pqBuilder;
            
            // Versions 19, 22-29 and 110-199 go to the FV18 builder, and everything else goes to
            // the default builder. For example, 25 goes to FV18, while 20 and 200 do not.
            if(version >= 19 && version < 20 ||
               version >= 110 && version < 200 ||
               version >= 22 && version < 30)
                pqBuilder = new WaveformBuilderFV18(_xmlPath);
            else
                pqBuilder = new WaveformBuilder(_xmlPath);

            return pqBuilder.GetPQData();
        }
    }
}
