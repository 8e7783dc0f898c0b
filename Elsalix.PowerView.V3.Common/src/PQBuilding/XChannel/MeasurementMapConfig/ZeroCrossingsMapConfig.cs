/*
 * Maps a channel's zero-crossing count to one 3 s average measurement. The value is read through
 * an XPath expression compiled from the injected navigator.
 */
using System.Collections.Generic;
using System.Xml.XPath;
using Elsalix.PowerView.PQ;
using Elsalix.PowerView.V3.Common.Enumeration;
using Elsalix.PowerView.V3.Common.Xml;

namespace Elsalix.PowerView.V3.Common.PQBuilding.XChannel.MeasurementMapConfig
{
    public class ZeroCrossingsMapConfig:BaseMapConfigs
    {
        private readonly XPathNavigator _navigator;

        public ZeroCrossingsMapConfig(XPathNavigator navigator)
        {
            _navigator = navigator;
        }
        protected override GeneralRecordXmlElementType GetElementType()
        {
            return GeneralRecordXmlElementType.ZeroCrossings;
        }

        protected override void Init(string channelXpath)
        {
            // The value sits at the fixed relative path zero_crossings/ZCnum under the channel.
            // Compile throws XPathException if the combined path is malformed.
            var xPathExpression = _navigator.Compile(channelXpath + "/zero_crossings/ZCnum");

            // The quantity type follows GetElementType, here ZeroCrossings, and the unit is the
            // builder's default.
            var pqMeasurement = PQMeasurementBuilder.StartBuilding()
                .WithIntervalType(IntervalType.Avg3s)
                .WithQuantityType(GetElementType().GetQuantityType())
                .WithDefaultUnit()
                .Build();

            List = new List<IMeasurementMapContainer>
            {
                new PQMeasurementMapContainer(pqMeasurement, xPathExpression)
            };
        }
    }
}
