/*
 * Presents one collection element as a property named by its index, whose value is the element
 * itself whatever component is passed. It listens for changes on every property of the element, so
 * editing any of them raises this descriptor's own change event and marks it for serialization.
 */
namespace DravoTec.WinForms.Internal {
	using System;
	using System.Collections;
	using System.Collections.Generic;
	using System.ComponentModel;
	using System.Windows.Forms;
	using System.ComponentModel.Design.Serialization;
	using System.ComponentModel.Design;
	using System.Globalization;

	internal class ItemPropertyDescriptor : PropertyDescriptor {
		bool valueChanged = false;
		object item = null;
		int index;

		/// <summary>
		/// The base name comes from the element's ToString, so the item must not be null; the grid
		/// shows DisplayName instead, for example "[2]" at index 2.
		/// </summary>
		public ItemPropertyDescriptor(object item, int index) : base(item.ToString(), null) {
			this.index = index;
			this.item = item;
			PropertyDescriptorCollection properties = TypeDescriptor.GetProperties(this.item);
			foreach (PropertyDescriptor current in properties) {
				current.AddValueChanged(this.item, new EventHandler(this.OnItemPropertyChanged));
			}
		}

		public override object GetValue(object component) {
			return item;
		}

		private void OnItemPropertyChanged(object sender, EventArgs e) {
			OnValueChanged(item, EventArgs.Empty);
			valueChanged = true;
		}

		public override bool ShouldSerializeValue(object component) {
			return valueChanged;
		}

		public override string DisplayName {
			get {
				return String.Format(CultureInfo.CurrentCulture, "[{0}]", index);
			}
		}

		public override Type PropertyType {
			get {
				return item.GetType();
			}
		}

		/// <summary>
		/// Handlers move from the old element to the new one so the replaced element stops
		/// reporting; replacing the value counts as a change on its own.
		/// </summary>
		public override void SetValue(object component, object value) {
			foreach (PropertyDescriptor current in TypeDescriptor.GetProperties(this.item)) {
				current.RemoveValueChanged(this.item, new EventHandler(this.OnItemPropertyChanged));
			}
			item = value;
			foreach (PropertyDescriptor current in TypeDescriptor.GetProperties(this.item)) {
				current.AddValueChanged(this.item, new EventHandler(this.OnItemPropertyChanged));
			}
			valueChanged = true;
			OnValueChanged(item, EventArgs.Empty);
		}

		public override bool CanResetValue(object component) {
			return false;
		}

		public override Type ComponentType {
			get {
				return item.GetType();
			}
		}

		public override bool IsReadOnly {
			get {
				return false;
			}
		}

		public override TypeConverter Converter {
			get {
				return TypeDescriptor.GetConverter(this.PropertyType);
			}
		}

		public override void ResetValue(object component) {
		}

		/// <summary>
		/// Marks the row so the grid refreshes the parent collection row when this item changes.
		/// </summary>
		protected override void FillAttributes(IList attributeList) {
			base.FillAttributes(attributeList);
			attributeList.Add(new NotifyParentPropertyAttribute(true));
		}

	}

}
