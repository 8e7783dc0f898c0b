/*
 * Builds the channels for the negative inductive fundamental tangent under the channel's pt
 * branch. Init forms a "/pt/FUNDAMENTAL/<display name>/" path. It passes the path, the navigator
 * and four interval names to the concrete builder and keeps the returned channels in List.
 */
using System.Collections.Generic;
using System.Xml.XPath;
using Elsalix.PowerView.PQ;
using Elsalix.PowerView.V3.Common.Extensions;
using Elsalix.PowerView.V3.Common.Xml;
using Elsalix.PowerView.V3.Common.Enumeration;

namespace Elsalix.PowerView.V3.Common.PQBuilding.XChannel.MeasurementMapConfig
{
    class FundTangentIndTotNegMapConfig : BaseMapConfigs
    {
        private readonly XPathNavigator _navigator;

        public FundTangentIndTotNegMapConfig(XPathNavigator navigator)
        {
            _navigator = navigator;
        }

        /// <summary>
        /// Same element type as FundTangentIndNegMapConfig, so the "/pt" step in the path is the
        /// only difference in what Init builds.
        /// </summary>
        protected override GeneralRecordXmlElementType GetElementType()
        {
            return GeneralRecordXmlElementType.FundamentalTangentInductiveNegative;
        }

        protected override void Init(string channelXpath)
        {
            QuantityType qType = GetElementType().GetQuantityType();

            // Example: "/a" with display name "D" gives "/a/pt/FUNDAMENTAL/D/".
            string xpath = channelXpath + "/pt/FUNDAMENTAL/" + GetElementType().DisplayName + "/";

            // RmsAvgAgg is read from the "avgA" child, and the other intervals from their lower-case
            // names.
            Dictionary<IntervalType, string> intervals = new Dictionary<IntervalType, string>
            {
                { IntervalType.RmsMin , "min" },
                { IntervalType.RmsMax , "max" },
                { IntervalType.RmsAvg , "avg" },
                { IntervalType.RmsAvgAgg, "avgA" }
            };

            IBuildMeasurements measBuilder = new PQConcreteMeasurementsBuilder(_navigator, intervals, xpath, qType);

            // List is reassigned, so a second call discards the first result.
            List = measBuilder.BuildChannels();
        }
    }
}
