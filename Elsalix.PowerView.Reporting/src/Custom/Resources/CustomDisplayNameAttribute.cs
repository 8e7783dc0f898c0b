/*
 * Attributes that localize property-grid labels. Each one stores a resource key and looks it up in
 * CustomReportResources under the current thread culture when read, so labels follow culture
 * changes. Category and display-name lookups fall back to the key itself when no resource exists;
 * the enum display name falls back to an empty string.
 */
using System;
using System.ComponentModel;
using System.Resources;
using System.Threading;

namespace Elsalix.PowerView.Reporting.Custom.Resources
{
    public class CustomCategoryAttribute : CategoryAttribute
    {
        private readonly string _displayName;

        public CustomCategoryAttribute(string displayName) : base(displayName)
        {
            _displayName = displayName;
        }
        /// <summary>
        /// The value argument is ignored; the stored key is looked up instead.
        /// </summary>
        protected override string GetLocalizedString(string value)
        {
            return CustomReportResources.ResourceManager.GetString(_displayName, Thread.CurrentThread.CurrentCulture) ?? _displayName;
        }
    }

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
            // A missing key yields an empty string rather than the key.
            get => CustomReportResources.ResourceManager.GetString(_displayName, Thread.CurrentThread.CurrentCulture) ?? "";
                  
            set => _displayName = value;
        }
    }

    public class CustomDisplayNameAttribute : DisplayNameAttribute
    {
        private readonly string _displayName;

        public CustomDisplayNameAttribute(string displayName) : base(displayName)
        {
            this._displayName = displayName;
        }

        public override string DisplayName
        {
           get => CustomReportResources.ResourceManager.GetString(_displayName, Thread.CurrentThread.CurrentCulture) ?? _displayName;            
        }
    }
}
