/*
 * Builds the zero voltage asymmetry measurements directly, in the same way as the negative
 * asymmetry config but under sym/u0. Init compiles min, max and rms expressions, builds four
 * measurements that differ only in interval type, and pairs each with an expression. The four
 * containers replace List.
 */
using System.Collections.Generic;
using System.Xml.XPath;
using Elsalix.PowerView.PQ;
using Elsalix.PowerView.V3.Common.Enumeration;
using Elsalix.PowerView.V3.Common.Xml;

namespace Elsalix.PowerView.V3.Common.PQBuilding.XChannel.MeasurementMapConfig
{
    public class VoltageAsymmetryZeroMapConfig : BaseMapConfigs
    {
        private readonly XPathNavigator _navigator;

        public VoltageAsymmetryZeroMapConfig(XPathNavigator navigator)
        {
            _navigator = navigator;
        }

        protected override GeneralRecordXmlElementType GetElementType() => GeneralRecordXmlElementType.VoltageAsymmetryZero;

        protected override void Init(string channelXpath)
        {
            // The expressions are compiled once, so two containers can share the rms expression.
            var selectMinExpr =
                _navigator.Compile(channelXpath + "/sym/u0/min");

            var selectMaxExpr =
                _navigator.Compile(channelXpath + "/sym/u0/max");

            var selectRmsExpr =
                _navigator.Compile(channelXpath + "/sym/u0/rms");

            // All four builders use the element type's quantity type and default unit; only the
            // interval type changes.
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

            // No dedicated aggregated node exists under sym/u0, so this measurement is later
            // paired with the rms expression.
            var alternativeMeasurement = PQMeasurementBuilder.StartBuilding()
                .WithIntervalType(IntervalType.RmsAvgAgg)
                .WithQuantityType(GetElementType().GetQuantityType())
                .WithDefaultUnit()
                .Build();

            // The average and aggregated average share selectRmsExpr, so both read sym/u0/rms.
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
