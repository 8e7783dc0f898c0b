/*
 * Formats DateTime property values as text for the component model, replacing sentinel dates with
 * a fixed default string, and parses text back into DateTime. The constructors chain to the
 * three-argument form, which stores the default text, the invalid-date test and the formatting
 * function. ConvertTo consults the test first and formats only the dates that pass it.
 */
using System;
using System.ComponentModel;
using System.Globalization;

namespace Elsalix.PowerView.Presentation.PQProperties
{
    public class DateConverter : StringConverter
    {
        private readonly string _defaultValue;
        private readonly Predicate<DateTime> _isInvalid;
        private readonly Func<DateTime, string> _project;

        /// <summary>
        /// Parameterless form, the one a TypeConverter attribute instantiates, shows invalid dates
        /// as an empty string.
        /// </summary>
        public DateConverter()
            : this("")
        {
        }

        public DateConverter(string defaultValue)
            : this(defaultValue, IsDateTimeInvalid, Localization.GetLongDateTimeWithMs)
        {
        }

        public DateConverter(string defaultValue, Func<DateTime, string> project)
            : this(defaultValue, IsDateTimeInvalid, project)
        {
        }

        public DateConverter(string defaultValue, Predicate<DateTime> isValueInvalid, Func<DateTime, string> project)
        {
            _defaultValue = defaultValue;
            _isInvalid = isValueInvalid;
            _project = project;
        }

        /// <summary>
        /// MinValue and MaxValue serve as the "no date" markers, and ConvertTo shows the default
        /// text for either.
        /// </summary>
        public static bool IsDateTimeInvalid(DateTime value)
        {
            return value == DateTime.MinValue || value == DateTime.MaxValue;
        }

        public override bool CanConvertTo(ITypeDescriptorContext context, Type destinationType)
        {
            return destinationType == typeof(DateTime) || base.CanConvertTo(context, destinationType);
        }

        public override object ConvertTo(ITypeDescriptorContext context, CultureInfo culture, object value, Type destinationType)
        {
            if (destinationType != typeof(string))
                return base.ConvertTo(context, culture, value, destinationType);

            // value must be a boxed DateTime; the cast throws for anything else, null included.
            var dateTime = (DateTime) value;

            return _isInvalid(dateTime) ? _defaultValue : _project(dateTime);
        }

        public override bool CanConvertFrom(ITypeDescriptorContext context, Type sourceType)
        {
            return sourceType == typeof(string) || base.CanConvertFrom(context, sourceType);
        }

        public override object ConvertFrom(ITypeDescriptorContext context, CultureInfo culture, object value)
        {
            DateTime parsed;
            // A string that TryParse accepts becomes a DateTime; other input, including
            // unparseable text, falls through to StringConverter's handling.
            return value is string && DateTime.TryParse(value.ToString(), out parsed)
                ? parsed
                : base.ConvertFrom(context, culture, value);
        }
    }
}
