using System;
using System.Collections.Generic;
using System.Linq;

namespace Elsalix.PowerView.Common
{
    /// <summary>
    /// A list holding the projection of each item of a source sequence, in the source's order.
    /// </summary>
    public class ListProjection<TSource, TResult> : List<TResult>
    {
        public ListProjection(IEnumerable<TSource> source, Func<TSource, TResult> projection)
            : base(source.Select(projection))
        {
        }
    }
}
