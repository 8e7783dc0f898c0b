/*
 * Returns entries of type T up to a given depth, filtered by an ISpecification<T>.
 */
using System.Collections.Generic;
using Elsalix.PowerView.V3.Common.Specification.Framework;

namespace Elsalix.PowerView.V3.Common.Base
{
    public interface IFileExplorer<T>
    {
        IList<T> GetFileList(int depth, ISpecification<T> usableBinaryFileNameSpec);
    }
}
