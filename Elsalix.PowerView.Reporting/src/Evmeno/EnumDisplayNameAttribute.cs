/*
 * Marks enum fields with a display name. The stored string is used as a resource key and resolved
 * against the current thread's culture each time the name is read.
 */
using System;
using System.Threading;
using Elsalix.PowerView.Reporting.Evmeno.Resources;

namespace Elsalix.PowerView.Reporting.Evmeno
{
    [AttributeUsage(AttributeTargets.Field)]
    public class EnumDisplayNameAttribute : Attribute
    {
        private string _displayName;

        public EnumDisplayNameAttribute(string displayName)
        {
            DisplayName = displayName;
        }

        public string DisplayName
        {
            get
            {
                // A missing resource key yields null from the resource manager, which becomes an
                // empty string here so callers never receive null.
                return OSResource.ResourceManager.GetString(_displayName, Thread.CurrentThread.CurrentCulture) ?? "";
            }
            set
            {
                _displayName = value;
            }
        }
    }
}
