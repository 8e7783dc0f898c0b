// A property descriptor of a data-provider column: a name and a value type; the value is read from the component.
using System;
using System.ComponentModel;

namespace DravoTec.WinForms.Internal
{
	/// <summary>
	/// Describes one column of a data provider. The value of a row is ReadValue(row); the plain
	/// descriptor gives the row object itself.
	/// </summary>
	public class TypedDescriptor : PropertyDescriptor
	{
		private readonly Type type;

		public TypedDescriptor(string name, Type type)
			: base(name, null)
		{
			this.type = type;
		}

		public Type ColType
		{
			get { return type; }
		}

		public virtual object ReadValue(object component)
		{
			return component;
		}

		public override object GetValue(object component)
		{
			return ReadValue(component);
		}

		public override Type PropertyType { get { return type; } }
		public override Type ComponentType { get { return typeof(object); } }
		public override bool IsReadOnly { get { return true; } }
		public override bool CanResetValue(object component) { return false; }
		public override void ResetValue(object component) { }
		public override void SetValue(object component, object value) { throw new NotSupportedException(); }
		public override bool ShouldSerializeValue(object component) { return false; }
	}
}
