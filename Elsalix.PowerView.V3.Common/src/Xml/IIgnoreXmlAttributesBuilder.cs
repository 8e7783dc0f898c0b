using System;
using System.Collections.Generic;
using System.Xml.Serialization;

namespace Elsalix.PowerView.V3.Common.Xml
{
    /// <summary>
    /// This public interface is used for creating an object of XmlAttributeOverrides, which is
    /// an argument for new XmlSerializer constructor.
    /// </summary>
    public interface IIgnoreXmlAttributesBuilder
    {
        /// <summary>
        /// Makes the XmlSerializer ignore the named members of the given type. Those members are
        /// then neither read nor written.
        /// </summary>
        XmlAttributeOverrides Build(Type type, params string[] membersToIgnore);
    }
}
