/*
 * Wraps a PropertyDescriptor, forwarding value access and metadata to it while replacing
 * DisplayName and Description with resource strings. Each lookup tries a class-specific key
 * (component type name plus display name) and then a generic "Property" key before falling back.
 * Example: type Meter with display name Interval tries "MeterInterval" and then
 * "PropertyInterval". Description uses the same keys with "Description" appended.
 */
using System;
using System.ComponentModel;
using System.Resources;

namespace Elsalix.PowerView.Presentation
{
    public class GlobalizedPropertyDescriptor : PropertyDescriptor
    {
        private PropertyDescriptor basePropertyDescriptor;
        private ResourceManager resourceManager;
        private string baseClassName = "";

        public GlobalizedPropertyDescriptor(PropertyDescriptor basePropertyDescriptor) : base(basePropertyDescriptor)
        {
            this.basePropertyDescriptor = basePropertyDescriptor;
            this.resourceManager = Presentation.Properties.Resources.ResourceManager;
            // Captured once, so keys keep using the component type seen at construction.
            baseClassName = basePropertyDescriptor.ComponentType.Name;
        }

        public override bool CanResetValue(object component)
        {
            return basePropertyDescriptor.CanResetValue(component);
        }

        public override Type ComponentType
        {
            get { return basePropertyDescriptor.ComponentType; }
        }

        public override string DisplayName
        {
            get
            {
                // Keys are built from the wrapped DisplayName, not Name; if neither key exists the
                // wrapped display name is shown unchanged.
                string result = resourceManager.GetString(this.baseClassName + basePropertyDescriptor.DisplayName);

                if (result == null)
                    result = resourceManager.GetString("Property" + basePropertyDescriptor.DisplayName);

                return (result == null) ? basePropertyDescriptor.DisplayName : result;
            }
        }

        public override string Description
        {
            get
            {
                string result = resourceManager.GetString(this.baseClassName + basePropertyDescriptor.DisplayName + "Description");

                if (result == null)
                    result = resourceManager.GetString("Property" + basePropertyDescriptor.DisplayName + "Description");

                // Falls back to a shared "not available" text; if that key is also absent the
                // result is null.
                return (result == null) ? resourceManager.GetString("PropertyDescriptionNotAvailable") : result;
            }
        }

        public override object GetValue(object component)
        {
            return basePropertyDescriptor.GetValue(component);
        }

        public override bool IsReadOnly
        {
            get { return basePropertyDescriptor.IsReadOnly; }
        }

        public override string Name
        {
            get { return basePropertyDescriptor.Name; }
        }

        public override Type PropertyType
        {
            get { return basePropertyDescriptor.PropertyType; }
        }

        public override void ResetValue(object component)
        {
            basePropertyDescriptor.ResetValue(component);
        }

        public override bool ShouldSerializeValue(object component)
        {
            return basePropertyDescriptor.ShouldSerializeValue(component);
        }

        public override void SetValue(object component, object value)
        {
            basePropertyDescriptor.SetValue(component, value);
        }
    }
}
