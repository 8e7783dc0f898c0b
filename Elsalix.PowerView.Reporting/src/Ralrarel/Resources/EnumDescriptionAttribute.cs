/*
 * Marks an enum field with a resource key, and DisplayName looks the key up in
 * RalrarelFormResources for the current thread culture, giving an empty string when the key is
 * missing.
 */
using System;
using System.ComponentModel;
using System.Threading;

namespace Elsalix.PowerView.Reporting.Ralrarel.Resources
{
    [AttributeUsage(System.AttributeTargets.Field)]
    public class EnumDescriptionAttribute : DisplayNameAttribute
    {
        private readonly string _displayName;

        public EnumDescriptionAttribute(string displayName) : base(displayName)
        {
            _displayName = displayName;
        }

        public override string DisplayName => RalrarelFormResources.ResourceManager.GetString(_displayName, Thread.CurrentThread.CurrentCulture) ?? "";
    }
}
