/*
 * Maps the positive voltage distortion reactive power element to channels under a channel's
 * pt/HARMONIC/DeV node. Init requests the min, max, avg and avgA interval types from a
 * PQConcreteMeasurementsBuilder that uses the stored navigator.
 */
using System.Collections.Generic;
using System.Xml.XPath;
using Elsalix.PowerView.PQ;
using Elsalix.PowerView.V3.Common.Enumeration;

namespace Elsalix.PowerView.V3.Common.PQBuilding.XChannel.MeasurementMapConfig.ReactivePower.Harmonic
{
    public class VoltageDistRPowerTotPosMapConfig : BaseMapConfigs
    {
        private readonly XPathNavigator _navigator;
        public VoltageDistRPowerTotPosMapConfig(XPathNavigator navigator)
        {
            _navigator = navigator;
        }

        protected override GeneralRecordXmlElementType GetElementType()
        {
            return GeneralRecordXmlElementType.VoltageDistortionReactivePowerPositive;
        }

        protected override void Init(string channelXpath)
        {
            var quantityType = GetElementType().GetQuantityType();
            // Example: a channel path /D/C1 gives /D/C1/pt/HARMONIC/DeV/. The path does not use
            // DisplayName, so only the quantity type depends on GetElementType.
            var measXpath = channelXpath + "/pt/HARMONIC/DeV/";

            var intervalTypes = new Dictionary<IntervalType, string>
            {
                {IntervalType.RmsMin, "min"}, {IntervalType.RmsMax, "max"},
                {IntervalType.RmsAvg, "avg"}, {IntervalType.RmsAvgAgg, "avgA"}
            };

            var builder = new PQConcreteMeasurementsBuilder(_navigator, intervalTypes, measXpath, quantityType);
            // Assigning List replaces any channel list the base class held before.
            List = builder.BuildChannels();
        }
    }
}
