using System.ComponentModel;
using System.Threading;

namespace Elsalix.PowerView.Reporting.Ralrarel.Resources
{
    /// <summary>
    /// Description looked up in RalrarelFormResources by key; a missing key gives an empty string.
    /// </summary>
    public class CustomDescriptionAttribute : DescriptionAttribute
    {
        private readonly string _description;

        public CustomDescriptionAttribute(string description) : base(description)
        {
            _description = description;
        }

        public override string Description => RalrarelFormResources.ResourceManager.GetString(_description, Thread.CurrentThread.CurrentCulture) ?? "";
    }
}
