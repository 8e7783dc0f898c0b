/*
 * Enum converter that shows members by their EnumDescriptionAttribute resource text and parses
 * that text back. ConvertTo and GetStandardValues go through the virtual GetDisplayName.
 * ConvertFrom matches a string case-insensitively against the display names in _mappings and falls
 * back to base EnumConverter parsing when nothing matches.
 */
using System;
using System.ComponentModel;
using System.Globalization;
using System.Linq;
using Elsalix.PowerView.Reporting.Common;
using Elsalix.PowerView.Reporting.Evmeno;

namespace Elsalix.PowerView.Reporting.Resources
{
    public class EnumTypeConverter : EnumConverter
    {
        private readonly System.Collections.Generic.IEnumerable<EnumMapper>  _mappings;

        public EnumTypeConverter(Type enumType) : base(enumType)
		{
			// Select is deferred, so display names are computed anew each time the mappings are
			// enumerated, in the culture current at that point and through any override of
			// GetDisplayName in a subclass.
			_mappings = Enum.GetValues(enumType).Cast<object>().Select(enumValue => new EnumMapper(enumValue, this.GetDisplayName(enumValue)));
		}

		#region Public Methods

		public override object ConvertTo(ITypeDescriptorContext context, CultureInfo culture, object value, Type destinationType)
		{
			if (destinationType == typeof(string))
			{
				// Non-enum values and other destination types are returned unchanged rather than
				// passed to the base conversion.
				if (value != null && value.GetType().IsEnum)
				{
					return this.GetDisplayName(value);
				}
			}
			return value;
		}

		public override object ConvertFrom(ITypeDescriptorContext context, CultureInfo culture, object value)
		{
			var stringValue = value as string;

			if (stringValue != null)
			{
				// The comparison uses the supplied culture with case ignored; when two members
				// share a display name, the first one in enum order is returned.
				var mapping = _mappings.FirstOrDefault(mapping1 => string.Compare(mapping1.Description, stringValue, true, culture) == 0);
				if (mapping != null)
				{
					return mapping.Enum;
				}
			}
			// Base parsing still accepts member names, so both display text and names convert.
			return base.ConvertFrom(context, culture, value);
		}

		public virtual string GetDisplayName (object enumValue)
		{
			// The value must be a single named member, because the field is looked up by its
			// ToString text.
			var attributes = EnumType.GetField(enumValue.ToString()).GetCustomAttributes(typeof(EnumDescriptionAttribute),false).FirstOrDefault() as EnumDescriptionAttribute;

			if (attributes != null)
			{
				return attributes.DisplayName;
			}
			return Enum.GetName(EnumType, enumValue);
		}

		public override StandardValuesCollection GetStandardValues(ITypeDescriptorContext context)
		{
			// The base supplies enum values; each is turned into its display string so a list
			// shows localized text that ConvertFrom can map back.
			StandardValuesCollection values = base.GetStandardValues(context);
			System.Collections.Generic.List<string> resultValues = new System.Collections.Generic.List<string>();

			foreach (var locAttr in values)
			{
				resultValues.Add(GetDisplayName(locAttr));
			}

			return new StandardValuesCollection(resultValues);
		}
		#endregion
    }
}
