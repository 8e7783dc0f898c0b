/*
 * Builds the channels for the positive inductive fundamental tangent from the channel's pt branch.
 * The path takes a "/pt/FUNDAMENTAL/" step plus the display name, and the concrete builder turns
 * it, the stored navigator and four interval names into List.
 */
using System.Collections.Generic;
using System.Xml.XPath;
using Elsalix.PowerView.PQ;
using Elsalix.PowerView.V3.Common.Extensions;
using Elsalix.PowerView.V3.Common.Xml;
using Elsalix.PowerView.V3.Common.Enumeration;

namespace Elsalix.PowerView.V3.Common.PQBuilding.XChannel.MeasurementMapConfig
{
    class FundTangentIndTotPosMapConfig : BaseMapConfigs
    {
        private readonly XPathNavigator _navigator;

        public FundTangentIndTotPosMapConfig(XPathNavigator navigator)
        {
            _navigator = navigator;
        }

        /// <summary>
        /// The quantity type and the display name in the path both follow from this value.
        /// </summary>
        protected override GeneralRecordXmlElementType GetElementType()
        {
            return GeneralRecordXmlElementType.FundamentalTangentInductivePositive;
        }

        protected override void Init(string channelXpath)
        {
            QuantityType qType = GetElementType().GetQuantityType();

            // For channelXpath "/a" and display name "D" the path is "/a/pt/FUNDAMENTAL/D/".
            string xpath = channelXpath + "/pt/FUNDAMENTAL/" + GetElementType().DisplayName + "/";

            // RmsAvgAgg is read from "avgA". All four intervals are built.
            Dictionary<IntervalType, string> intervals = new Dictionary<IntervalType, string>
            {
                { IntervalType.RmsMin , "min" },
                { IntervalType.RmsMax , "max" },
                { IntervalType.RmsAvg , "avg" },
                { IntervalType.RmsAvgAgg, "avgA" }
            };

            IBuildMeasurements measBuilder = new PQConcreteMeasurementsBuilder(_navigator, intervals, xpath, qType);

            // Replaces List rather than adding to it.
            List = measBuilder.BuildChannels();
        }
    }
}
