/*
 * Lets a property grid show a collection property as a one-line summary and expand it into one
 * child row per element, each row backed by an ItemPropertyDescriptor that holds the element and
 * its position.
 */
namespace DravoTec.WinForms.Internal {
	using System;
	using System.Collections;
	using System.ComponentModel;
	using System.Globalization;

	internal class CollectionItemsConverter : ExpandableObjectConverter {

		public override object ConvertTo(ITypeDescriptorContext context, CultureInfo culture, object value, System.Type destinationType) {
			if (destinationType == typeof(string)) {
				if (value == null)
					return "[NULL]";
				else {
					// A non-null value must implement ICollection or the cast throws; a collection
					// of three elements shows as "3 Items".
					int i = ((ICollection)value).Count;
					return i.ToString(CultureInfo.CurrentCulture) + " Items";
				}
			}
			return base.ConvertTo(context, culture, value, destinationType);
		}

		public override PropertyDescriptorCollection GetProperties(ITypeDescriptorContext context, object value, Attribute[] attributes) {
			System.Collections.Generic.List<PropertyDescriptor> list = new System.Collections.Generic.List<PropertyDescriptor>();
			int counter = 0;
			foreach (object item in (ICollection)value) {
				list.Add(new ItemPropertyDescriptor(item, counter));
				counter++;
			}
			return new PropertyDescriptorCollection(list.ToArray());
		}

		public override bool GetPropertiesSupported(ITypeDescriptorContext context) {
			if (context == null || context.Instance == null)
				return false;
			if (context.PropertyDescriptor == null)
				return false;
			// Expansion is offered only when the owning property currently holds a non-empty
			// collection; an exception while reading it, or a failed cast, just turns expansion
			// off.
			try {
				object val = context.PropertyDescriptor.GetValue(context.Instance);
				if (val != null)
					return ((ICollection)val).Count != 0;
				return false;
			} catch {
				return false;
			}
		}

	}

}
