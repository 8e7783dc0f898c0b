using System;
using System.ComponentModel;
using System.Globalization;

namespace Elsalix.PowerView.Presentation.PQProperties
{
    /// <summary>
    /// Shows an event's TimeSpan duration as localized text in grids and the property grid; a
    /// negative duration (an event that did not end) shows the "did not end" text, and whole
    /// milliseconds show as such (fractions of a millisecond as exact milliseconds).
    /// </summary>
    public class EventDurationConverter : StringConverter
    {
        public override bool CanConvertTo(ITypeDescriptorContext context, Type destinationType)
        {
            return destinationType == typeof(TimeSpan) || base.CanConvertTo(context, destinationType);
        }

        public override object ConvertTo(ITypeDescriptorContext context, CultureInfo culture, object value, Type destinationType)
        {
            if (destinationType != typeof(string) || !(value is TimeSpan))
                return base.ConvertTo(context, culture, value, destinationType);

            return ConvertToEventDurationString((TimeSpan) value);
        }

        public string ConvertToEventDurationString(TimeSpan duration)
        {
            if (duration < TimeSpan.Zero)
                return Localization.EventDidNotEnd;
            return duration.Ticks % TimeSpan.TicksPerMillisecond != 0 ? Localization.GetDurationFull(duration) : Localization.GetDuration(duration);
        }

        public override bool CanConvertFrom(ITypeDescriptorContext context, Type sourceType)
        {
            return sourceType == typeof(string) || base.CanConvertFrom(context, sourceType);
        }

        public override object ConvertFrom(ITypeDescriptorContext context, CultureInfo culture, object value)
        {
            TimeSpan parsed;
            if (value is string && TimeSpan.TryParse((string) value, culture ?? CultureInfo.CurrentCulture, out parsed))
                return parsed;
            return base.ConvertFrom(context, culture, value);
        }
    }
}
