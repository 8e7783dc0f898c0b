/*
 * Category attribute whose text is looked up in the IEEE 519 main resources by the constructor's
 * key for the current thread culture.
 */
using System.Threading;
using global::Elsalix.PowerView.Reporting.IEEE519.Resources;

namespace Elsalix.PowerView.Reporting.IEEE519
{
    using System.ComponentModel;

    public class CustomCategoryAttribute : CategoryAttribute
    {
        private readonly string _displayName;

        public CustomCategoryAttribute(string displayName) : base(displayName)
        {
            this._displayName = displayName;
        }

        protected override string GetLocalizedString(string value)
        {
            // Uses the stored key rather than the passed value, and falls back to the key itself
            // when no resource exists.
            return IEEE519MainResources.ResourceManager.GetString(this._displayName, Thread.CurrentThread.CurrentCulture) ?? this._displayName;
        }
    }
}
