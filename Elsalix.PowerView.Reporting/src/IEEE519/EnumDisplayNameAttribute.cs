/*
 * Enum-field attribute that resolves its display name from the IEEE 519 main resources for the
 * current thread culture on every read.
 */
using System.Threading;
using global::Elsalix.PowerView.Reporting.IEEE519.Resources;

namespace Elsalix.PowerView.Reporting.IEEE519
{
    using System;

    [AttributeUsage(AttributeTargets.Field)]
    public class EnumDisplayNameAttribute : Attribute
    {
        private string _displayName;

        public EnumDisplayNameAttribute(string displayName)
        {
            this.DisplayName = displayName;
        }

        public string DisplayName
        {
            get
            {
                // The setter stores the raw key; unlike the other two attributes, a missing
                // resource yields an empty string instead of the key.
                return IEEE519MainResources.ResourceManager.GetString(this._displayName, Thread.CurrentThread.CurrentCulture) ?? "";
            }
            set
            {
                this._displayName = value;
            }
        }
    }
}
