/*
 * Turns PQ channel, measurement and time-axis objects into streaming XML elements in the PQ
 * namespace. Each method serializes the object to an XML string, parses it back and wraps the
 * parsed root's child elements under a new element name. Channel and measurement elements also get
 * Name and ID attributes, with the name taken from localization helpers.
 */
using System.Xml.Linq;
using Elsalix.PowerView.V3.Common.Xml.GeneralRecord;
using Elsalix.PowerView.PQ;
using Elsalix.PowerView.Presentation;

namespace Elsalix.PowerView.V3.Common.Extensions
{
    public static class PQExtensions
    {
        public static XStreamingElement AsXStreamingElement(this PQChannel me)
        {
            // Only the children of the parsed root are kept, so the serializer's own root element
            // is dropped and replaced by the new element.
            var xElement = XElement.Parse(Serializers.GetPQString(me).ToString());
            return new XStreamingElement(Serializers.PQNamesepace + "PQChannel",
                new XAttribute("Name", Localization.GetSymbolPhase(me.QuantityInfo)),
                new XAttribute("ID", me.ID), xElement.Elements());
        }

        public static XStreamingElement AsXStreamingElement(this PQMeasurement me)
        {
            var xElement = XElement.Parse(Serializers.GetPQString(me).ToString());
            return new XStreamingElement(Serializers.PQNamesepace + "PQMeasurements",
                new XAttribute("Name", Localization.GetSymbolPhaseUnitInterval(me)),
                new XAttribute("ID", me.ID), xElement.Elements());
        }

        public static XStreamingElement AsXStreamingElement(this PQTimeAxis me)
        {
            var xElement = XElement.Parse(Serializers.GetPQString(me).ToString());
            // The time axis element gets no Name or ID attributes.
            return new XStreamingElement(Serializers.PQNamesepace + "PQTimeAxis", xElement.Elements());
        }
    }
}
