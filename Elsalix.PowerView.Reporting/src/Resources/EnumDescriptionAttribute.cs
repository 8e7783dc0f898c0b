/*
 * Display-name attribute that treats its constructor text as a resource key and resolves it from
 * ReportingResources in the current thread culture on every read.
 */
using System;
using System.ComponentModel;
using System.Threading;

namespace Elsalix.PowerView.Reporting.Resources
{
    [AttributeUsage(AttributeTargets.All)]
    public class EnumDescriptionAttribute : DisplayNameAttribute
    {
        private readonly string _displayName;

        public EnumDescriptionAttribute(string displayName) : base(displayName)
        {
            _displayName = displayName;
        }

        public override string DisplayName
        {
            get
            {
                // A missing resource entry gives an empty string, never the key itself.
                return ReportingResources.ResourceManager.GetString(_displayName, Thread.CurrentThread.CurrentCulture) ?? "";
            }
        }
    }
}
