/*
 * Builds the measurement map entries for the inverter ripple factor. The base path is the channel
 * XPath followed by /inverter/, the element type's display name and a trailing slash. Four
 * intervals, including the aggregated average, are passed with the derived quantity type to
 * PQConcreteMeasurementsBuilder, and the channels it produces become List.
 */
using System.Collections.Generic;
using System.Xml.XPath;
using Elsalix.PowerView.PQ;
using Elsalix.PowerView.V3.Common.Enumeration;
using Elsalix.PowerView.V3.Common.Extensions;

namespace Elsalix.PowerView.V3.Common.PQBuilding.XChannel.MeasurementMapConfig
{
    public class InverterRippleFactorMapConfig : BaseMapConfigs
    {
        private readonly XPathNavigator _navigator;

        public InverterRippleFactorMapConfig(XPathNavigator navigator) : base()
        {
            _navigator = navigator;
        }

        protected override GeneralRecordXmlElementType GetElementType()
        {
            return GeneralRecordXmlElementType.InverterRippleFactor;
        }

        protected override void Init(string channelXpath)
        {
            var quantityType = GetElementType().GetQuantityType();
            // Unlike the DC energy configs, this path ends in a slash and every interval supplies
            // a non-empty child name.
            var inverterXpath = channelXpath + string.Format("/inverter/{0}/", GetElementType().DisplayName);
            // Pairs each interval with a child node: minimum with min, maximum with max, average
            // with avg and aggregated average with avgA.
            var intervalTypes = new Dictionary<IntervalType, string>
                                    {
                                        { IntervalType.RmsMin, "min" },
                                        { IntervalType.RmsMax, "max" },
                                        { IntervalType.RmsAvg, "avg" },
                                        { IntervalType.RmsAvgAgg, "avgA" }
                                    };
            var builder = new PQConcreteMeasurementsBuilder(_navigator, intervalTypes, inverterXpath, quantityType);
            List = builder.BuildChannels();
        }
    }
}
