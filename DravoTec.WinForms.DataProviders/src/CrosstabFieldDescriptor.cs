/*
 * Describes one field of a crosstab row and reads its value from a CrosstabDataProvider passed in
 * as the component. The constructor maps the field name to a usage once, and ReadValue switches on
 * that usage to choose which provider member to return.
 */
using System;
using DravoTec.WinForms;

namespace DravoTec.WinForms.DataProviders
{
	internal class CrosstabFieldDescriptor : DravoTec.WinForms.Internal.TypedDescriptor
	{
		public CrosstabFieldDescriptor(string name, global::System.Type type) : base(name, type)
		{
			this.fieldName = name;
			if (this.fieldName != null)
			{
				switch (this.fieldName)
				{
					case "Series":
						this.usage = FieldUsage.ColumnHeading;
						return;
					case "Point":
						this.usage = FieldUsage.RowHeading;
						return;
					case "Value":
						this.usage = FieldUsage.Value;
						return;
					case "FromValue":
						this.usage = FieldUsage.FromValue;
						return;
					case "Label":
					case "XValue":
						this.usage = FieldUsage.Label;
						return;
					// Any other name leaves usage at the enum's default value.
					default:
						return;
				}
			}
		}

		public override object ReadValue(object component)
		{
			CrosstabDataProvider obj = (CrosstabDataProvider)component;
			switch (this.usage)
			{
			// Both "Label" and "XValue" map here, so both return the provider's lastKey.
			case FieldUsage.Label:
				return obj.lastKey;
			case FieldUsage.Value:
				// Each is null while its pending flag is set.
				if (obj.newSeriesPending)
				{
					return null;
				}
				return obj.valueAmount;
			case FieldUsage.FromValue:
				if (obj.newPointPending)
				{
					return null;
				}
				return obj.fromValue;
			case FieldUsage.ColumnHeading:
				return obj.seriesIndex;
			case FieldUsage.RowHeading:
				return obj.pointIndex;
			// Reached only when usage holds a value that no case above handles. The message is
			// formatted with that usage.
			default:
				throw new Exception(string.Format(ResourceLookup.GetString("InvalidCrossTabField"), this.usage));
			}
		}

		private string fieldName;

		private FieldUsage usage;
	}
}
