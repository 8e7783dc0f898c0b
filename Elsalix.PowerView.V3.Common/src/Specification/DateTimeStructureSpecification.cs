using System;
using System.Globalization;
using System.Xml.Linq;
using Elsalix.PowerView.V3.Common.Extensions;
using Elsalix.PowerView.V3.Common.Specification.Framework;

namespace Elsalix.PowerView.V3.Common.Specification
{
    /// <summary>
    /// A time structure of the record files (year, month, day, hour, min, sec, as members of any
    /// object, each a number or an XML element holding one) that makes a valid date and time.
    /// </summary>
    public class DateTimeStructureSpecification : ISpecification<object>
    {
        public bool IsSatisfiedBy(object entity)
        {
            if (entity == null)
                return false;

            dynamic structure = entity;
            var parts = new[] { Part((object)structure.year), Part((object)structure.month), Part((object)structure.day), Part((object)structure.hour), Part((object)structure.min), Part((object)structure.sec) };
            if (Array.Exists(parts, x => x == null))
                return false;
            try
            {
                new DateTime(parts[0].Value, parts[1].Value, parts[2].Value, parts[3].Value, parts[4].Value, parts[5].Value);
                return true;
            }
            catch (ArgumentOutOfRangeException)
            {
                return false;
            }
        }

        private static int? Part(object part)
        {
            var text = part is XElement element ? element.Value : Convert.ToString(part, CultureInfo.InvariantCulture);
            return text.TryParseInt(out var value) ? value : (int?)null;
        }
    }
}
