/*
 * Maps generated reactive fundamental energy for a channel. Measurements are read under the
 * channel path plus "/ENERGY/EQm", with a single RmsAvg interval. The quantity type comes from the
 * element type.
 */
using System.Collections.Generic;
using System.Xml.XPath;
using Elsalix.PowerView.PQ;
using Elsalix.PowerView.V3.Common.Enumeration;

namespace Elsalix.PowerView.V3.Common.PQBuilding.XChannel.MeasurementMapConfig.ActivePower
{
    public class GenratedReactiveFundamentalEnergyMapConfig : BaseMapConfigs
    {
        private readonly XPathNavigator _navigator;

        public GenratedReactiveFundamentalEnergyMapConfig(XPathNavigator navigator)
        {
            _navigator = navigator;
        }

        protected override GeneralRecordXmlElementType GetElementType()
        {
            return GeneralRecordXmlElementType.GeneratedReactiveFundamentalEnergy;
        }

        protected override void Init(string channelXpath)
        {
            var qType = GetElementType().GetQuantityType();
            var measurementsXpath = channelXpath + "/ENERGY/EQm";
            // Only the RmsAvg interval is mapped, so no min, max or aggregated values are built.
            var daIntervalMap = new Dictionary<IntervalType, string>
            {
                {IntervalType.RmsAvg, string.Empty},
            };

            var measurements = new PQConcreteMeasurementsBuilder(_navigator, daIntervalMap, measurementsXpath, qType);

            // Init stores its result in List, replacing what was there.
            List = measurements.BuildChannels();
        }
    }
}
