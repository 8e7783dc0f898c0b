/*
 * Checks a date-time given as XML by copying its year, month, day, hour, min and sec child
 * elements into an ExpandoObject, then handing that object to DateTimeStructureSpecification.
 */
using Elsalix.PowerView.V3.Common.Specification.Framework;
using System.Dynamic;
using System.Xml.Linq;

namespace Elsalix.PowerView.V3.Common.Specification
{
    public class XmlDateTimeStructureSpecification : ISpecification<XElement>
    {
        public bool IsSatisfiedBy(XElement entity)
        {
            var specificationDate = new DateTimeStructureSpecification();

            dynamic dateTimeStructure = new ExpandoObject();
            // Element returns null for a missing child, so any absent part reaches the inner
            // specification as a null member.
            dateTimeStructure.year = entity.Element("year");
            dateTimeStructure.month = entity.Element("month");
            dateTimeStructure.day = entity.Element("day");
            dateTimeStructure.hour = entity.Element("hour");
            dateTimeStructure.min = entity.Element("min");
            dateTimeStructure.sec = entity.Element("sec");

            return specificationDate.IsSatisfiedBy(dateTimeStructure);
        }
    }
}
