/*
 * Builds the channels for the positive capacitive fundamental tangent from the channel's pt
 * branch. The path puts "/pt" ahead of FUNDAMENTAL and the display name, and the concrete builder
 * turns it, the navigator and four interval names into List.
 */
using System.Collections.Generic;
using System.Xml.XPath;
using Elsalix.PowerView.PQ;
using Elsalix.PowerView.V3.Common.Extensions;
using Elsalix.PowerView.V3.Common.Xml;
using Elsalix.PowerView.V3.Common.Enumeration;

namespace Elsalix.PowerView.V3.Common.PQBuilding.XChannel.MeasurementMapConfig
{
    class FundTangentCapTotPosMapConfig : BaseMapConfigs
    {
        private readonly XPathNavigator _navigator;

        public FundTangentCapTotPosMapConfig(XPathNavigator navigator)
        {
            _navigator = navigator;
        }

        /// <summary>
        /// Shares this element type with FundTangentCapPosMapConfig, so the two differ only by the
        /// "/pt" step in the path.
        /// </summary>
        protected override GeneralRecordXmlElementType GetElementType()
        {
            return GeneralRecordXmlElementType.FundamentalTangentCapacitivePositive;
        }

        protected override void Init(string channelXpath)
        {
            QuantityType qType = GetElementType().GetQuantityType();

            // For "/a" and display name "D" this yields "/a/pt/FUNDAMENTAL/D/".
            string xpath = channelXpath + "/pt/FUNDAMENTAL/" + GetElementType().DisplayName + "/";

            // RmsAvgAgg maps to "avgA". All four intervals are built when present.
            Dictionary<IntervalType, string> intervals = new Dictionary<IntervalType, string>
            {
                { IntervalType.RmsMin , "min" },
                { IntervalType.RmsMax , "max" },
                { IntervalType.RmsAvg , "avg" },
                { IntervalType.RmsAvgAgg, "avgA" }
            };

            IBuildMeasurements measBuilder = new PQConcreteMeasurementsBuilder(_navigator, intervals, xpath, qType);

            // Each call overwrites any earlier List.
            List = measBuilder.BuildChannels();
        }
    }
}
