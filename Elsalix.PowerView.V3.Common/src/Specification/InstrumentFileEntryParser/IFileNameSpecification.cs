using Elsalix.PowerView.V3.Common.Specification.Framework;

namespace Elsalix.PowerView.V3.Common.Specification.InstrumentFileEntryParser
{
    /// <summary>
    /// Public interface for creating a specification used for filtering strings.
    /// Implements ISpecification&lt;string&gt;.
    /// </summary>
    public interface IFileNameSpecification : ISpecification<string>
    {
        /// <summary>
        /// File type that this name rule recognises. It is paired with IsSatisfiedBy, which tests a
        /// candidate file name.
        /// </summary>
        string FileType { get; }
    }
}
