/*
 * Builds the channels for the inverter's negative active power. Init derives the quantity type and
 * an inverter-node path from the element type, then lets the concrete builder produce List from
 * them, the navigator and four interval names.
 */
using System.Collections.Generic;
using System.Xml.XPath;
using Elsalix.PowerView.PQ;
using Elsalix.PowerView.V3.Common.Enumeration;
using Elsalix.PowerView.V3.Common.Extensions;

namespace Elsalix.PowerView.V3.Common.PQBuilding.XChannel.MeasurementMapConfig
{
    public class InverterActivePowerNegativeMapConfig : BaseMapConfigs
    {
        private readonly XPathNavigator _navigator;

        public InverterActivePowerNegativeMapConfig(XPathNavigator navigator)
        {
            _navigator = navigator;
        }

        protected override GeneralRecordXmlElementType GetElementType()
        {
            // Changing this value moves both the quantity type and the path segment used in Init.
            return GeneralRecordXmlElementType.InverterActivePowerNegative;
        }

        protected override void Init(string channelXpath)
        {
            var qType = GetElementType().GetQuantityType();

            // Example: "/a" and display name "D" give "/a/inverter/D/", ending in a slash.
            var xpath = channelXpath + "/inverter/" + GetElementType().DisplayName + "/";

            // RmsAvgAgg is read from "avgA". The other names match their interval types.
            var intervals = new Dictionary<IntervalType, string>
            {
                { IntervalType.RmsMin, "min" },
                { IntervalType.RmsMax, "max" },
                { IntervalType.RmsAvg, "avg" },
                { IntervalType.RmsAvgAgg, "avgA" }
            }; 

            IBuildMeasurements measBuilder = new PQConcreteMeasurementsBuilder(_navigator, intervals, xpath, qType);

            // List is overwritten on every call.
            List = measBuilder.BuildChannels();
        }
    }
}
