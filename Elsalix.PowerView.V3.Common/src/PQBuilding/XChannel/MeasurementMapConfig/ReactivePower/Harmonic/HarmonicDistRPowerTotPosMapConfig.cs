/*
 * Maps the positive harmonic distortion reactive power element to channels under a channel's
 * pt/HARMONIC/DeH node. Init requests the min, max, avg and avgA interval types from a
 * PQConcreteMeasurementsBuilder that uses the stored navigator, and the result becomes List.
 */
using System.Collections.Generic;
using System.Xml.XPath;
using Elsalix.PowerView.PQ;
using Elsalix.PowerView.V3.Common.Enumeration;

namespace Elsalix.PowerView.V3.Common.PQBuilding.XChannel.MeasurementMapConfig.ReactivePower.Harmonic
{
    public class HarmonicDistRPowerTotPosMapConfig : BaseMapConfigs
    {
        private readonly XPathNavigator _navigator;
        public HarmonicDistRPowerTotPosMapConfig(XPathNavigator navigator)
        {
            _navigator = navigator;
        }

        protected override GeneralRecordXmlElementType GetElementType()
        {
            return GeneralRecordXmlElementType.HarmonicDistortionReactivePowerPositive;
        }

        protected override void Init(string channelXpath)
        {
            var quantityType = GetElementType().GetQuantityType();
            // Example: a channel path /D/C1 gives /D/C1/pt/HARMONIC/DeH/. The child name is fixed
            // here instead of coming from DisplayName, so the element type only supplies the
            // quantity type.
            var measXpath = channelXpath + "/pt/HARMONIC/DeH/";

            var intervalTypes = new Dictionary<IntervalType, string>
            {
                {IntervalType.RmsMin, "min"}, {IntervalType.RmsMax, "max"},
                {IntervalType.RmsAvg, "avg"}, {IntervalType.RmsAvgAgg, "avgA"}
            };

            var builder = new PQConcreteMeasurementsBuilder(_navigator, intervalTypes, measXpath, quantityType);
            // This assignment replaces any list the base class held.
            List = builder.BuildChannels();
        }
    }
}
