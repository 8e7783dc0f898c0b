/*
 * Sets the file type to LIM and replaces the base check with FileFormatExtractedGeneralSpecific
 * using the REC ending. As a result, names such as "R0001LIM.REC" match.
 */
using Elsalix.PowerView.V3.Common.Specification.Framework;

namespace Elsalix.PowerView.V3.Common.Specification.InstrumentFileEntryParser
{
    public class ExtractedGeneralRecordFileNameSpecification : FileNameSpecification
    {
        public override string FileType
        {
            get
            {
                return "LIM";
            }
        }

        public override bool IsSatisfiedBy(string fileName)
        {
            var fileFormat = new FileFormatExtractedGeneralSpecific(FileType, "REC");

            return fileFormat.FileExists(fileName);
        }
    }
}
