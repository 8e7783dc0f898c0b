/*
 * Builds the totals channels for negative harmonic active power. Init derives the quantity type
 * and node name from one element type, then passes the path and four interval names to a
 * PQConcreteMeasurementsBuilder that reads through the stored navigator and fills List.
 */
using System.Collections.Generic;
using System.Xml.XPath;
using Elsalix.PowerView.PQ;
using Elsalix.PowerView.V3.Common.Enumeration;

namespace Elsalix.PowerView.V3.Common.PQBuilding.XChannel.MeasurementMapConfig.ActivePower
{
    /// <summary>
    /// Totals mapping for negative harmonic active power, read from the "pt" HARMONIC branch under
    /// the element type's DisplayName.
    /// </summary>
    public class HarmonicActivePowerTotalsNegativeMapConfig : BaseMapConfigs
    {
        private readonly XPathNavigator _navigator;
        public HarmonicActivePowerTotalsNegativeMapConfig(XPathNavigator navigator)
        {
            _navigator = navigator;
        }

        /// <summary>
        /// Init reads this value twice, for the quantity type and for the DisplayName in the path,
        /// so changing it moves both.
        /// </summary>
        protected override GeneralRecordXmlElementType GetElementType()
        {
            return GeneralRecordXmlElementType.HarmonicActivePowerNegative;
        }

        protected override void Init(string channelXpath)
        {
            var quantityType = GetElementType().GetQuantityType();
            // For channel path C this gives C/pt/HARMONIC/<DisplayName>/, ending in a slash
            // because the interval names here are not empty.
            var measXpath = channelXpath + "/pt/HARMONIC/" + GetElementType().DisplayName + "/";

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
