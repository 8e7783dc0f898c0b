/*
 * Wraps another time-axis builder and memoizes its result. The first Create call builds the axis
 * through the wrapped builder, and later calls return that same instance. If the wrapped builder
 * returns null, it is called again on the next Create.
 */
using Elsalix.PowerView.PQ;

namespace Elsalix.PowerView.V3.Common.PQBuilding
{
    public class CachedPQTimeAxisBuilder : IPQTimeAxisBuilder
    {
        private readonly IPQTimeAxisBuilder _builder;
        private PQTimeAxis _axisToCache;

        public CachedPQTimeAxisBuilder(IPQTimeAxisBuilder builder)
        {
            _builder = builder;
        }

        public PQTimeAxis Create()
        {
            if (_axisToCache != null) return _axisToCache;

            _axisToCache = _builder.Create();
            return _axisToCache;
        }
    }
}
