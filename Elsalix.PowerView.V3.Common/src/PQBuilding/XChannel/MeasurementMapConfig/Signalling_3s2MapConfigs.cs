/*
 * Builds Signalling2_3s measurements with PQConcreteMeasurementsBuilder. It gives the builder the
 * navigator, a two-entry name table and a prefix based on SIGNALING_3s. Only the element type
 * differs from Signalling_3s1MapConfigs.
 */
using System.Collections.Generic;
using System.Xml.XPath;
using Elsalix.PowerView.PQ;
using Elsalix.PowerView.V3.Common.Enumeration;

namespace Elsalix.PowerView.V3.Common.PQBuilding.XChannel.MeasurementMapConfig
{
    public class Signalling_3s2MapConfigs:BaseMapConfigs
    {
        private readonly XPathNavigator _navigator;

        public Signalling_3s2MapConfigs(XPathNavigator navigator)
        {
            _navigator = navigator;
        }
        
        protected override GeneralRecordXmlElementType GetElementType()
        {
            return GeneralRecordXmlElementType.Signalling2_3s;
        }

        protected override void Init(string channelXpath)
        {
            var quantityType = GetElementType().GetQuantityType();
            // Channel path /C gives /C/SIGNALING_3s/, followed by the DisplayName and a slash.
            var concretePathPart = channelXpath + "/SIGNALING_3s/" + GetElementType().DisplayName + "/";

            // Only two intervals appear: IN backs Avg3s and OUT backs CountPerDur90ONE3S. None of
            // the min, max or avg names used by the other signalling maps appear here.
            var dictionary = new Dictionary<IntervalType, string>()
            {
                {IntervalType.Avg3s, "IN"},
                {IntervalType.CountPerDur90ONE3S, "OUT"}
            };

            var builder = new PQConcreteMeasurementsBuilder(_navigator, dictionary, concretePathPart,
                quantityType);

            List = builder.BuildChannels();
        }
    }
}
