/*
 * Reads only the header of a waveform XML file to get its file version. It normalizes the version
 * and passes the work to WaveformBuilderFV18 when SupportedSettingsProvider treats that version as
 * FV18, otherwise to WaveformBuilder.
 */
using System.IO;
using System.Xml.Serialization;
using Elsalix.PowerView.V3.Common.Extensions;
using Elsalix.PowerView.V3.Common.Xml.Header;
using Elsalix.PowerView.Common;
using Elsalix.PowerView.PQ;
using Project = Elsalix.PowerView.V3.Common.Xml.Header.Project;

namespace Elsalix.PowerView.V3.Common.PQBuilding.Xml2PQData
{
    public class WaveformBuilderFactory : IPQBuilder
    {
        private readonly IFileVersionNormalizer _normalizer;
        private readonly string _xmlPath;

        public WaveformBuilderFactory(IFileVersionNormalizer normalizer, string xmlPath)
        {
            _normalizer = normalizer;
            _xmlPath = xmlPath;
        }

        public PQData GetPQData()
        {
            var serializer = XmlSerializerCache<Project>.GetInstance();
            using (var sr = new StreamReader(_xmlPath))
            {
                var project = (Project) serializer.Deserialize(sr);
                var header = project.Items[0] as IProjectFILE_HEADER;
                // If TryParseInt fails, fileVersionInt keeps whatever that method sets, and the
                // normalizer then picks the builder from that value.
                header.FILE_VERSION.TryParseInt(out var fileVersionInt);
                var fileVersion = _normalizer.Normalize(fileVersionInt);

                IPQBuilder builder;
                if (SupportedSettingsProvider.IsFv18Waveform(fileVersion))
                {
                    builder = new WaveformBuilderFV18(_xmlPath, fileVersion);
                }
                else
                {
                    builder = new WaveformBuilder(_xmlPath);
                }
                // Runs inside the using block, so this reader on _xmlPath is still open while the
                // chosen builder reads the same file again.
                return builder.GetPQData();
            }
        }
    }
}
