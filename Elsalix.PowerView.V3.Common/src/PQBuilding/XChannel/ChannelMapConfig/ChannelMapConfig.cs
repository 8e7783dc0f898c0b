/*
 * Base class for the channel map configs. It links measurements to their channel and builds the
 * XPath strings that select a phase element by its phase attribute, optionally down to one
 * harmonic value.
 */
using System.Collections.Generic;
using Elsalix.PowerView.PQ;
using Elsalix.PowerView.V3.Common.PQBuilding.XChannel.MeasurementMapConfig;
using Elsalix.PowerView.V3.Common.Xml;

namespace Elsalix.PowerView.V3.Common.PQBuilding.XChannel.ChannelMapConfig
{
    public class ChannelMapConfig
    {
        /// <summary>
        /// Each measurement's ParentChannel is set to the given channel, and the sequence is
        /// enumerated once.
        /// </summary>
        protected void ApplyData(IEnumerable<IMeasurementMapContainer> configs, PQChannel channel)
        {
            foreach (var c in configs) c.PQMeasurement.ParentChannel = channel;
        }

        protected static string GetXpath(string element, XPhaseElement phaseEl)
        {
            return GetXpath(element, phaseEl.GetPhaseAttribute());
        }

        protected static string GetXpath(string element, string phase)
        {
            return @"/" + element + @"/*[@phase='" + phase + @"']";
        }

        protected static string GetXpath(string element, XPhaseElement phaseEl, int harmNo)
        {
            // harmNo is zero-based and XPath positions start at 1, so harmNo 0 appends "/v[1]".
            return GetXpath(element, phaseEl) + string.Format(@"/v[{0}]", harmNo + 1);
        }

        protected static string GetXpath(string element, string phaseEl, int harmNo)
        {
            return GetXpath(element, phaseEl) + string.Format(@"/v[{0}]", harmNo + 1);
        }
    }
}
