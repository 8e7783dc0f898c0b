using System;
using System.ComponentModel;
using System.Linq;

namespace Elsalix.PowerView.Reporting.Common
{
    public static class EnumExtensions
    {
        /// <summary>
        /// The value's text as its enum's type converter shows it (the localized description of the
        /// report settings enums); the member name when the enum has no converter of its own.
        /// </summary>
        public static string GetDisplayName(this Enum value)
        {
            return TypeDescriptor.GetConverter(value.GetType()).ConvertToString(value);
        }

        /// <summary>
        /// The text of the value's description attribute, else of its display-name attribute, else
        /// the member name.
        /// </summary>
        public static string GetDescription(this Enum value)
        {
            var field = value.GetType().GetField(value.ToString());
            var attributes = field?.GetCustomAttributes(false) ?? new object[0];
            return attributes.OfType<DescriptionAttribute>().FirstOrDefault()?.Description
                   ?? attributes.OfType<DisplayNameAttribute>().FirstOrDefault()?.DisplayName
                   ?? value.ToString();
        }
    }
}
