/*
 * Shows an object in a property grid with each of its properties wrapped in
 * GlobalizedPropertyDescriptor, while all other type information comes from the default
 * TypeDescriptor lookup.
 */
using System;
using System.ComponentModel;

namespace Elsalix.PowerView.Presentation
{
    /// <summary>
    /// Base of the objects shown in a property grid: their properties are handed out wrapped in
    /// GlobalizedPropertyDescriptor, so names and descriptions come from the resources.
    /// </summary>
    public class GlobalizedObject : ICustomTypeDescriptor
    {
        private PropertyDescriptorCollection _globalizedProps;

        public PropertyDescriptorCollection GetProperties(Attribute[] attributes)
        {
            // The wrapped set is built once and cached, so the attributes filter of the first call
            // decides it, and later calls return the same collection whatever they pass.
            if (_globalizedProps == null)
            {
                // Passing true skips this object's own ICustomTypeDescriptor, which would
                // otherwise call back into GetProperties without end.
                PropertyDescriptorCollection baseProps = TypeDescriptor.GetProperties(this, attributes, true);
                _globalizedProps = new PropertyDescriptorCollection(null);
                foreach (PropertyDescriptor prop in baseProps)
                {
                    _globalizedProps.Add(new GlobalizedPropertyDescriptor(prop));
                }
            }
            return _globalizedProps;
        }

        public PropertyDescriptorCollection GetProperties()
        {
            return GetProperties(null);
        }

        /// <summary>
        /// The remaining members pass true for the same reason and return the plain descriptions.
        /// </summary>
        public AttributeCollection GetAttributes() { return TypeDescriptor.GetAttributes(this, true); }
        public string GetClassName() { return TypeDescriptor.GetClassName(this, true); }
        public string GetComponentName() { return TypeDescriptor.GetComponentName(this, true); }
        public TypeConverter GetConverter() { return TypeDescriptor.GetConverter(this, true); }
        public EventDescriptor GetDefaultEvent() { return TypeDescriptor.GetDefaultEvent(this, true); }
        public PropertyDescriptor GetDefaultProperty() { return TypeDescriptor.GetDefaultProperty(this, true); }
        public object GetEditor(Type editorBaseType) { return TypeDescriptor.GetEditor(this, editorBaseType, true); }
        public EventDescriptorCollection GetEvents(Attribute[] attributes) { return TypeDescriptor.GetEvents(this, attributes, true); }
        public EventDescriptorCollection GetEvents() { return TypeDescriptor.GetEvents(this, true); }
        /// <summary>
        /// The object itself owns every property, wrapped or not.
        /// </summary>
        public object GetPropertyOwner(PropertyDescriptor pd) { return this; }
    }
}
