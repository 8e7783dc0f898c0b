using System;
using System.Collections.Generic;

namespace Elsalix.PowerView.Common
{
    /// <summary>
    /// A closed range from From to To, both included. The ends are kept as given; a range whose
    /// From lies after its To contains nothing.
    /// </summary>
    public class Range<T>
    {
        public Range(T from, T to)
        {
            From = from;
            To = to;
        }

        public T From { get; }

        public T To { get; }

        public bool Contains(T value)
        {
            var comparer = Comparer<T>.Default;
            return comparer.Compare(From, value) <= 0 && comparer.Compare(value, To) <= 0;
        }

        /// <summary>
        /// The range of the converted ends.
        /// </summary>
        public Range<TTarget> Project<TTarget>(Func<T, TTarget> projection)
        {
            return new Range<TTarget>(projection(From), projection(To));
        }

        public override bool Equals(object obj)
        {
            var other = obj as Range<T>;
            return other != null && EqualityComparer<T>.Default.Equals(From, other.From) && EqualityComparer<T>.Default.Equals(To, other.To);
        }

        public override int GetHashCode()
        {
            return EqualityComparer<T>.Default.GetHashCode(From) * 397 ^ EqualityComparer<T>.Default.GetHashCode(To);
        }

        public override string ToString()
        {
            return "[" + From + "; " + To + "]";
        }
    }
}
