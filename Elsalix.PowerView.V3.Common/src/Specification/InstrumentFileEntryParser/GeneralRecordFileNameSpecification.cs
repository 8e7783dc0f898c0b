/*
 * Sets the file type to GEN and swaps the base check for FileFormatGeneralSpecific with the REC
 * ending. As a result, a plain name like "R0001GEN.REC" matches, and so do longer names that carry
 * GEN before the ending.
 */
using Elsalix.PowerView.V3.Common.Specification.Framework;

namespace Elsalix.PowerView.V3.Common.Specification.InstrumentFileEntryParser
{
    public class GeneralRecordFileNameSpecification : FileNameSpecification
    {
        public override string FileType
        {
            get
            {
                return "GEN";
            }
        }
        public override bool IsSatisfiedBy(string fileName)
        {
            var fileFormat = new FileFormatGeneralSpecific(FileType, "REC");

            return fileFormat.FileExists(fileName);
        }
    }
}
