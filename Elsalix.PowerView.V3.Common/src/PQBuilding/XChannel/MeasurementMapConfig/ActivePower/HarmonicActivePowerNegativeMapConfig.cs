/*
 * Maps negative harmonic active power for a channel. The measurement path is the channel path,
 * then "/HARMONIC/", then the element's display name, then a trailing slash. Four intervals map to
 * the suffixes min, max, avg and avgA, and each is built by PQConcreteMeasurementsBuilder.
 */
using System.Collections.Generic;
using System.Xml.XPath;
using Elsalix.PowerView.PQ;
using Elsalix.PowerView.V3.Common.Enumeration;

namespace Elsalix.PowerView.V3.Common.PQBuilding.XChannel.MeasurementMapConfig.ActivePower
{
    public class HarmonicActivePowerNegativeMapConfig : BaseMapConfigs
    {
        private readonly XPathNavigator _navigator;

        public HarmonicActivePowerNegativeMapConfig(XPathNavigator navigator)
        {
            _navigator = navigator;
        }

        protected override GeneralRecordXmlElementType GetElementType()
        {
            return GeneralRecordXmlElementType.HarmonicActivePowerNegative;
        }

        protected override void Init(string channelXpath)
        {
            var qType = GetElementType().GetQuantityType();
            var measurementsXpath = channelXpath + "/HARMONIC/" + GetElementType().DisplayName + "/";
            // Each interval type is paired with its suffix. Dropping an entry drops that
            // interval's measurements.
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
