using System.ComponentModel;
using System.Threading;

namespace Elsalix.PowerView.Reporting.Korean.Resources
{
    /// <summary>
    /// Category whose text is looked up in the Korean resources by the key given to the
    /// constructor.
    /// </summary>
    public class CustomCategoryAttribute : CategoryAttribute
    {
        private readonly string _displayName;

        public CustomCategoryAttribute(string displayName) : base(displayName)
        {
            _displayName = displayName;
        }

        protected override string GetLocalizedString(string value)
        {
            // The value passed in is ignored; the stored key is used, and a missing entry gives an
            // empty category name.
            return KoreanResources.ResourceManager.GetString(_displayName, Thread.CurrentThread.CurrentCulture) ?? ""; ;
        }
    }

    /// <summary>
    /// Display name resolved from the Korean resources on every read, so a change of thread culture
    /// shows up without rebuilding the attribute.
    /// </summary>
    public class CustomDisplayNameAttribute : DisplayNameAttribute
    {
        public CustomDisplayNameAttribute(string displayName):base(displayName)
        {
            _displayName = displayName;
        }
        private readonly string _displayName;

        public override string DisplayName
        {
            // A key missing from the Korean resources is looked up in the Korean V2 resources; missing
            // from both, it yields an empty name, not the key itself.
            get { return KoreanResources.ResourceManager.GetString(_displayName, Thread.CurrentThread.CurrentCulture) ?? KoreanV2.Resources.KoreanV2Resources.ResourceManager.GetString(_displayName, Thread.CurrentThread.CurrentCulture) ?? ""; }
        }
    }
}
