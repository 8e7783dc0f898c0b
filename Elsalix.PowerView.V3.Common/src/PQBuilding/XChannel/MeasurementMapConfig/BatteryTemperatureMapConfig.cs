/*
 * Builds the measurement map entries for battery temperature. Init appends /tempBattery/ to the
 * channel XPath and maps the minimum, maximum and average intervals to the min, max and avg child
 * names. It passes these, with the quantity type derived from the element type, to
 * PQConcreteMeasurementsBuilder, and the channels that builder produces become List. The builder
 * reads through the navigator given at construction.
 */
using System.Collections.Generic;
using System.Xml.XPath;
using Elsalix.PowerView.PQ;
using Elsalix.PowerView.V3.Common.Enumeration;
using Elsalix.PowerView.V3.Common.Extensions;

namespace Elsalix.PowerView.V3.Common.PQBuilding.XChannel.MeasurementMapConfig
{
    public class BatteryTemperatureMapConfig : BaseMapConfigs
    {
        private readonly XPathNavigator _navigator;

        public BatteryTemperatureMapConfig(XPathNavigator navigator) : base()
        {
            _navigator = navigator;
        }

        protected override GeneralRecordXmlElementType GetElementType()
        {
            return GeneralRecordXmlElementType.BatteryTemperature;
        }

        protected override void Init(string channelXpath)
        {
            var quantityType = GetElementType().GetQuantityType();
            var inverterXpath = channelXpath + "/tempBattery/";
            // Only three intervals are mapped here, with no aggregated average, unlike the
            // ripple-factor config.
            var intervalTypes = new Dictionary<IntervalType, string>
                                    {
                                        { IntervalType.RmsMin, "min" },
                                        { IntervalType.RmsMax, "max" },
                                        { IntervalType.RmsAvg, "avg" },
                                    };
            var builder = new PQConcreteMeasurementsBuilder(_navigator, intervalTypes, inverterXpath, quantityType);
            List = builder.BuildChannels();
        }
    }
}
