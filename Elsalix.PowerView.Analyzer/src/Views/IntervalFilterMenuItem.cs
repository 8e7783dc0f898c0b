using System;
using System.Text;
using Elsalix.PowerView.PQ;
using System.Windows.Forms;
using System.Drawing;
using Elsalix.PowerView.Analyzer.Properties;
using Elsalix.PowerView.Common;
using Elsalix.PowerView.Presentation;

namespace Elsalix.PowerView.Analyzer.Views {
    /// <summary>
    /// Command that switches the display filter for one interval type, such as Min, Max or Avg.
    /// </summary>
    class IntervalFilterMenuItem : DynamicMenuItem {
        readonly IntervalType _intervalType;
        readonly Func<IntervalType, bool> _shouldEnable;

        public override MenuGroupType MenuGroupType {
            get { return MenuGroupType.Chart; }
        }

        public override string MenuItemText {
            get {
                // The enum name is used as the localization key.
                return Localization.GetString(EnumHelper<IntervalType>.ToString(_intervalType));
            }
        }

        public override Image MenuItemImage {
            get {
                switch(_intervalType) {
                    case IntervalType.RmsMin:
                        return Resources.IpMin;
                    case IntervalType.RmsMax:
                        return Resources.IpMax;
                    // Any interval type other than Min or Max uses the Avg icon.
                    default:
                        return Resources.IpAvg;
                }
            }
        }

        /// <summary>
        /// Clicking asks the view settings to enable this interval type. The settings decide the
        /// resulting filter state.
        /// </summary>
        protected override void MenuItemClickedEventHandler(object sender, EventArgs e) {
            SettingsHelper<ViewOptions>.Current.Display.IntervalTypeEnable(this._intervalType);
        }

        protected override ToolStripItem GetToolbarItem(bool enabled) {
            // The enabled argument passed in is ignored. Enablement always comes from the delegate
            // given for this interval type.
            enabled = this._shouldEnable(this._intervalType);
            var item = base.GetToolbarItem(enabled);
            var checkable = item as ToolStripButton;
            if(checkable != null) {
                // The checked state is taken from the current view settings, so rebuilt items show
                // the active filter.
                checkable.Checked = SettingsHelper<ViewOptions>.Current.Display.ShouldFilter(this._intervalType);
            }
            return item;
        }

        protected override ToolStripItem GetMenuItem(bool enabled) {
            enabled = this._shouldEnable(this._intervalType);

            var item = base.GetMenuItem(enabled);
            var checkable = item as ToolStripMenuItem;
            if(checkable != null) {
                checkable.Checked = SettingsHelper<ViewOptions>.Current.Display.ShouldFilter(this._intervalType);
            }
            return item;
        }




        public IntervalFilterMenuItem(IntervalType intervalType, Func<IntervalType, bool> shouldEnable) {
            this._intervalType = intervalType;
            this._shouldEnable = shouldEnable;
        }

    }
}
