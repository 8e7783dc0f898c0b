/*
 * Maps one channel's undervoltage value onto a single RmsAvg measurement scaled by 100. The value
 * is read from the element under UNDER_OVER_VOLTAGE named by the element type's DisplayName.
 */
using System.Collections.Generic;
using System.Xml.XPath;
using Elsalix.PowerView.PQ;
using Elsalix.PowerView.V3.Common.Enumeration;
using Elsalix.PowerView.V3.Common.Xml;

namespace Elsalix.PowerView.V3.Common.PQBuilding.XChannel.MeasurementMapConfig
{
    public class UnderVoltageConfigs : BaseMapConfigs
    {
        private readonly XPathNavigator _navigator;

        public UnderVoltageConfigs(XPathNavigator navigator)
        {
            _navigator = navigator;
        }

        protected override GeneralRecordXmlElementType GetElementType()
        {
            return GeneralRecordXmlElementType.UnderVoltage;
        }

        protected override void Init(string channelXpath)
        {
            var aggregatedXpathQuery = _navigator.Compile(channelXpath
                                                          + "/UNDER_OVER_VOLTAGE/"
                                                          + GetElementType().DisplayName);
            // SelectSingleNode returns null when nothing matches; Init then leaves List unassigned
            // and builds no measurement.
            if(_navigator.SelectSingleNode(aggregatedXpathQuery)==null)
                return;

            var aggregated = PQMeasurementBuilder.StartBuilding()
                .WithIntervalType(IntervalType.RmsAvg)
                .WithQuantityType(GetElementType().GetQuantityType())
                .WithDefaultUnit()
                .Build();

            // The lambda maps each value x to x * 100, for example 0.2 to 20.
            List = new List<IMeasurementMapContainer>
                   {
                       new PQMeasurementMapContainer(aggregated, aggregatedXpathQuery, (x) => x*100)
                   };
        }
    }
}
