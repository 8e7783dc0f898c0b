/*
 * Builds the channels for the negative capacitive fundamental tangent. Init joins the channel
 * path, a FUNDAMENTAL step and the element's display name. It gives that path, four interval names
 * and the stored navigator to the concrete builder, and stores the result in List.
 */
using System.Collections.Generic;
using System.Xml.XPath;
using Elsalix.PowerView.PQ;
using Elsalix.PowerView.V3.Common.Extensions;
using Elsalix.PowerView.V3.Common.Xml;
using Elsalix.PowerView.V3.Common.Enumeration;

namespace Elsalix.PowerView.V3.Common.PQBuilding.XChannel.MeasurementMapConfig
{
    class FundTangentCapNegMapConfig : BaseMapConfigs
    {
        private readonly XPathNavigator _navigator;

        public FundTangentCapNegMapConfig(XPathNavigator navigator)
        {
            _navigator = navigator;
        }

        /// <summary>
        /// The quantity type and the path segment in Init both come from this return value.
        /// </summary>
        protected override GeneralRecordXmlElementType GetElementType()
        {
            return GeneralRecordXmlElementType.FundamentalTangentCapacitiveNegative;
        }

        protected override void Init(string channelXpath)
        {
            QuantityType qType = GetElementType().GetQuantityType();

            // Example: channelXpath "/a" and display name "D" give "/a/FUNDAMENTAL/D/", keeping
            // the trailing slash.
            string xpath = channelXpath + "/FUNDAMENTAL/" + GetElementType().DisplayName + "/";

            // RmsAvgAgg is read from the "avgA" child. Each entry becomes one channel.
            Dictionary<IntervalType, string> intervals = new Dictionary<IntervalType, string>
            {
                { IntervalType.RmsMin , "min" },
                { IntervalType.RmsMax , "max" },
                { IntervalType.RmsAvg , "avg" },
                { IntervalType.RmsAvgAgg, "avgA" }
            };

            IBuildMeasurements measBuilder = new PQConcreteMeasurementsBuilder(_navigator, intervals, xpath, qType);

            // List is replaced, not appended to, on each call.
            List = measBuilder.BuildChannels();
        }
    }
}
