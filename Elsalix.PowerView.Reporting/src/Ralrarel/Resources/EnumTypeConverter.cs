/*
 * Names enum values for display: an EnumDescriptionAttribute on the value's field supplies the
 * localized name, and without one the plain enum member name is used.
 */
using System;
using System.Linq;

namespace Elsalix.PowerView.Reporting.Ralrarel.Resources
{
    public class EnumTypeConverter : Reporting.Resources.EnumTypeConverter
    {
        public EnumTypeConverter(Type enumType) : base(enumType)
        {
        }

        public override string GetDisplayName(object enumValue)
        {
            var attribute = EnumType.GetField(enumValue.ToString()).GetCustomAttributes(typeof(EnumDescriptionAttribute), false).FirstOrDefault() as EnumDescriptionAttribute;

            return attribute != null ? attribute.DisplayName : Enum.GetName(EnumType, enumValue);
        }
    }
}
