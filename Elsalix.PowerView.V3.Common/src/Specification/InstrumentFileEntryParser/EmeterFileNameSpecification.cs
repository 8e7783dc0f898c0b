/*
 * Accepts a file name when a FileFormat built from the "EME" file type and "REC", viewed as
 * IFileProperties, reports that the file exists.
 */
using Elsalix.PowerView.V3.Common.ChainOfResponsibility;

namespace Elsalix.PowerView.V3.Common.Specification.InstrumentFileEntryParser
{
    public class EmeterFileNameSpecification : FileNameSpecification
    {
        public override string FileType { get { return "EME"; } }


        public override bool IsSatisfiedBy(string fileName)
        {
            return ((IFileProperties)new FileFormat(FileType, "REC")).FileExists(fileName);
        }
    }
}
