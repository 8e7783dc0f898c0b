/*
 * Maps harmonic active power totals. It reports the same element type as the positive harmonic map
 * but reads one level deeper, under a "/pt" segment. It uses the min, max, avg and avgA interval
 * suffixes.
 */
using System.Collections.Generic;
using System.Xml.XPath;
using Elsalix.PowerView.PQ;
using Elsalix.PowerView.V3.Common.Enumeration;

namespace Elsalix.PowerView.V3.Common.PQBuilding.XChannel.MeasurementMapConfig.ActivePower
{
    public class HarmonicActivePowerTotalsPositiveMapConfig : BaseMapConfigs
    {
        private readonly XPathNavigator _navigator;

        public HarmonicActivePowerTotalsPositiveMapConfig(XPathNavigator navigator)
        {
            _navigator = navigator;
        }

        protected override GeneralRecordXmlElementType GetElementType()
        {
            // The element type matches HarmonicActivePowerPositiveMapConfig, so both maps report
            // the same quantity type and display name.
            return GeneralRecordXmlElementType.HarmonicActivePowerPositive;
        }

        protected override void Init(string channelXpath)
        {
            var qType = GetElementType().GetQuantityType();
            var measurementsXpath = channelXpath + "/pt/HARMONIC/" + GetElementType().DisplayName + "/";
            var daIntervalMap = new Dictionary<IntervalType, string>
            {
                {IntervalType.RmsMin, @"min"},
                {IntervalType.RmsMax, @"max"},
                {IntervalType.RmsAvg, @"avg"},
                {IntervalType.RmsAvgAgg, @"avgA"},
            };

            var measurements = new PQConcreteMeasurementsBuilder(_navigator, daIntervalMap, measurementsXpath, qType);

            List = measurements.BuildChannels();
        }
    }
}
