/*
 * Describes RMS current measurements for a channel. It gives PQConcreteMeasurementsBuilder the
 * navigator, a table from interval to element name and a fixed prefix, then keeps what
 * BuildChannels returns.
 */
using System.Collections.Generic;
using System.Xml.XPath;
using Elsalix.PowerView.PQ;
using Elsalix.PowerView.V3.Common.Enumeration;

namespace Elsalix.PowerView.V3.Common.PQBuilding.XChannel.MeasurementMapConfig
{
    public class CurrentMapConfigs: BaseMapConfigs
    {
        private readonly XPathNavigator _navigator;

        public CurrentMapConfigs(XPathNavigator navigator)
        {
            _navigator = navigator;
        }

        protected override GeneralRecordXmlElementType GetElementType()
        {
            return GeneralRecordXmlElementType.Current;
        }

        protected override void Init(string channelXpath)
        {
            var quantityType = GetElementType().GetQuantityType();
            // Here the prefix uses the fixed segment rms instead of the element type's DisplayName
            // that the crest-factor and signalling maps use, so /C becomes /C/rms/.
            var concretePathPart = channelXpath + "/rms/";

            // Within the rms element, rms backs RmsAvg and rmsA backs RmsAvgAgg.
            var dictionary = new Dictionary<IntervalType, string>()
            {
                {IntervalType.RmsMin, "min"},
                {IntervalType.RmsMax, "max"},
                {IntervalType.RmsAvg, "rms"},
                {IntervalType.RmsAvgAgg, "rmsA"}
            };

            // The quantity type handed to the builder comes from GetElementType, here Current.
            var builder = new PQConcreteMeasurementsBuilder(_navigator, dictionary, concretePathPart,
                quantityType);

            List = builder.BuildChannels();
        }
    }
}
