/*
 * Turns an enum value into display text, using the EnumDisplayNameAttribute on the matching enum
 * field if there is one and the member's name if not.
 */
using System;
using System.Linq;
using PQCommon = Elsalix.PowerView.Reporting.Resources;

namespace Elsalix.PowerView.Reporting.Evmeno
{
    public class EnumTypeConverter : PQCommon.EnumTypeConverter
    {
        public EnumTypeConverter(Type enumType) : base(enumType) { }

        public override string GetDisplayName(object enumValue)
        {
            // The field is found by the value's ToString name; inherit is false, so only an
            // attribute declared on that field counts, and if there are several the first one
            // wins.
            EnumDisplayNameAttribute enumDisplayName =
                EnumType.GetField(enumValue.ToString())
                .GetCustomAttributes(typeof(EnumDisplayNameAttribute), false)
                .FirstOrDefault()
                as EnumDisplayNameAttribute;

            if (enumDisplayName != null)
            {
                return enumDisplayName.DisplayName;
            }

            return Enum.GetName(EnumType, enumValue);
        }
    }
}
