/*
 * Variant of the reporting enum converter that takes display names from the Korean resources'
 * EnumDisplayNameAttribute, falling back to the enum member name when a field has none.
 */
using System;
using System.Linq;
using Elsalix.PowerView.Presentation;

namespace Elsalix.PowerView.Reporting.Korean
{
	public class EnumTypeConverter : Elsalix.PowerView.Reporting.Resources.EnumTypeConverter
	{
		public EnumTypeConverter(Type enumType) : base(enumType)
		{
		}

		public override string GetDisplayName(object enumValue)
		{
			// The value must be a named member, since the field is found by its ToString name.
			var attributes = EnumType.GetField(enumValue.ToString()).GetCustomAttributes(typeof(Elsalix.PowerView.Reporting.Korean.Resources.EnumDisplayNameAttribute), false).FirstOrDefault() as Elsalix.PowerView.Reporting.Korean.Resources.EnumDisplayNameAttribute;

			if (attributes != null)
			{
				return attributes.DisplayName;
			}
			return Enum.GetName(EnumType, enumValue);
		}
	}
}
