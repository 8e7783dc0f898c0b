using System.Collections.Generic;
using System.Linq;
using System.Xml;
using System.Xml.Linq;
using Elsalix.PowerView.V3.Common.Enumeration;

namespace Elsalix.PowerView.V3.Common.Xml
{
    /// <summary>
    /// One RECORD_RESULTS element of a general record, read whole from the streaming reader.
    /// Its sections (VOLTAGES, CURRENTS, HARMONICS_THD, ...) hold one child per phase, each
    /// with a phase attribute.
    /// </summary>
    public class XRecordResultsWrapper
    {
        public XElement Element { get; private set; }

        public XRecordResultsWrapper(XElement element)
        {
            Element = element;
        }

        /// <summary>
        /// Reads the element the reader stands on and leaves the reader after its end.
        /// </summary>
        public static XRecordResultsWrapper ReadFrom(XmlReader reader)
        {
            return new XRecordResultsWrapper((XElement)XNode.ReadFrom(reader));
        }

        /// <summary>The record's flag (set when the interval is not valid), or null.</summary>
        public XElement Flag()
        {
            return Element.Element("flag");
        }

        /// <summary>The time structure of the record's last interval, or null.</summary>
        public XElement LastTime()
        {
            return Element.Element("LAST_TIME");
        }

        public XElement GetElement(GeneralRecordXmlElementType type)
        {
            return Element.Element(type.DisplayName);
        }

        public IEnumerable<XPhaseElement> GetChannelElements(GeneralRecordXmlElementType type)
        {
            return GetChannelElements(type.DisplayName);
        }

        /// <summary>The per-phase children of a section; none when the record lacks it.</summary>
        public IEnumerable<XPhaseElement> GetChannelElements(string sectionName)
        {
            var section = Element.Element(sectionName);
            return section == null
                ? Enumerable.Empty<XPhaseElement>()
                : section.Elements().Select(x => new XPhaseElement(x));
        }
    }

    /// <summary>A per-phase child of a record section.</summary>
    public class XPhaseElement : XElement
    {
        public XPhaseElement(XElement other) : base(other)
        {
        }

        public string GetPhaseAttribute()
        {
            return (string)Attribute("phase");
        }
    }
}
