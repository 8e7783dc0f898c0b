/*
 * Builds empty measurement templates for one quantity type, one for each interval type whose XML
 * node exists under a common parent. Each node map entry gives an interval type and a path suffix.
 * The suffix is appended to the leaf parent path, compiled and probed on the navigator. Only
 * entries that match produce a container, which pairs the measurement with the compiled expression
 * so values can be read later.
 */
using System.Collections.Generic;
using System.Xml.XPath;
using Elsalix.PowerView.PQ;
using Elsalix.PowerView.V3.Common.PQBuilding.XChannel;
using Elsalix.PowerView.V3.Common.Xml;

namespace Elsalix.PowerView.V3.Common.PQBuilding
{
    internal class PQConcreteMeasurementsBuilder : IBuildMeasurements
    {
        private readonly string _leafParent;
        private readonly Dictionary<IntervalType, string> _nodeMap;
        private readonly XPathNavigator _navigator;
        private readonly QuantityType _quantityType;

        public PQConcreteMeasurementsBuilder(XPathNavigator navigator,
            Dictionary<IntervalType, string> nodeMap, string leafParent,
            QuantityType quantityType)
        {
            _navigator = navigator;
            _nodeMap = nodeMap;
            _leafParent = leafParent;
            _quantityType = quantityType;
        }

        public List<IMeasurementMapContainer> BuildChannels()
        {
            var ret = new List<IMeasurementMapContainer>();
            foreach (var pair in _nodeMap)
            {
                var expr = _navigator.Compile(_leafParent + pair.Value);
                // Entries whose node is absent are skipped, so the result can be empty, but it is
                // never null.
                if (_navigator.SelectSingleNode(expr) != null)
                {
                    var unit = GetUnit(pair.Key);
                    var measurement = PQMeasurementBuilder.StartBuilding()
                        .WithIntervalType(pair.Key)
                        .WithQuantityType(_quantityType)
                        .WithUnit(unit)
                        .Build();

                    ret.Add(new PQMeasurementMapContainer(measurement, expr));
                }
            }

            return ret;
        }

        private Unit GetUnit(IntervalType intervalType)
        {
            // Interval types in the harmonic-percent group use percent; all others use the
            // quantity type's default unit. The bitwise AND treats IntervalType as a flag set.
            return (intervalType & IntervalTypeFilters.HarmPercentIntervals) == 0
                ? PQConversion.GetDefaultUnit(_quantityType)
                : Unit.Percent;
        }
    }
}
