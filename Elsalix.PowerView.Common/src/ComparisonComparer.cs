/*
 * Adapts a Comparison<T> delegate into an ExtendedComparer<T>, and CreateComparison turns an
 * IComparer<T> into a delegate, so either form can be supplied where the other is expected.
 */
using System;
using System.Collections.Generic;

namespace Elsalix.PowerView.Common
{
    public class ComparisonComparer<T> : ExtendedComparer<T>
    {
        public ComparisonComparer(Comparison<T> comparison)
        {
            if (comparison == null)
            {
                throw new ArgumentNullException("comparison");
            }
            this.comparison = comparison;
        }

        public override int Compare(T x, T y)
        {
            return this.comparison(x, y);
        }

        public static Comparison<T> CreateComparison(IComparer<T> comparer)
        {
            if (comparer == null)
            {
                throw new ArgumentNullException("comparer");
            }
            // The lambda captures comparer, so the returned delegate forwards every call to that
            // instance.
            return (T x, T y) => comparer.Compare(x, y);
        }

        private Comparison<T> comparison;
    }
}
