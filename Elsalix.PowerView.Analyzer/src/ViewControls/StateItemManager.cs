/*
 * Keeps the checked state of menu items and toolbar buttons in step with a boolean option on an
 * INotifyPropertyChanged object. Construction checks the arguments, subscribes to PropertyChanged
 * and sets the initial checked state, and disposal unsubscribes. A click writes the inverted state
 * through IsStateOn. The items' Checked flags are then updated only when the options object raises
 * PropertyChanged for the bound property. Every notification, whatever property it names, is
 * passed on as ItemStateChanged.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;
using Elsalix.PowerView.Common;

namespace Elsalix.PowerView.Analyzer.ViewControls
{
    public abstract class StateItemManager : MultipleMenuItemsManager
    {
        public delegate void ItemEventHandler(object sender, StateItemArgs args);

        public event ItemEventHandler ItemStateChanged;

        protected abstract bool IsStateOn { get; set; }

        protected virtual INotifyPropertyChanged OptionsInstance { get; }

        protected virtual string PropertyName { get; }

        public StateItemManager(INotifyPropertyChanged optionsInstance, string propertyName, params ToolStripItem[] toolStripItems)
            : base(toolStripItems)
        {
            if (optionsInstance == null || propertyName == null)
            {
                throw new ArgumentNullException();
            }

            OptionsInstance = optionsInstance;
            PropertyName = propertyName;

            // UpdateMenuState reads the abstract IsStateOn, so a derived class's override runs
            // before that class's own constructor body has set its fields.
            AttachHandlers();
            UpdateMenuState();
        }

        protected override void Dispose(bool disposing)
        {
            DetachHandlers();

            base.Dispose(disposing);
        }

        private void AttachHandlers()
        {
            if (OptionsInstance != null)
            {
                OptionsInstance.PropertyChanged += notifyPropertyChanged_PropertyChanged;
            }
        }

        private void DetachHandlers()
        {
            if (OptionsInstance != null)
            {
                OptionsInstance.PropertyChanged -= notifyPropertyChanged_PropertyChanged;
            }
        }

        protected override void toolStripItem_Click(object sender, EventArgs e)
        {
            if (sender is ToolStripMenuItem toolStripMenu)
            {
                // The new value is the inverse of the item's current Checked flag, and other item
                // types are ignored. Checked itself is set later, by the change notification.
                IsStateOn = !toolStripMenu.Checked;
            }
            else if (sender is ToolStripButton toolStripButton)
            {
                IsStateOn = !toolStripButton.Checked;
            }
        }

        protected virtual void notifyPropertyChanged_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            if (e.PropertyName == PropertyName)
            {
                try
                {
                    UpdateMenuState();
                }
                catch (Exception ex)
                {
                    // Errors while refreshing are logged instead of thrown, so a failing property
                    // read does not escape into the code that raised the event.
                    Log.WriteException(this, ex);
                }
            }

            // Raised for every property name, not only the bound one.
            OnItemStateChanged(e.PropertyName);
        }

        protected virtual void UpdateMenuState()
        {
            var isStateOn = IsStateOn;

            foreach (var item in ToolStripItems)
            {
                if (item is ToolStripMenuItem toolStripMenu)
                {
                    toolStripMenu.Checked = isStateOn;
                }
                else if (item is ToolStripButton toolStripButton)
                {
                    toolStripButton.Checked = isStateOn;
                }
            }
        }

        protected virtual void OnItemStateChanged(string propertyName)
        {
            ItemStateChanged?.Invoke(this, new StateItemArgs(propertyName));
        }
    }
}
