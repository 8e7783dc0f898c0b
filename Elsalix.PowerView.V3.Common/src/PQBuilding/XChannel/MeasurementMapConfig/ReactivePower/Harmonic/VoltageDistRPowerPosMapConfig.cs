/*
 * Maps the positive voltage distortion reactive power element to channels under a channel's
 * HARMONIC node, in a child named by the DisplayName. Init requests the min, max, avg and avgA
 * interval types from a PQConcreteMeasurementsBuilder that uses the stored navigator.
 */
using System.Collections.Generic;
using System.Xml.XPath;
using Elsalix.PowerView.PQ;
using Elsalix.PowerView.V3.Common.Enumeration;

namespace Elsalix.PowerView.V3.Common.PQBuilding.XChannel.MeasurementMapConfig.ReactivePower.Harmonic
{
    public class VoltageDistRPowerPosMapConfig : BaseMapConfigs
    {
        private readonly XPathNavigator _navigator;
        public VoltageDistRPowerPosMapConfig(XPathNavigator navigator)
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
            // Example: a channel path /D/C1 and a display name N give /D/C1/HARMONIC/N/. Changing
            // GetElementType changes both the quantity type and this segment.
            var measXpath = channelXpath + "/HARMONIC/" + GetElementType().DisplayName + "/";

            var intervalTypes = new Dictionary<IntervalType, string>
            {
                {IntervalType.RmsMin, "min"}, {IntervalType.RmsMax, "max"},
                {IntervalType.RmsAvg, "avg"}, {IntervalType.RmsAvgAgg, "avgA"}
            };

            var builder = new PQConcreteMeasurementsBuilder(_navigator, intervalTypes, measXpath, quantityType);
            // Assigning List replaces any channel list the base class held.
            List = builder.BuildChannels();
        }
    }
}
