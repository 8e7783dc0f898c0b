/*
 * Attaches a resource key to an enum field and resolves it to localized text when read. The getter
 * looks the key up for the current thread's culture. When no resource matches, it returns an empty
 * string, not the key.
 */
using System;
using System.ComponentModel;
using System.Threading;

namespace Elsalix.PowerView.PQ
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
            get
            {
                var disName = Properties.Resources.ResourceManager.GetString(_displayName, Thread.CurrentThread.CurrentCulture);
                if (disName != null) return disName;
                return "";
            }
            set
            {
                _displayName = value;
            }
        }
    }
}
