/*
 * Display-name attribute whose text is looked up in the IEEE 519 main resources by the
 * constructor's key for the current thread culture.
 */
using System.Threading;
using Elsalix.PowerView.Reporting.IEEE519.Resources;

namespace Elsalix.PowerView.Reporting.IEEE519
{
    using System.ComponentModel;

    public class CustomDisplayNameAttribute : DisplayNameAttribute
    {
        private readonly string _displayName;

        public CustomDisplayNameAttribute(string displayName) : base(displayName)
        {
            this._displayName = displayName;
        }

        public override string DisplayName
        {
            get
            {
                // Falls back to the raw key when the resource lookup returns null.
                return IEEE519MainResources.ResourceManager.GetString(this._displayName, Thread.CurrentThread.CurrentCulture) ?? this._displayName;
            }
        }
    }
}
