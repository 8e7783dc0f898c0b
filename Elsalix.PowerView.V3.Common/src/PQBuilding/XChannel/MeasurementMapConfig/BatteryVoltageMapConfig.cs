/*
 * Builds the measurement map entries for battery voltage. Init appends /voltBattery/ to the
 * channel XPath and maps three intervals to child names. It passes these, with the quantity type
 * derived from the element type, to PQConcreteMeasurementsBuilder, and the channels that builder
 * produces become List. The builder reads through the navigator given at construction.
 */
using System.Collections.Generic;
using System.Xml.XPath;
using Elsalix.PowerView.PQ;
using Elsalix.PowerView.V3.Common.Enumeration;
using Elsalix.PowerView.V3.Common.Extensions;

namespace Elsalix.PowerView.V3.Common.PQBuilding.XChannel.MeasurementMapConfig
{
    public class BatteryVoltageMapConfig : BaseMapConfigs
    {
        private readonly XPathNavigator _navigator;

        public BatteryVoltageMapConfig(XPathNavigator navigator) : base()
        {
            _navigator = navigator;
        }

        protected override GeneralRecordXmlElementType GetElementType()
        {
            return GeneralRecordXmlElementType.BatteryVoltage;
        }

        protected override void Init(string channelXpath)
        {
            var quantityType = GetElementType().GetQuantityType();
            var inverterXpath = channelXpath + "/voltBattery/";
            // The average interval reads the rms child name, not avg as the battery temperature
            // config does.
            var intervalTypes = new Dictionary<IntervalType, string>
                                    {
                                        { IntervalType.RmsMin, "min" },
                                        { IntervalType.RmsMax, "max" },
                                        { IntervalType.RmsAvg, "rms" },
                                    };
            var builder = new PQConcreteMeasurementsBuilder(_navigator, intervalTypes, inverterXpath, quantityType);
            List = builder.BuildChannels();
        }
    }
}
