/*
 * Builds the displacement power factor channels for one channel by joining a fundamental-section
 * XPath prefix with four interval suffixes. It hands both to a measurements builder and stores the
 * result in the inherited List. The navigator given to the constructor is the document the builder
 * reads.
 */
using System.Collections.Generic;
using System.Xml.XPath;
using Elsalix.PowerView.PQ;
using Elsalix.PowerView.V3.Common.Enumeration;

namespace Elsalix.PowerView.V3.Common.PQBuilding.XChannel.MeasurementMapConfig.PowerFactor.Fundamental
{
    /// <summary>
    /// Maps the totals inductive displacement power factor, positive direction: min, max, average and aggregated average.
    /// </summary>
    public class DispFacIndTotPosMapConfig : BaseMapConfigs
    {
        /// <summary>
        /// Set once by the constructor and passed on unchanged to the builder; it is not checked
        /// for null here.
        /// </summary>
        private readonly XPathNavigator _navigator;

        public DispFacIndTotPosMapConfig(XPathNavigator navigator)
        {
            _navigator = navigator;
        }

        protected override GeneralRecordXmlElementType GetElementType() => GeneralRecordXmlElementType.DisplacementFactorInductivePositive;

        protected override void Init(string channelXpath)
        {
            // For a channel path "ch1" this yields "ch1/pt/FUNDAMENTAL/", then the element's
            // DisplayName, then a closing slash, so the result is a prefix rather than a complete
            // XPath.
            var measXpath = channelXpath + "/pt/FUNDAMENTAL/" + GetElementType().DisplayName + "/";
            var intervalTypes = new Dictionary<IntervalType, string>
            {
                {IntervalType.RmsMin, "min"}, {IntervalType.RmsMax, "max"},
                {IntervalType.RmsAvg, "avg"}, {IntervalType.RmsAvgAgg, "avgA"}
            };

            var builder = new PQConcreteMeasurementsBuilder(_navigator, intervalTypes, measXpath, GetElementType().GetQuantityType());
            // Assignment replaces any earlier List, so running Init again rebuilds the channels
            // rather than adding to them.
            List = builder.BuildChannels();
        }
    }
}
