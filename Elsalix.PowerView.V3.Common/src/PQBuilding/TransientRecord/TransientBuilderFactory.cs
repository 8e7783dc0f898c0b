/*
 * Reads only the file header from the XML to choose the builder that handles the file.
 * FILE_VERSION and FILE_TYPE are parsed and mapped through the file type provider. The Xt
 * transient type goes to TransientBuilderXt, and every other result goes to TransientBuilder. The
 * file is therefore read twice: once here and once by the chosen builder.
 */
using System.IO;
using Elsalix.PowerView.Common;
using Elsalix.PowerView.PQ;
using Elsalix.PowerView.V3.Common.Extensions;
using Elsalix.PowerView.V3.Common.PQBuilding.FileType;
using Elsalix.PowerView.V3.Common.PQBuilding.TransientRecordXt;
using Elsalix.PowerView.V3.Common.Xml.Header;

namespace Elsalix.PowerView.V3.Common.PQBuilding.TransientRecord
{
    public class TransientBuilderFactory:IPQBuilder
    {
        private readonly string _xmlPath;
        private readonly IFileTypeProvider _fileTypeProvider;

        public TransientBuilderFactory(string xmlPath, IFileTypeProvider fileTypeProvider)
        {
            _xmlPath = xmlPath;
            _fileTypeProvider = fileTypeProvider;
        }

        public PQData GetPQData()
        {
            var serializer = XmlSerializerCache<V3.Common.Xml.Header.Project>.GetInstance();
            V3.Common.Xml.Header.Project project;
            using (var reader = new StreamReader(_xmlPath))
            {
                project = (V3.Common.Xml.Header.Project) serializer.Deserialize(reader);
            }

            // If the first item is not a header, iheader is null and reading FILE_VERSION throws a
            // NullReferenceException.
            var iheader = project.Items[0] as IProjectFILE_HEADER;
            SystemExtensions.TryParseInt(iheader.FILE_VERSION, out int version);
            SystemExtensions.TryParseInt(iheader.FILE_TYPE, out int type);
            var fileType = _fileTypeProvider.GetFileType(version, type);
            // Any other file type, including one the provider does not recognise, falls through to
            // the plain transient builder.
            if (fileType == FileTypeEquivalent.TransientRecorderXt)
            {
                return new TransientBuilderXt(_xmlPath).GetPQData();
            }

            return new TransientBuilder(_xmlPath).GetPQData();
        }
    }
}
