/*
 * Builds three measurement maps for one current interharmonic channel from XML child elements.
 * Init compiles an XPath expression for each of the max, rms and rmsA children and builds a
 * HarmMax, HarmAvg and Avg3s measurement tied to the channel path. It pairs them by position into
 * PQMeasurementMapContainer instances stored in List. The navigator given to the constructor does
 * the compiling, so it must be set before Init runs.
 */
using System.Collections.Generic;
using System.Xml.XPath;
using Elsalix.PowerView.PQ;
using Elsalix.PowerView.V3.Common.Enumeration;
using Elsalix.PowerView.V3.Common.Xml;

namespace Elsalix.PowerView.V3.Common.PQBuilding.XChannel.MeasurementMapConfig
{
    /// <summary>
    /// Current interharmonics read from the max, rms and rmsA elements, with the same interval
    /// pairing as the current harmonics.
    /// </summary>
    public class CurrentInterHarmonicMapConfigs:BaseMapConfigs
    {
        /// <summary>
        /// Used only to compile the three child expressions; no document is evaluated here.
        /// </summary>
        private readonly XPathNavigator _navigator;

        public CurrentInterHarmonicMapConfigs(XPathNavigator navigator)
        {
            _navigator = navigator;
        }

        protected override GeneralRecordXmlElementType GetElementType()
        {
            return GeneralRecordXmlElementType.CurrentInterHarmonic;
        }

        protected override void Init(string channelXpath)
        {
            // The order max, rms, rmsA must stay paired with max 10 s, avg 10 min and avg 3 s in
            // the measurements below.
            var xPathExpression1 = _navigator.Compile(channelXpath + "/max");
            // Example: channel path /c yields /c/max, /c/rms and /c/rmsA. Compile fails at this
            // point if the combined text is not a valid XPath expression.
            var xPathExpression2 = _navigator.Compile(channelXpath + "/rms");
            var xPathExpression3 = _navigator.Compile(channelXpath + "/rmsA");

            // The measurements receive the channel path itself, not the child path; only the
            // compiled expressions point at the children.
            var pqMeasurement1 = PQMeasurementBuilder.StartBuilding()
                .WithAttributeBasedInterval(IntervalType.HarmMax, channelXpath)
                .WithQuantityType(QuantityType.CurrentInterHarmonic)
                .WithDefaultUnitOrPercent(channelXpath)
                .Build();

            var pqMeasurement2 = PQMeasurementBuilder.StartBuilding()
                .WithAttributeBasedInterval(IntervalType.HarmAvg, channelXpath)
                .WithQuantityType(QuantityType.CurrentInterHarmonic)
                .WithDefaultUnitOrPercent(channelXpath)
                .Build();

            var pqMeasurement3 = PQMeasurementBuilder.StartBuilding()
                .WithAttributeBasedInterval(IntervalType.Avg3s, channelXpath)
                .WithQuantityType(QuantityType.CurrentInterHarmonic)
                .WithDefaultUnitOrPercent(channelXpath)
                .Build();

            // Container order pairs each measurement with its expression; swapping two entries
            // would attach values to the wrong interval type.
            List = new List<IMeasurementMapContainer>
            {
                new PQMeasurementMapContainer(pqMeasurement1, xPathExpression1),
                new PQMeasurementMapContainer(pqMeasurement2, xPathExpression2),
                new PQMeasurementMapContainer(pqMeasurement3, xPathExpression3)
            };
        }
    }
}
