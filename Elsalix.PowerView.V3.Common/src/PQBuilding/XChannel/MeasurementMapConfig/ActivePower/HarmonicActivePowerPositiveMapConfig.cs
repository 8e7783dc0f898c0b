/*
 * Maps positive harmonic active power. It has the same path layout and interval set as the
 * negative map: the channel path, "/HARMONIC/", the element display name and a trailing slash. The
 * intervals are min, max, avg and avgA.
 */
using System.Collections.Generic;
using System.Xml.XPath;
using Elsalix.PowerView.PQ;
using Elsalix.PowerView.V3.Common.Enumeration;

namespace Elsalix.PowerView.V3.Common.PQBuilding.XChannel.MeasurementMapConfig.ActivePower
{
    public class HarmonicActivePowerPositiveMapConfig : BaseMapConfigs
    {
        private readonly XPathNavigator _navigator;

        public HarmonicActivePowerPositiveMapConfig(XPathNavigator navigator)
        {
            _navigator = navigator;
        }

        protected override GeneralRecordXmlElementType GetElementType()
        {
            return GeneralRecordXmlElementType.HarmonicActivePowerPositive;
        }

        protected override void Init(string channelXpath)
        {
            var qType = GetElementType().GetQuantityType();
            var measurementsXpath = channelXpath + "/HARMONIC/" + GetElementType().DisplayName + "/";
            // The four interval suffixes match the negative map, so the two maps differ only in
            // element type.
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
