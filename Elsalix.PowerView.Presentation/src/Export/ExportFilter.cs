/*
 * Stores a named, versioned set of filter elements that can be saved to XML. Guid, Version, Name
 * and the date-time split flag are written as attributes. The element list is written as child
 * content.
 */
using System;
using System.Collections.Generic;
using System.Xml.Serialization;

namespace Elsalix.PowerView.Presentation.Export
{
    [Serializable]
    public class ExportFilter : IExportFilter
    {
        public List<FilterElement> ListOfFilterElements { get; set; }

        [XmlAttribute]
        public Guid Guid { get; set; }

        [XmlAttribute]
        public int Version { get; set; }

        [XmlAttribute]
        public string Name { get; set; }

        [XmlAttribute]
        public bool IsDateTimeSplit { get; set; }

        /// <summary>
        /// This flag is never written to XML, so it is always false after a load. The manipulator's
        /// save step leaves out any filter that has it set.
        /// </summary>
        [XmlIgnore]
        public bool ShouldIgnoreSave { get; set; }

        public ExportFilter()
        {
            ListOfFilterElements = new List<FilterElement>();
            // Each parameterless construction gets a new random identity, so two filters built
            // this way never share a Guid. That holds unless one is overwritten later.
            Guid = Guid.NewGuid();
        }

        public ExportFilter(string name) : this()
        {
            Name = name;
        }

        /// <summary>
        /// This constructor replaces the random Guid from the chain with the given one. The filter
        /// can then be matched against a stored or predefined filter by identity.
        /// </summary>
        public ExportFilter(string name, Guid guid) : this(name)
        {
            Guid = guid;
        }

        public void AddFilterElement(FilterElement filter)
        {
            ListOfFilterElements.Add(filter);
        }

        public void RemoveFilterElement(FilterElement filter)
        {
            ListOfFilterElements.Remove(filter);
        }
    }
}
