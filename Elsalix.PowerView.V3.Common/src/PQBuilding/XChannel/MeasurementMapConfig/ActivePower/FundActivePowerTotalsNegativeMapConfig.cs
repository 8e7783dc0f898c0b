/*
 * Maps the negative fundamental active power element to channels under a channel's pt/FUNDAMENTAL
 * node, in a child whose name is the DisplayName followed by _p. Init requests four interval types
 * from a PQConcreteMeasurementsBuilder that uses the stored navigator.
 */
using System.Collections.Generic;
using System.Xml.XPath;
using Elsalix.PowerView.PQ;
using Elsalix.PowerView.V3.Common.Enumeration;

namespace Elsalix.PowerView.V3.Common.PQBuilding.XChannel.MeasurementMapConfig.ActivePower
{
    public class FundActivePowerTotalsNegativeMapConfig : BaseMapConfigs
    {
        private readonly XPathNavigator _navigator;
        public FundActivePowerTotalsNegativeMapConfig(XPathNavigator navigator)
        {
            _navigator = navigator;
        }

        protected override GeneralRecordXmlElementType GetElementType()
        {
            return GeneralRecordXmlElementType.FundamentalActivePowerNegative;
        }

        protected override void Init(string channelXpath)
        {
            var quantityType = GetElementType().GetQuantityType();
            // Example: a channel path /D/C1 and a display name N give /D/C1/pt/FUNDAMENTAL/N_p/.
            // The _p suffix is what separates this path from the FundamentalTotal configs, which
            // use the bare display name.
            var measXpath = channelXpath + "/pt/FUNDAMENTAL/" + GetElementType().DisplayName + "_p/";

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
