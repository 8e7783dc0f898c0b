using System;
using Elsalix.PowerView.Common;

namespace Elsalix.PowerView.Presentation.Commands
{
	public class PropertyChangeCommand : ICommand
	{
		private readonly string _propertyName;
		private readonly string _localizedCommandName;

		private readonly object _instance;
		protected object _newValue;
		protected readonly object _oldValue;

		private readonly bool _setNewValueInExecute;

		/// <summary>
		/// Without a new value, Execute changes nothing: the caller sets the property after building
		/// the command and before executing it, and Execute records the value set.
		/// </summary>
		public PropertyChangeCommand(object instance, string propertyName, string localizedCommandName)
			: this(instance, propertyName, localizedCommandName, null, false)
		{
		}

		public PropertyChangeCommand(object instance, string propertyName, string localizedCommandName, object newValue)
			: this(instance, propertyName, localizedCommandName, newValue, true)
		{
		}

		public PropertyChangeCommand(object instance, string propertyName, string localizedCommandName, object newValue, bool setNewValueInExecute)
		{
			_instance = instance;
			_propertyName = propertyName;
			_localizedCommandName = localizedCommandName;
			_setNewValueInExecute = setNewValueInExecute;

			_newValue = newValue;
			// Old value is captured at construction, so the command must be built before the
			// property is changed.
			_oldValue = PropertyAccessorCache.GetValue(instance, propertyName);
		}

		public virtual string Name
		{
			get { return _localizedCommandName; }
		}

		public bool Execute()
		{
			if (_setNewValueInExecute)
			{
				// Reference comparison: boxed value types or distinct equal strings are never
				// equal here, so this catches only the same object or both null.
				if (_newValue == _oldValue)
				{
					return false;
				}

				PropertyAccessorCache.SetValue(_instance, _propertyName, _newValue);
			}
			else
			{
				_newValue = PropertyAccessorCache.GetValue(_instance, _propertyName);
			}

			return true;
		}

		public void Undo()
		{
			PropertyAccessorCache.SetValue(_instance, _propertyName, _oldValue);
		}

		public void Redo()
		{
			PropertyAccessorCache.SetValue(_instance, _propertyName, _newValue);
		}

		public bool CanUndo
		{
			// Compares the current property value, which may be null, with the old value.
			get { return !Equals(PropertyAccessorCache.GetValue(_instance, _propertyName), _oldValue); }
		}

		public bool CanRedo
		{
			// Compares the current property value, which may be null, with the new value.
			get { return !Equals(PropertyAccessorCache.GetValue(_instance, _propertyName), _newValue); }
		}

	}
}
