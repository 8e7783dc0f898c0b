/*
 * Maps one channel's overvoltage value onto a single RmsAvg measurement whose values are scaled by
 * 100. The value is read from an element under UNDER_OVER_VOLTAGE named by the element type's
 * DisplayName.
 */
using System.Collections.Generic;
using System.Xml.XPath;
using Elsalix.PowerView.PQ;
using Elsalix.PowerView.V3.Common.Enumeration;
using Elsalix.PowerView.V3.Common.Xml;

namespace Elsalix.PowerView.V3.Common.PQBuilding.XChannel.MeasurementMapConfig
{
    public class OverVoltageConfigs : BaseMapConfigs
    {
        private readonly XPathNavigator _navigator;

        public OverVoltageConfigs(XPathNavigator navigator)
        {
            _navigator = navigator;
        }

        protected override GeneralRecordXmlElementType GetElementType()
        {
            return GeneralRecordXmlElementType.OverVoltage;
        }

        protected override void Init(string channelXpath)
        {
            var aggregatedXpathQuery = _navigator.Compile(channelXpath
                                                          + "/UNDER_OVER_VOLTAGE/"
                                                          + GetElementType().DisplayName);
            // The query is run once from the navigator's current position; if no node matches,
            // Init returns without assigning List, so this channel gets no container here.
            if(_navigator.SelectSingleNode(aggregatedXpathQuery)==null)
                return;

            var aggregated = PQMeasurementBuilder.StartBuilding()
                .WithIntervalType(IntervalType.RmsAvg)
                .WithQuantityType(GetElementType().GetQuantityType())
                .WithDefaultUnit()
                .Build();

            // The third argument maps each value x to x * 100, so 0.035 becomes 3.5.
            List = new List<IMeasurementMapContainer>
                   {
                       new PQMeasurementMapContainer(aggregated, aggregatedXpathQuery, (x) => x * 100)
                   };
        }
    }
}
