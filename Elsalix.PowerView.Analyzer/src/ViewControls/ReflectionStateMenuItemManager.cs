/*
 * Binds menu and toolbar items to a boolean option that is read and written by name through
 * PropertyAccessorCache, with an optional second boolean property that enables or disables the
 * items. The base class keeps the checked state in step. This class adds the enable rule, which it
 * applies once at construction and again whenever the named enable property changes. For the
 * ChartShowSameQuantityInMultiplePanes option, the items are enabled only when ChartOptionsVisible
 * and ChartShowDataInMultiplePanes are both true.
 */
using System.ComponentModel;
using System.Windows.Forms;
using Elsalix.PowerView.Common;

namespace Elsalix.PowerView.Analyzer.ViewControls
{
    public class ReflectionStateMenuItemManager : StateItemManager
    {        
        private readonly string _propertyEnabledName;

        protected override bool IsStateOn
        {
            // The value is unboxed as bool, so the named property must be boolean; a null or
            // non-bool value throws.
            get { return (bool)PropertyAccessorCache.GetValue(OptionsInstance, PropertyName); }
            set { PropertyAccessorCache.SetValue(OptionsInstance, PropertyName, value); }
        }

        public ReflectionStateMenuItemManager(INotifyPropertyChanged optionsInstance, string propertyName, params ToolStripItem[] toolStripItems)
            : base(optionsInstance, propertyName, toolStripItems)
        {
        }
        public ReflectionStateMenuItemManager(INotifyPropertyChanged optionsInstance, string propertyName, string propertyEnabledName, params ToolStripItem[] toolStripItems)
            : this(optionsInstance, propertyName, toolStripItems)
        {
            _propertyEnabledName = propertyEnabledName;

            //We need to update the visibility of the item on a creation, since this class may be
            //created after the visibility property was changed.
            EnableOrDisableItems();
        }

        private void EnableOrDisableItems()
        {
            //No support yet for a nested property names.
            var isEnabled = (bool)PropertyAccessorCache.GetValue(OptionsInstance, _propertyEnabledName);

            foreach (var item in ToolStripItems)
            {
                //Special case for 'Chart Show Same Quantity In Multiple Panes'
                if (PropertyName == nameof(DisplayViewOptions.ChartShowSameQuantityInMultiplePanes))
                {
                    var visible = (bool)PropertyAccessorCache.GetValue(OptionsInstance, nameof(DisplayViewOptions.ChartOptionsVisible));
                    var showDataInMultiplePanes = (bool)PropertyAccessorCache.GetValue(OptionsInstance, nameof(DisplayViewOptions.ChartShowDataInMultiplePanes));
                    item.Enabled = visible && showDataInMultiplePanes;
                }
                else item.Enabled = isEnabled;
            }
        }

        protected override void notifyPropertyChanged_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            // Changes to the enable property are handled here and never reach the base handler, so
            // they neither refresh the checked state nor raise ItemStateChanged.
            if (e.PropertyName == _propertyEnabledName && _propertyEnabledName != null)
            {
                EnableOrDisableItems();
            }
            else base.notifyPropertyChanged_PropertyChanged(sender, e);
        }
    }
}
