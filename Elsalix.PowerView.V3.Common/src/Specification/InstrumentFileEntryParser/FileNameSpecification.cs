/*
 * Gives each file-name specification a default check. It builds a FileFormat from the subclass's
 * FileType and the ending "REC", then reports whether the name matches.
 */
using Elsalix.PowerView.V3.Common.Specification.Framework;

namespace Elsalix.PowerView.V3.Common.Specification.InstrumentFileEntryParser
{
    public abstract class FileNameSpecification : IFileNameSpecification, ISpecification<string>
    {
        public abstract string FileType { get; }

        public virtual bool IsSatisfiedBy(string fileName)
        {
            var fileFormat = new FileFormat(FileType, "REC");

            return fileFormat.FileExists(fileName);
        }
    }
}
