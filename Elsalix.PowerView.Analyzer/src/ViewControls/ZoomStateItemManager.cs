using System.ComponentModel;
using System.Windows.Forms;

namespace Elsalix.PowerView.Analyzer.ViewControls
{
    /// <summary>
    /// provide property name which triggers notifyPropertychanded event
    /// </summary>
    public class StateItemArgs
    {
        public readonly string PropertyName;
        
        public StateItemArgs(string propertyName)
        {
            PropertyName = propertyName;
        }
    }

    /// <summary>
    /// Zoom items only follow the boolean option: it enables or disables them instead of checking
    /// them.
    /// </summary>
    public class ZoomStateItemManager : StateItemManager
    {
        public ZoomStateItemManager(INotifyPropertyChanged optionsInstance, string propertyName, params ToolStripItem[] toolStripItems)
            : base(optionsInstance, propertyName, toolStripItems)
        {
        }

        protected override void UpdateMenuState()
        {
            bool isOn = IsStateOn;
            foreach (ToolStripItem item in ToolStripItems)
                item.Enabled = isOn;
        }

        protected override bool IsStateOn
        {
            get
            {
                // The option named by PropertyName must be a bool; a null or other type makes this
                // cast throw.
                return (bool)Common.PropertyAccessorCache.GetValue(OptionsInstance, PropertyName);
            }
            set
            {
                // Writing goes back into the options object, so its own change notification drives
                // the next menu refresh.
                Common.PropertyAccessorCache.SetValue(OptionsInstance, PropertyName, value);
            }
        }
    }
}
