/*
 * Builds two voltage interharmonic measurements directly, without PQConcreteMeasurementsBuilder.
 * Init compiles expressions for the channel's max and rms children. It builds measurements whose
 * intervals come from an attribute on channelXpath and whose unit is chosen by
 * WithDefaultUnitOrPercent for the same path. Each measurement is paired with one expression, and
 * the two containers replace List.
 */
using System.Collections.Generic;
using System.Xml.XPath;
using Elsalix.PowerView.PQ;
using Elsalix.PowerView.V3.Common.Enumeration;
using Elsalix.PowerView.V3.Common.Xml;

namespace Elsalix.PowerView.V3.Common.PQBuilding.XChannel.MeasurementMapConfig
{
    public class VoltageInterHarmonicMapConfigs : BaseMapConfigs
    {
        private readonly XPathNavigator _navigator;

        public VoltageInterHarmonicMapConfigs(XPathNavigator navigator)
        {
            _navigator = navigator;
        }

        protected override GeneralRecordXmlElementType GetElementType() => GeneralRecordXmlElementType.VoltageInterHarmonic;

        protected override void Init(string channelXpath)
        {
            // Relative to channelXpath itself, not a subpath such as rms/ or sym/.
            var selectMaxExpr =
                _navigator.Compile(channelXpath + "/max");

            var selectAvgExpr =
                _navigator.Compile(channelXpath + "/rms");

            // Quantity type is set directly to VoltageInterHarmonic rather than taken from
            // GetElementType, unlike the other configs.
            var reportInterval = PQMeasurementBuilder.StartBuilding()
                .WithAttributeBasedInterval(IntervalType.HarmAvg, channelXpath)
                .WithQuantityType(QuantityType.VoltageInterHarmonic)
                .WithDefaultUnitOrPercent(channelXpath)
                .Build();

            // Same quantity and unit setup as reportInterval; only the interval type differs.
            var triggeredReportInterval = PQMeasurementBuilder.StartBuilding()
                .WithAttributeBasedInterval(IntervalType.HarmAvgOn, channelXpath)
                .WithQuantityType(QuantityType.VoltageInterHarmonic)
                .WithDefaultUnitOrPercent(channelXpath)
                .Build();


            // HarmAvg is paired with the max node and HarmAvgOn with the rms node.
            List = new List<IMeasurementMapContainer>
            {
                new PQMeasurementMapContainer(reportInterval, selectMaxExpr),
                new PQMeasurementMapContainer(triggeredReportInterval, selectAvgExpr),
            };
        }
    }
}
