/*
 * Builds the channels for the negative capacitive fundamental tangent under the channel's pt
 * branch. The path gains a "/pt" step before FUNDAMENTAL. The concrete builder turns that path,
 * the navigator and four interval names into List.
 */
using System.Collections.Generic;
using System.Xml.XPath;
using Elsalix.PowerView.PQ;
using Elsalix.PowerView.V3.Common.Extensions;
using Elsalix.PowerView.V3.Common.Xml;
using Elsalix.PowerView.V3.Common.Enumeration;

namespace Elsalix.PowerView.V3.Common.PQBuilding.XChannel.MeasurementMapConfig
{
    class FundTangentCapTotNegMapConfig : BaseMapConfigs
    {
        private readonly XPathNavigator _navigator;

        public FundTangentCapTotNegMapConfig(XPathNavigator navigator)
        {
            _navigator = navigator;
        }

        /// <summary>
        /// Returns the same element type as FundTangentCapNegMapConfig, so both share a quantity
        /// type and display name. Only the "/pt" step in Init's path tells what they build apart.
        /// </summary>
        protected override GeneralRecordXmlElementType GetElementType()
        {
            return GeneralRecordXmlElementType.FundamentalTangentCapacitiveNegative;
        }

        protected override void Init(string channelXpath)
        {
            QuantityType qType = GetElementType().GetQuantityType();

            // Example: "/a" with display name "D" gives "/a/pt/FUNDAMENTAL/D/".
            string xpath = channelXpath + "/pt/FUNDAMENTAL/" + GetElementType().DisplayName + "/";

            // RmsAvgAgg is read from "avgA". All four intervals are requested.
            Dictionary<IntervalType, string> intervals = new Dictionary<IntervalType, string>
            {
                { IntervalType.RmsMin , "min" },
                { IntervalType.RmsMax , "max" },
                { IntervalType.RmsAvg , "avg" },
                { IntervalType.RmsAvgAgg, "avgA" }
            };

            IBuildMeasurements measBuilder = new PQConcreteMeasurementsBuilder(_navigator, intervals, xpath, qType);

            List = measBuilder.BuildChannels();
        }
    }
}
