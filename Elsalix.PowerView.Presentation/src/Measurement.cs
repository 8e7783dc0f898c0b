/*
 * Keeps a lazily built array of a measurement's values. AsSafeArray asks the subclass's
 * RebuildCache for the array on the first read and returns that same array on later reads.
 * InvalidateCache empties the field, so the next read builds the array again.
 */
using System;
using System.Collections;
using Elsalix.PowerView.Common;
using Elsalix.PowerView.PQ;

namespace Elsalix.PowerView.Presentation
{
    public partial class Measurement<T> : IMeasurement<T>, IPQMeasurementInfo
    {
        public abstract IList Data { get; }
        public abstract MeasurementIndexer<T, T> DefaultData { get; }

        protected abstract T[] RebuildCache();

        protected TypeCode DataType => (Type.GetTypeCode(typeof(T)));

        private T[] _safeCache;

        // Retrieve a copy of data.
        public virtual T[] AsSafeArray
        {
            get
            {
                RebuildSafeCacheIfNeeded();
                return _safeCache;
            }
        }

        // Releases the cached safe data
        public virtual void InvalidateCache()
        {
            _safeCache = null;
        }

        // Cache data as an array of safe data
        private void RebuildSafeCacheIfNeeded()
        {
            // A null field is the only trigger for a rebuild, so an array built once serves every
            // read until the cache is invalidated.
            if (_safeCache == null)
            {
                Log.DebugWriteLine(this, "REBUILD SAFE CACHE REQUEST");
                _safeCache = RebuildCache();
            }
        }
    }
}
