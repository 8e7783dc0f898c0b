/*
 * Maps the negative voltage distortion reactive power element to channels under a channel's
 * pt/HARMONIC/DeV node. Init requests four interval types and hands them with the stored navigator
 * to a PQConcreteMeasurementsBuilder, whose result becomes List.
 */
using System.Collections.Generic;
using System.Xml.XPath;
using Elsalix.PowerView.PQ;
using Elsalix.PowerView.V3.Common.Enumeration;

namespace Elsalix.PowerView.V3.Common.PQBuilding.XChannel.MeasurementMapConfig.ReactivePower.Harmonic
{
    public class VoltageDistRPowerTotNegMapConfig : BaseMapConfigs
    {
        private readonly XPathNavigator _navigator;
        public VoltageDistRPowerTotNegMapConfig(XPathNavigator navigator)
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
            // Example: a channel path /D/C1 gives /D/C1/pt/HARMONIC/DeV/. The child name is fixed
            // here rather than taken from DisplayName, so the element type only sets the quantity
            // type.
            var measXpath = channelXpath + "/pt/HARMONIC/DeV/";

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
