using System.ComponentModel;
using System.Windows.Forms;
using Elsalix.PowerView.PQ;
using Elsalix.PowerView.Common;

namespace Elsalix.PowerView.Analyzer.ViewControls
{
    /// <summary>
    /// One manager per interval type: its items are checked when that type is filtered and enabled
    /// only when filtering is allowed for it.
    /// </summary>
    public class IntervalTypeMenuItemManager : StateItemManager
    {
        private readonly IntervalType _intervalType;

        public IntervalTypeMenuItemManager(IntervalType intervalType, params ToolStripItem[] toolStripItems)
            : base(SettingsHelper<ViewOptions>.Current.Display, "IntervalTypesToFilter", toolStripItems)
        {
            _intervalType = intervalType;
        }

        protected override void UpdateMenuState()
        {
            var opt = SettingsHelper<ViewOptions>.Current;
            // With no enabling rule set, items default to disabled.
            var isEnabled = opt.Display.ShouldEnableFilteringForIntervalType?.Invoke(_intervalType) ?? false;
            foreach (ToolStripItem item in ToolStripItems)
                if (item.Enabled != isEnabled)
                    item.Enabled = isEnabled;

            base.UpdateMenuState();
        }

        protected override void notifyPropertyChanged_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            // The filter-enabled switch changes availability without touching the filter list, so
            // it is handled here in addition to the base filter property.
            if (e.PropertyName == "IntervalTypeFilteringEnabled")
            {
                UpdateMenuState();
            }

            base.notifyPropertyChanged_PropertyChanged(sender, e);
        }

        protected override bool IsStateOn
        {
            get
            {
                return SettingsHelper<ViewOptions>.Current.Display.ShouldFilter(_intervalType);
            }
            set
            {
                // The setter toggles the type rather than setting the given value, so it relies on
                // being called only to flip the current state.
                SettingsHelper<ViewOptions>.Current.Display.IntervalTypeToggle(_intervalType);
            }
        }
    }
}
