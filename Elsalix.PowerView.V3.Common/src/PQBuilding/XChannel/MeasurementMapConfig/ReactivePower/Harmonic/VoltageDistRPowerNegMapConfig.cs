/*
 * Maps the negative voltage distortion reactive power element to channels under a channel's
 * HARMONIC node, in a child named by the element type's DisplayName. Init requests four interval
 * types and passes them with the stored navigator to a PQConcreteMeasurementsBuilder.
 */
using System.Collections.Generic;
using System.Xml.XPath;
using Elsalix.PowerView.PQ;
using Elsalix.PowerView.V3.Common.Enumeration;

namespace Elsalix.PowerView.V3.Common.PQBuilding.XChannel.MeasurementMapConfig.ReactivePower.Harmonic
{
    public class VoltageDistRPowerNegMapConfig : BaseMapConfigs
    {
        private readonly XPathNavigator _navigator;
        public VoltageDistRPowerNegMapConfig(XPathNavigator navigator)
        {
            _navigator = navigator;
        }

        protected override GeneralRecordXmlElementType GetElementType()
        {
            return GeneralRecordXmlElementType.VoltageDistortionReactivePowerNegative;
        }

        protected override void Init(string channelXpath)
        {
            var quantityType = GetElementType().GetQuantityType();
            // Example: a channel path /D/C1 and a display name N give /D/C1/HARMONIC/N/.
            // GetElementType supplies both this name and the quantity type.
            var measXpath = channelXpath + "/HARMONIC/" + GetElementType().DisplayName + "/";

            // Each interval type is paired with the label string that the builder receives with
            // the base path.
            var intervalTypes = new Dictionary<IntervalType, string>
            {
                {IntervalType.RmsMin, "min"}, {IntervalType.RmsMax, "max"},
                {IntervalType.RmsAvg, "avg"}, {IntervalType.RmsAvgAgg, "avgA"}
            };

            var builder = new PQConcreteMeasurementsBuilder(_navigator, intervalTypes, measXpath, quantityType);
            List = builder.BuildChannels();
        }
    }
}
