/*
 * Resolves an averages file to XML, converting it when its extension is not .xml, and runs the
 * averages deserializer over that XML.
 */
using System;
using System.IO;
using Elsalix.PowerView.PQ;
using Elsalix.PowerView.V3.Common.Converters;
using Elsalix.PowerView.V3.Common.Xml.Deserializers;
using Project = Elsalix.PowerView.V3.Common.Xml.Avg.Project;

namespace Elsalix.PowerView.V3.Common.PQBuilding.Xml2PQData
{
    internal class AvgProcessor: Base.IProcessor
    {
        private readonly IBinaryToXmlConverter _binaryToXmlConverter;

        internal AvgProcessor(IBinaryToXmlConverter binaryToXmlConverter)
        {
            _binaryToXmlConverter = binaryToXmlConverter;
        }


        public void Process(string binaryPath, PQData pqData)
        {
            var extension = Path.GetExtension(binaryPath);
            // Path.GetExtension returns null for a null path, hence the null check before the
            // case-insensitive .xml comparison.
            var xmlFilePath = extension != null && extension.Equals(".xml", StringComparison.InvariantCultureIgnoreCase)
                ? binaryPath
                : _binaryToXmlConverter.ConvertAndReturnPath(binaryPath);
            var deserializer = new AvgDeserializer(xmlFilePath);
            deserializer.Deserialize();
        }
    }
}
