using System;
using System.ComponentModel;
using System.Linq;
using System.Reflection;
using Elsalix.PowerView.Common;

namespace Elsalix.PowerView.Reporting.Common
{
    /// <summary>
    /// Base of the report settings shown in a property grid: each setter raises PropertyChanged,
    /// and a setting can show or hide another one, or make it read-only, while the grid is open.
    /// </summary>
    public abstract class NotifyReportSettingsBase : NotifyPropertyChangedBase
    {
        /// <summary>
        /// Shows or hides the property in the property grid.
        /// </summary>
        protected void SetBrowsableProperty(string propertyName, bool browsable)
        {
            SetAttributeFlag<BrowsableAttribute>(propertyName, browsable);
        }

        /// <summary>
        /// Makes the property read-only in the property grid, or editable again.
        /// </summary>
        protected void SetReadOnlyProperty(string propertyName, bool readOnly)
        {
            SetAttributeFlag<ReadOnlyAttribute>(propertyName, readOnly);
        }

        /// <summary>
        /// The grid reads the property's attribute, which holds its flag in a private field; the
        /// property must declare the attribute. The attribute is shared by all instances of the type.
        /// </summary>
        private void SetAttributeFlag<TAttribute>(string propertyName, bool value) where TAttribute : Attribute
        {
            PropertyDescriptor descriptor = TypeDescriptor.GetProperties(GetType())[propertyName];
            if (descriptor?.Attributes[typeof(TAttribute)] is TAttribute attribute)
            {
                FieldInfo flag = typeof(TAttribute).GetFields(BindingFlags.Instance | BindingFlags.NonPublic)
                                                   .FirstOrDefault(f => f.FieldType == typeof(bool));
                flag?.SetValue(attribute, value);
            }
        }
    }
}
