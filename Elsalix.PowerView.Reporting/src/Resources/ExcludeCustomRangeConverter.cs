/*
 * Enum converter for LocalizedStartDay that works like the reporting EnumTypeConverter but leaves
 * CustomRange out of both the standard values list and the display-name lookup in ConvertFrom.
 * Display text comes from EnumDescriptionAttribute resource keys, with the member name as the
 * fallback.
 */
using System;
using System.ComponentModel;
using System.Globalization;
using System.Linq;
using Elsalix.PowerView.Reporting.Common;
using EnumMapper = Elsalix.PowerView.PQ.EnumMapper;

namespace Elsalix.PowerView.Reporting.Resources
{
    public class ExcludeCustomRangeConverter : EnumConverter
    {
        private readonly System.Collections.Generic.IEnumerable<EnumMapper> _mappings;

        public ExcludeCustomRangeConverter(Type enumType) : base(enumType)
        {
            // The values are cast to LocalizedStartDay, so the converter expects that enum type;
            // the mapping is deferred and computes display names on each enumeration.
            _mappings = Enum.GetValues(enumType)
                .Cast<LocalizedStartDay>()
                .Where(enumValue => enumValue != LocalizedStartDay.CustomRange)
                .Select(enumValue => new EnumMapper(enumValue, GetDisplayName(enumValue)));
        }

        /// <summary>
        /// Standard values skip CustomRange, so a list built from them never offers it.
        /// </summary>
        public override StandardValuesCollection GetStandardValues(ITypeDescriptorContext context)
        {
            var values = base.GetStandardValues(context);
            var resultValues = new System.Collections.Generic.List<string>();

            foreach (var value in values)
            {
                if ((LocalizedStartDay)value != LocalizedStartDay.CustomRange)
                {
                    resultValues.Add(GetDisplayName(value));
                }
            }

            return new StandardValuesCollection(resultValues);
        }

        /// <summary>
        /// Conversion to string excludes nothing: CustomRange still gets its display name here.
        /// </summary>
        public override object ConvertTo(ITypeDescriptorContext context, CultureInfo culture, object value, Type destinationType)
        {
            if (destinationType == typeof(string))
            {
                if (value != null && value.GetType().IsEnum)
                {
                    return GetDisplayName(value);
                }
            }
            return value;
        }

        public override object ConvertFrom(ITypeDescriptorContext context, CultureInfo culture, object value)
        {
            if (value is string stringValue)
            {
                // Matching ignores case in the given culture and returns the first mapping in enum
                // order; CustomRange's display text finds no mapping here.
                var mapping = _mappings.FirstOrDefault(mapping1 => string.Compare(mapping1.Description, stringValue, true, culture) == 0);
                if (mapping != null)
                {
                    return mapping.Enum;
                }
            }
            // The exclusion covers display text only, since base parsing still accepts member
            // names, including CustomRange.
            return base.ConvertFrom(context, culture, value);
        }

        /// <summary>
        /// Virtual and called from the deferred mapping, so an override also changes which strings
        /// ConvertFrom accepts.
        /// </summary>
        public virtual string GetDisplayName(object enumValue)
        {
            var attributes = EnumType.GetField(enumValue.ToString()).GetCustomAttributes(typeof(EnumDescriptionAttribute), false).FirstOrDefault() as EnumDescriptionAttribute;

            if (attributes != null)
            {
                return attributes.DisplayName;
            }
            return Enum.GetName(EnumType, enumValue);
        }
    }
}
