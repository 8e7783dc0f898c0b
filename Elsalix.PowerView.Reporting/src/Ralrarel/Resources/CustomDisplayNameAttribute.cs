using System.ComponentModel;
using System.Threading;

namespace Elsalix.PowerView.Reporting.Ralrarel.Resources
{
    /// <summary>
    /// Display name looked up in RalrarelFormResources by key; a missing key yields an empty label,
    /// not the key.
    /// </summary>
    public class CustomDisplayNameAttribute : DisplayNameAttribute
    {
        private readonly string _displayName;

        public CustomDisplayNameAttribute(string displayName) : base(displayName)
        {
            _displayName = displayName;
        }

        public override string DisplayName => RalrarelFormResources.ResourceManager.GetString(_displayName, Thread.CurrentThread.CurrentCulture) ?? "";
    }
}
