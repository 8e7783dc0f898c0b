/*
 * Stores a resource key on an enum field and resolves it, on every read, to a Korean resource
 * string for the current thread's culture.
 */
using System;
using System.Text;

namespace Elsalix.PowerView.Reporting.Korean.Resources
{
    [AttributeUsage(AttributeTargets.Field)]
    public class EnumDisplayNameAttribute : Attribute
    {
        string _displayName;

        public EnumDisplayNameAttribute(string displayName)
        {
            DisplayName = displayName;
        }

        public string DisplayName
        {
            // A key missing from the resources yields an empty string, not the key itself.
            get { return KoreanResources.ResourceManager.GetString(_displayName, System.Threading.Thread.CurrentThread.CurrentCulture) ?? ""; }
            set { _displayName = value; }
        }

    }
}
