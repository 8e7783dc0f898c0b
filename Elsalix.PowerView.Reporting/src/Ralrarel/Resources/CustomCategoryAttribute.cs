using System.ComponentModel;
using System.Threading;

namespace Elsalix.PowerView.Reporting.Ralrarel.Resources
{
    /// <summary>
    /// Category whose text comes from RalrarelFormResources using the constructor argument as key.
    /// </summary>
    public class CustomCategoryAttribute : CategoryAttribute
    {
        private readonly string _displayName;

        public CustomCategoryAttribute(string displayName) : base(displayName)
        {
            _displayName = displayName;
        }

        /// <summary>
        /// The incoming value is ignored; a missing key gives an empty category rather than the
        /// key.
        /// </summary>
        protected override string GetLocalizedString(string value)
        {
            return RalrarelFormResources.ResourceManager.GetString(_displayName, Thread.CurrentThread.CurrentCulture) ??
                   "";
        }
    }
}
