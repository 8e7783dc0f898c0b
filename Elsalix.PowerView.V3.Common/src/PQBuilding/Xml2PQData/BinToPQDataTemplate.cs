/*
 * Runs an IBinToPQDataProcess in order: first binary-to-XML conversion, which is skipped when the
 * input already has an .xml extension in any letter case, then XML-to-PQData building.
 */
using System;
using System.CodeDom.Compiler;
using System.Diagnostics.CodeAnalysis;
using Elsalix.PowerView.PQ;
using System.IO;

namespace Elsalix.PowerView.V3.Common.PQBuilding.Xml2PQData
{
    public class BinToPQDataTemplate
    {
        public PQData Convert(IBinToPQDataProcess process, string binPath)
        {
            var xmlPath = Path.GetExtension(binPath).Equals(".xml", StringComparison.InvariantCultureIgnoreCase) 
                ? binPath 
                : process.FromBinToInterXml(binPath);
            return process.FromInterXmlToPQData(xmlPath);
        }
    }
}
