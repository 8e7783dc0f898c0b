/*
 * Builds the channels for the negative inductive fundamental tangent. The path runs straight from
 * the channel to FUNDAMENTAL and the display name, with no pt step. The concrete builder combines
 * that path, the stored navigator and four interval names into List.
 */
using System.Collections.Generic;
using System.Xml.XPath;
using Elsalix.PowerView.PQ;
using Elsalix.PowerView.V3.Common.Extensions;
using Elsalix.PowerView.V3.Common.Xml;
using Elsalix.PowerView.V3.Common.Enumeration;

namespace Elsalix.PowerView.V3.Common.PQBuilding.XChannel.MeasurementMapConfig
{
    class FundTangentIndNegMapConfig : BaseMapConfigs
    {
        private readonly XPathNavigator _navigator;

        public FundTangentIndNegMapConfig(XPathNavigator navigator)
        {
            _navigator = navigator;
        }

        /// <summary>
        /// Feeds both the quantity type and the display name used in the path below.
        /// </summary>
        protected override GeneralRecordXmlElementType GetElementType()
        {
            return GeneralRecordXmlElementType.FundamentalTangentInductiveNegative;
        }

        protected override void Init(string channelXpath)
        {
            QuantityType qType = GetElementType().GetQuantityType();

            string xpath = channelXpath + "/FUNDAMENTAL/" + GetElementType().DisplayName + "/";

            // RmsAvgAgg maps to "avgA". Each entry yields one channel.
            Dictionary<IntervalType, string> intervals = new Dictionary<IntervalType, string>
            {
                { IntervalType.RmsMin , "min" },
                { IntervalType.RmsMax , "max" },
                { IntervalType.RmsAvg , "avg" },
                { IntervalType.RmsAvgAgg, "avgA" }
            };

            // The builder gets the navigator exactly as the constructor stored it, with no null
            // check on this side.
            IBuildMeasurements measBuilder = new PQConcreteMeasurementsBuilder(_navigator, intervals, xpath, qType);

            List = measBuilder.BuildChannels();
        }
    }
}
