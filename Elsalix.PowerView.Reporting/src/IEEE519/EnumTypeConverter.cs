/*
 * Turns an enum value into display text, using its EnumDisplayNameAttribute when present and the
 * member name otherwise.
 */
using System;
using System.Linq;

namespace Elsalix.PowerView.Reporting.IEEE519
{
    public class EnumTypeConverter : Elsalix.PowerView.Reporting.Resources.EnumTypeConverter
    {
        public EnumTypeConverter(Type enumType) :base(enumType)
        {
        }

        public override string GetDisplayName(object enumValue)
        {
            // The field is looked up by the value's ToString, so a value with no named member
            // finds no field and this line throws.
            var attributes = EnumType.GetField(enumValue.ToString()).GetCustomAttributes(typeof(EnumDisplayNameAttribute), false);
            var attribute = attributes.FirstOrDefault() as EnumDisplayNameAttribute;
            if(attribute!=null)
            {
                return attribute.DisplayName;
            }
            return Enum.GetName(EnumType, enumValue);
        }
    }
}
