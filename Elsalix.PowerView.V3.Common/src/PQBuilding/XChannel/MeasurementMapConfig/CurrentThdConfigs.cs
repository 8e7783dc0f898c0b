/*
 * Maps the current THD readings of one channel onto six PQ measurements. Init compiles six XPath
 * queries below channelXpath, builds six matching measurements and pairs them in the inherited
 * List. Three pairs read the absolute values under the element named by the element type's
 * DisplayName and use the default unit. The other three read a sibling element whose name has "Pr"
 * added and carry Unit.Percent. In each pair one child (max, rms or rmsA) goes to one interval
 * (Max, Avg or V3Avg).
 */
using System.Collections.Generic;
using System.Xml.XPath;
using Elsalix.PowerView.PQ;
using Elsalix.PowerView.V3.Common.Enumeration;
using Elsalix.PowerView.V3.Common.Xml;

namespace Elsalix.PowerView.V3.Common.PQBuilding.XChannel.MeasurementMapConfig
{
    public class CurrentThdConfigs : BaseMapConfigs
    {
        /// <summary>
        /// Used only to compile the queries in Init; this class never selects nodes with it.
        /// </summary>
        private readonly XPathNavigator _navigator;

        public CurrentThdConfigs(XPathNavigator navigator)
        {
            _navigator = navigator;
        }

        protected override GeneralRecordXmlElementType GetElementType()
        {
            return GeneralRecordXmlElementType.CurrentThd;
        }

        protected override void Init(string channelXpath)
        {
            // Writing the display name as D, these three queries are channelXpath + "/D/max",
            // "/D/rms" and "/D/rmsA"; XPathNavigator.Compile throws XPathException if the joined
            // string is not valid XPath.
            var aggregated95XpathQuery = _navigator.Compile(channelXpath + "/" + GetElementType().DisplayName + "/max");
            var aggregatedXpathQuery = _navigator.Compile(channelXpath + "/" + GetElementType().DisplayName + "/rms");
            var aggregatedDcmpXpathQuery = _navigator.Compile(channelXpath + "/" + GetElementType().DisplayName + "/rmsA");
            // "Pr" is added to the element name itself, not as a new step, so these read
            // channelXpath + "/DPr/max" and so on, a sibling of the absolute element rather than a
            // child of it.
            var aggregated95PrXpathQuery = _navigator.Compile(channelXpath + "/" + GetElementType().DisplayName + "Pr/max");
            var aggregatedPrXpathQuery = _navigator.Compile(channelXpath + "/" + GetElementType().DisplayName + "Pr/rms");
            var aggregatedDcmpPrXpathQuery = _navigator.Compile(channelXpath + "/" + GetElementType().DisplayName + "Pr/rmsA");

            // The absolute measurements get their unit from WithDefaultUnit, while the three Pr
            // measurements below set Unit.Percent explicitly; all six share the same quantity
            // type.
            var aggregated95Measurement = PQMeasurementBuilder.StartBuilding()
                .WithIntervalType(IntervalType.THDabsMax)
                .WithQuantityType(GetElementType().GetQuantityType())
                .WithDefaultUnit()
                .Build();

            var aggregatedMeasurement = PQMeasurementBuilder.StartBuilding()
                .WithIntervalType(IntervalType.THDabsAvg)
                .WithQuantityType(GetElementType().GetQuantityType())
                .WithDefaultUnit()
                .Build();

            var aggregatedDcmpMeasurement = PQMeasurementBuilder.StartBuilding()
              .WithIntervalType(IntervalType.THDabsV3Avg)
              .WithQuantityType(GetElementType().GetQuantityType())
              .WithDefaultUnit()
              .Build();

            var aggregated95PrMeasurement = PQMeasurementBuilder.StartBuilding()
                .WithIntervalType(IntervalType.THDpercMax)
                .WithQuantityType(GetElementType().GetQuantityType())
                .WithUnit(Unit.Percent)
                .Build();

            var aggregatedPrMeasurement = PQMeasurementBuilder.StartBuilding()
                .WithIntervalType(IntervalType.THDpercAvg)
                .WithQuantityType(GetElementType().GetQuantityType())
                .WithUnit(Unit.Percent)
                .Build();

            var aggregatedDcmpPrMeasurement = PQMeasurementBuilder.StartBuilding()
                .WithIntervalType(IntervalType.THDpercV3Avg)
                .WithQuantityType(GetElementType().GetQuantityType())
                .WithUnit(Unit.Percent)
                .Build();

            // Each container joins a measurement to the query it is filled from, so this pairing
            // decides which XML value lands in which interval; swapping two queries would swap the
            // data without any error.
            List = new List<IMeasurementMapContainer>
                   {
                       new PQMeasurementMapContainer(aggregated95Measurement,
                           aggregated95XpathQuery),
                       new PQMeasurementMapContainer(aggregatedMeasurement,
                           aggregatedXpathQuery),
                       new PQMeasurementMapContainer(aggregatedDcmpMeasurement,
                           aggregatedDcmpXpathQuery),
                       new PQMeasurementMapContainer(aggregated95PrMeasurement,
                           aggregated95PrXpathQuery),
                       new PQMeasurementMapContainer(aggregatedPrMeasurement,
                           aggregatedPrXpathQuery),
                       new PQMeasurementMapContainer(aggregatedDcmpPrMeasurement,
                           aggregatedDcmpPrXpathQuery)
                   };
        }
    }
}
