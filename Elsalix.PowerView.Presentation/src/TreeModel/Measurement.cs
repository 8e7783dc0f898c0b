/*
 * Abstract base for a typed measurement series. Subclasses supply the raw Data list, a typed
 * indexer, metadata, range and sample count, and RebuildCache. AsSafeArray builds a typed array
 * through RebuildCache on first read and returns that same array until InvalidateCache clears it.
 */
using System;
using System.Collections;
using Elsalix.PowerView.Common;
using Elsalix.PowerView.PQ;

namespace Elsalix.PowerView.Presentation.TreeModel
{
	public abstract class Measurement<T> : IMeasurement<T>
    {
        public abstract IList Data { get; }
        public abstract MeasurementIndexer<T, T> DefaultData { get; }

        /// <summary>
        /// Null means stale. It is filled lazily and is shared by every AsSafeArray caller.
        /// </summary>
        private T[] _safeCache;

        protected System.TypeCode DataType => System.Type.GetTypeCode(typeof(T));

        public virtual T[] AsSafeArray
        {
            get
            {
                RebuildSafeCacheIfNeeded();
                return _safeCache;
            }
        }

        /// <summary>
        /// Only drops the array; the next AsSafeArray read rebuilds it through RebuildCache.
        /// </summary>
        public virtual void InvalidateCache()
		{
		    _safeCache = null;
		}

        private void RebuildSafeCacheIfNeeded()
        {
            if (_safeCache == null)
            {
                Log.DebugWriteLine(this, "REBUILD SAFE CACHE REQUEST");
                _safeCache = RebuildCache();
            }
        }

        protected abstract T[] RebuildCache();

        public abstract string RecordName { get; }
        public abstract string SiteName { get; }

        public abstract QuantityInfo QuantityInfo { get; }
        public abstract UnitInfo UnitInfo { get; }
        public abstract IntervalType IntervalType { get; }
        public bool MatchesCriteria(IntervalType intervalTypeFilter)
        {
            // An Undefined interval type matches any filter. Otherwise the two flag values must
            // share at least one set bit.
            return IntervalType == IntervalType.Undefined || (IntervalType & intervalTypeFilter) > 0;
        }
		public abstract T Min { get; }
		public abstract T Max { get; }

		public abstract int NumberOfSamples { get; }
	}
}
