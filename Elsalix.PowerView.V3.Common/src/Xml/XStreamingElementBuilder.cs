using System.Collections.Generic;
using System.Xml.Linq;

namespace Elsalix.PowerView.V3.Common.Xml
{
    /// <summary>
    /// Builds an element of the PQ data file (its namespace) whose content is read only when the
    /// element is written.
    /// </summary>
    public class XStreamingElementBuilder
    {
        private XName _name;
        private readonly List<object> _content = new List<object>();

        public static XStreamingElementBuilder StartBuilding() => new XStreamingElementBuilder();

        public XStreamingElementBuilder WithName(string name)
        {
            _name = Serializers.PQNamesepace + name;
            return this;
        }

        public XStreamingElementBuilder WithAttribute(string name, object value)
        {
            _content.Add(new XAttribute(name, value));
            return this;
        }

        public XStreamingElementBuilder WithContent(object content)
        {
            _content.Add(content);
            return this;
        }

        public XStreamingElement Build() => new XStreamingElement(_name, _content.ToArray());
    }
}
