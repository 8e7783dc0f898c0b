/*
 * Builds voltage THD channels in two groups. Init first builds absolute THD channels under the
 * element named by DisplayName, then percent THD channels under the element named by DisplayName
 * followed by Pr. Each group pairs its own THD interval types with the max, rms and rmsA tags and
 * goes through its own PQConcreteMeasurementsBuilder. List gets both groups in that order,
 * absolute before percent.
 */
using System.Collections.Generic;
using System.Xml.XPath;
using Elsalix.PowerView.PQ;
using Elsalix.PowerView.V3.Common.Enumeration;

namespace Elsalix.PowerView.V3.Common.PQBuilding.XChannel.MeasurementMapConfig
{
    public class VoltageThdConfigs : BaseMapConfigs
    {
        private readonly XPathNavigator _navigator;

        public VoltageThdConfigs(XPathNavigator navigator)
        {
            _navigator = navigator;
        }

        protected override GeneralRecordXmlElementType GetElementType() => GeneralRecordXmlElementType.VoltageThd;

        protected override void Init(string channelXpath)
        {
            // The same type and quantity type serve both groups; only the interval types and paths
            // separate them.
            GeneralRecordXmlElementType type = GetElementType();

            var quantityType = type.GetQuantityType();

            //Voltage THD
            var normalThdXmlPath = $"{channelXpath}/{type.DisplayName}/";

            // There is no min tag here, so each group yields three interval types.
            var thdSubintervals = new Dictionary<IntervalType, string>
            {
                {IntervalType.THDabsMax, "max" },
                {IntervalType.THDabsAvg, "rms" },
                {IntervalType.THDabsV3Avg, "rmsA" },
            };

            var pqConcreteMeasurementsBuilder = new PQConcreteMeasurementsBuilder(_navigator, thdSubintervals, normalThdXmlPath, quantityType);
            // This assignment must come first: it replaces List, and the AddRange below then
            // appends to it.
            List = pqConcreteMeasurementsBuilder.BuildChannels();

            //Voltage THDpr
            var thdPrXmlPath = $"{channelXpath}/{type.DisplayName}Pr/";

            // Uses the percent interval types, so the two groups never share a key even though the
            // tags match.
            var thdPrSubintervals = new Dictionary<IntervalType, string>
            {
                {IntervalType.THDpercMax, "max" },
                {IntervalType.THDpercAvg, "rms" },
                {IntervalType.THDpercV3Avg, "rmsA" },
            };

            pqConcreteMeasurementsBuilder = new PQConcreteMeasurementsBuilder(_navigator, thdPrSubintervals, thdPrXmlPath, quantityType);
            // Appends rather than assigns, so the absolute THD channels built above are kept.
            List.AddRange(pqConcreteMeasurementsBuilder.BuildChannels());
        }
    }
}
