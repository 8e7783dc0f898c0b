/*
 * An abstract name check for XML files. Subclasses supply FileType, and the name is matched with
 * FileFormat against the XML ending. IsSatisfiedBy is not virtual, so subclasses cannot change the
 * check itself.
 */
using Elsalix.PowerView.V3.Common.Specification.Framework;

namespace Elsalix.PowerView.V3.Common.Specification.InstrumentFileEntryParser
{
    public abstract class XmlFileNameSpecification : ISpecification<string>
    {
        protected abstract string FileType { get; }

        public bool IsSatisfiedBy(string fileName)
        {
            var fileFormat = new FileFormat(FileType, "XML");
            return fileFormat.FileExists(fileName);
        }
    }
}
