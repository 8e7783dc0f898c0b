/*
 * Builds attribute overrides that mark each named member of one type as XmlIgnore, sharing a
 * single XmlAttributes instance, so an XmlSerializer skips those members; no names gives empty
 * overrides.
 */
using System;
using System.Collections.Generic;
using System.Xml.Serialization;

namespace Elsalix.PowerView.V3.Common.Xml
{
    public class IgnoreXmlAttributesBuilder : IIgnoreXmlAttributesBuilder
    {
        public XmlAttributeOverrides Build(Type type, params string[] membersToIgnore)
        {
            var overrides = new XmlAttributeOverrides();
            var ignore = new XmlAttributes { XmlIgnore = true };

            foreach (var memberToIgnore in membersToIgnore)
                overrides.Add(type, memberToIgnore, ignore);

            return overrides;
        }
    }
}
