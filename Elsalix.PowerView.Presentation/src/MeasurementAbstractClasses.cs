/*
 * Declares the abstract descriptive members that every measurement exposes: names, quantity, unit,
 * interval type, range and sample count. It also declares a base indexer that takes its element
 * count from the parent measurement's Data list and copies items through the subclass's indexer.
 */
using System;
using Elsalix.PowerView.Common;
using Elsalix.PowerView.Instrument;
using Elsalix.PowerView.PQ;

namespace Elsalix.PowerView.Presentation
{
    public abstract partial class Measurement<T> : IMeasurement<T>, INamedMeasurement
    {
        public abstract string Name         { get; }
        public abstract string RecordName   { get; }
        public abstract string SiteName     { get; }
        public abstract QuantityInfo QuantityInfo { get; }
        public abstract UnitInfo UnitInfo { get; }

        public abstract IntervalType IntervalType   { get; }
        public abstract T Min                       { get; }
        public abstract T Max                       { get; }
        public bool MatchesCriteria(IntervalType intervalTypeFilter)
        {
            // A measurement of Unknown type passes any filter. Otherwise the flags are ANDed, so a
            // filter that combines several interval types matches a measurement whose type shares
            // any bit with it.
            return IntervalType == IntervalType.Unknown || (IntervalType & intervalTypeFilter) > 0;
        }

        public abstract int NumberOfSamples { get; }
    }

    /// <summary>
    /// Gives array-style access over a parent measurement. Length and both array exports take their
    /// size from Parent.Data.Count, so the subclass indexer must accept every index below that
    /// count.
    /// </summary>
    public abstract class MeasurementIndexer<T, TT>
    {
        /// <summary>
        /// Parent reference so indexer has access to parent data
        /// </summary>
        protected readonly Measurement<TT> Parent;

        /// <summary>
        /// Abstract indexer access
        /// </summary>
        /// <param name="index"></param>
        /// <returns></returns>
        public abstract TT this[int index] { get; }

        /// <summary>
        /// Number of elements
        /// </summary>
        public int Length { get { return Parent.Data.Count; } }

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="parent"></param>
        public MeasurementIndexer(Measurement<TT> parent)
        {
            Parent = parent;
        }

        /// <summary>
        /// Cast to <typeparamref name="TT"/> array
        /// </summary>
        public TT[] ToArray()
        {
            int n = Parent.Data.Count;
            var res = new TT[n];
            for (int i = 0; i < n; i++)
            {
                // Each element goes through the abstract indexer, so any conversion a subclass
                // applies ends up in the copy.
                res[i] = this[i];
            }
            return res;
        }

        /// <summary>
        /// Cast to <see cref="object"/> array
        /// </summary>
        public object[] ToObjectArray()
        {
            int n = Parent.Data.Count;
            var res = new object[n];
            for (int i = 0; i < n; i++)
            {
                res[i] = this[i];
            }
            return res;
        }

        public object[] ToObjectArray(string format)
        {
            int n = Parent.Data.Count;
            var res = new object[n];
            for (int i = 0; i < n; i++)
            {
                // Unlike the other exports, this overload bypasses the indexer and casts the raw
                // Data items. It works only when Data holds DateTime values; any other item type
                // makes the cast throw.
                res[i] = ((DateTime)Parent.Data[i]).ToString(format);
            }
            return res;
        }
    }
}
