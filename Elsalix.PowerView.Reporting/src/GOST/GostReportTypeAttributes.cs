/*
 * Provides two attributes whose category and display name are looked up in the reporting
 * resources. Each uses the key given to its constructor and the current thread's culture, and
 * falls back to an empty string when the key has no entry.
 */
using System;
using System.ComponentModel;
using System.Threading;
using Elsalix.PowerView.Reporting.Resources;

namespace Elsalix.PowerView.Reporting.GOST
{
    public class CustomCategoryAttribute : CategoryAttribute
    {
        private readonly string _displayName;

        public CustomCategoryAttribute(string displayName) : base(displayName)
        {
            _displayName = displayName;
        }

        /// <summary>
        /// The value argument is ignored; the lookup always uses the stored key.
        /// </summary>
        protected override string GetLocalizedString(string value)
        {
            return ReportingResources.ResourceManager.GetString(_displayName, Thread.CurrentThread.CurrentCulture) ?? "";
        }
    }
    [AttributeUsage(AttributeTargets.All)]
    public class CustomDisplayNameAttribute : DisplayNameAttribute
    {
        private readonly string _displayName;

        public CustomDisplayNameAttribute(string displayName) : base(displayName)
        {
            _displayName = displayName;
        }


        /// <summary>
        /// The lookup runs on every read, using the culture current at that moment.
        /// </summary>
        public override string DisplayName =>
            ReportingResources.ResourceManager.GetString(_displayName, Thread.CurrentThread.CurrentCulture) ?? "";
    }
}
