/*
 * Builds the negative voltage asymmetry measurements directly, without
 * PQConcreteMeasurementsBuilder. Init compiles three XPath expressions under sym/um, builds four
 * measurements that share the element type's quantity type and default unit, and pairs each
 * measurement with an expression in a PQMeasurementMapContainer. The resulting list of four
 * containers replaces List.
 */
using System.Collections.Generic;
using System.Xml.XPath;
using Elsalix.PowerView.PQ;
using Elsalix.PowerView.V3.Common.Enumeration;
using Elsalix.PowerView.V3.Common.Xml;

namespace Elsalix.PowerView.V3.Common.PQBuilding.XChannel.MeasurementMapConfig
{
    public class VoltageAsymmetryNegativeMapConfig : BaseMapConfigs
    {
        private readonly XPathNavigator _navigator;

        public VoltageAsymmetryNegativeMapConfig(XPathNavigator navigator)
        {
            _navigator = navigator;
        }

        protected override GeneralRecordXmlElementType GetElementType() => GeneralRecordXmlElementType.VoltageAsymmetryNegative;

        protected override void Init(string channelXpath)
        {
            // Each expression is compiled once and can be reused, which lets two containers below
            // share the rms expression.
            var selectMinExpr =
                _navigator.Compile(channelXpath + "/sym/um/min");

            var selectMaxExpr =
                _navigator.Compile(channelXpath + "/sym/um/max");

            var selectRmsExpr =
                _navigator.Compile(channelXpath + "/sym/um/rms");

            // The four measurements differ only in interval type; quantity type and default unit
            // come from the same element type each time.
            var minMeasurement = PQMeasurementBuilder.StartBuilding()
                .WithIntervalType(IntervalType.RmsMin)
                .WithQuantityType(GetElementType().GetQuantityType())
                .WithDefaultUnit()
                .Build();

            var maxMeasurement = PQMeasurementBuilder.StartBuilding()
                .WithIntervalType(IntervalType.RmsMax)
                .WithQuantityType(GetElementType().GetQuantityType())
                .WithDefaultUnit()
                .Build();

            var standardMeasurement = PQMeasurementBuilder.StartBuilding()
                .WithIntervalType(IntervalType.RmsAvg)
                .WithQuantityType(GetElementType().GetQuantityType())
                .WithDefaultUnit()
                .Build();

            // There is no separate aggregated node here, so this measurement is paired with the
            // rms expression below.
            var alternativeMeasurement = PQMeasurementBuilder.StartBuilding()
                .WithIntervalType(IntervalType.RmsAvgAgg)
                .WithQuantityType(GetElementType().GetQuantityType())
                .WithDefaultUnit()
                .Build();

            // RmsAvg and RmsAvgAgg both point at selectRmsExpr, so they read the same sym/um/rms
            // node and hold the same value.
            List = new List<IMeasurementMapContainer>
            {
                new PQMeasurementMapContainer(minMeasurement, selectMinExpr),
                new PQMeasurementMapContainer(maxMeasurement, selectMaxExpr),
                new PQMeasurementMapContainer(standardMeasurement, selectRmsExpr),
                new PQMeasurementMapContainer(alternativeMeasurement, selectRmsExpr),
            };
        }
    }
}
