/*
 * Builds the channels for the positive capacitive fundamental tangent. The stored navigator, a
 * four-entry interval map and a path under the channel's FUNDAMENTAL node go to the concrete
 * measurements builder, and its result becomes List.
 */
using System.Collections.Generic;
using System.Xml.XPath;
using Elsalix.PowerView.PQ;
using Elsalix.PowerView.V3.Common.Extensions;
using Elsalix.PowerView.V3.Common.Xml;
using Elsalix.PowerView.V3.Common.Enumeration;

namespace Elsalix.PowerView.V3.Common.PQBuilding.XChannel.MeasurementMapConfig
{
    class FundTangentCapPosMapConfig : BaseMapConfigs
    {
        private readonly XPathNavigator _navigator;   

        public FundTangentCapPosMapConfig(XPathNavigator navigator)
        {
            _navigator = navigator;
        }

        /// <summary>
        /// Init reads both the quantity type and the display name in the path from this element
        /// type.
        /// </summary>
        protected override GeneralRecordXmlElementType GetElementType()
        {
            return GeneralRecordXmlElementType.FundamentalTangentCapacitivePositive;
        }

        protected override void Init(string channelXpath)
        {
            QuantityType qType = GetElementType().GetQuantityType();

            // For channelXpath "/a" and display name "D" the result is "/a/FUNDAMENTAL/D/".
            string xpath = channelXpath + "/FUNDAMENTAL/" + GetElementType().DisplayName + "/";

            // RmsAvgAgg maps to "avgA". Each key produces one channel.
            Dictionary<IntervalType, string> intervals = new Dictionary<IntervalType, string>
            {
                { IntervalType.RmsMin , "min" },
                { IntervalType.RmsMax , "max" },
                { IntervalType.RmsAvg , "avg" },
                { IntervalType.RmsAvgAgg, "avgA" }
            };

            IBuildMeasurements measBuilder = new PQConcreteMeasurementsBuilder(_navigator, intervals, xpath, qType);

            // Any earlier List is overwritten.
            List = measBuilder.BuildChannels();
        }
    }
}
