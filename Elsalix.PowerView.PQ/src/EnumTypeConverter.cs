/*
 * Converts enum values to and from the localized text of their EnumDisplayName attributes, falling
 * back to the plain enum name for fields without one. Standard values are offered as display
 * strings. ConvertFrom maps such a string back by a case-insensitive match before deferring to the
 * base EnumConverter.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Globalization;
using System.Linq;

namespace Elsalix.PowerView.PQ
{
    public class EnumTypeConverter : EnumConverter
    {
        private readonly IEnumerable<EnumMapper> _mappings;

        public EnumTypeConverter(Type enumType)
            : base(enumType)
        {
            // The Select is deferred, so display names are resolved again on each ConvertFrom,
            // using the culture current at that time.
            _mappings = Enum.GetValues(enumType).Cast<object>().Select(enumValue => new EnumMapper(enumValue, GetDisplayName(enumValue)));
        }

        public override object ConvertTo(ITypeDescriptorContext context, CultureInfo culture, object value, Type destinationType)
        {
            if (destinationType == typeof(string) && (value != null) && value.GetType().IsEnum)
            {
                return GetDisplayName(value);
            }
            // Any other conversion returns the value unchanged instead of calling the base
            // converter.
            return value;
        }

        public override object ConvertFrom(ITypeDescriptorContext context, CultureInfo culture, object value)
        {
            if (value is string)
            {
                // Matches display text ignoring case under the given culture; when two values
                // share a text, the first one wins.
                var mapping = _mappings.FirstOrDefault(p => string.Compare(p.Description, (string)value, ignoreCase : true, culture : culture) == 0);
                if (mapping != null)
                {
                    return mapping.Enum;
                }
            }
            return base.ConvertFrom(context, culture, value);
        }

        private string GetDisplayName(object enumValue)
        {
            var attr = EnumType.GetField(enumValue.ToString()).GetCustomAttributes(typeof(EnumDisplayNameAttribute), inherit: false).
                    FirstOrDefault() as EnumDisplayNameAttribute;
            if (attr != null)
            {
                return attr.DisplayName;
            }
            return Enum.GetName(EnumType, enumValue);
        }

        public override StandardValuesCollection GetStandardValues(ITypeDescriptorContext context)
        {
            StandardValuesCollection svc = base.GetStandardValues(context);

            var list = new List<string>();
            foreach (object enumValue in svc)
            {
                list.Add(GetDisplayName(enumValue));
            }
            return new StandardValuesCollection(list);
        }
    }
}
