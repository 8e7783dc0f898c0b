/*
 * An attribute whose description is a resource key, looked up when read in the current thread's
 * culture.
 */
namespace Elsalix.PowerView.Reporting.IEEE519 {
    using System.ComponentModel;
    using System.Threading;
    using Elsalix.PowerView.Reporting.IEEE519.Resources;

    public class CustomDescriptionAttribute : DescriptionAttribute {
        private readonly string _description;

        public CustomDescriptionAttribute(string description)
            : base(description) {

            _description = description;

        }

        public override string Description {
            get {
                // Falls back to the raw key when the resource lookup returns null.
                return IEEE519Resources.ResourceManager.GetString(_description, Thread.CurrentThread.CurrentCulture) ?? _description;
            }
        }
    }    
}
