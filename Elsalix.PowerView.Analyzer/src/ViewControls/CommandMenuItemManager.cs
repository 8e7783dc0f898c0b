using System;
using System.ComponentModel;
using System.Threading;
using System.Windows.Forms;


using Elsalix.PowerView.PQ;
using Elsalix.PowerView.Common;

namespace Elsalix.PowerView.Analyzer.ViewControls
{
    /// <summary>
    /// Binds menu items and buttons to a command, with enabled state and text taken from properties
    /// of a notifying settings object.
    /// </summary>
    public class CommandMenuItemManager : MultipleMenuItemsManager
    {
        #region Methods

        private readonly ThreadStart _command;
        private readonly INotifyPropertyChanged _stateProviderInstance;
        private readonly string _enabledPropertyName;
        private readonly string _textPropertyName;

        protected virtual INotifyPropertyChanged StateProviderInstance
        {
            get
            {
                return _stateProviderInstance;
            }
        }

        protected virtual string EnabledPropertyName
        {
            get
            {
                return _enabledPropertyName;
            }
        }

        public string TextPropertyName
        {
            get
            {
                return _textPropertyName;
            }
        }

        /// <summary>
        /// bind the command to <paramref name="stateProviderInstance"/>.Enabled state
        /// </summary>
        public CommandMenuItemManager(ThreadStart methodToExecuteOnClick,
            INotifyPropertyChanged stateProviderInstance, string enabledPropertyName,
            string textPropertyName, params ToolStripItem[] toolStripItems)
            : base(toolStripItems)
        {
            _command = methodToExecuteOnClick;
            _stateProviderInstance = stateProviderInstance;
            _enabledPropertyName = enabledPropertyName;
            _textPropertyName = textPropertyName;

            // Handlers are attached before the first refresh so no change between the two is
            // missed.
            AttachHandlers();

            // Items get their state at once rather than waiting for the first property change.
            UpdateMenuState();
        }

        protected override void Dispose(bool disposing)
        {
            // Detaching stops the settings object from keeping this manager and its items alive
            // after disposal.
            DetachHandlers();

            base.Dispose(disposing);
        }
        #endregion

        #region Handling changed events (Register, Unregister, Handle)
        /// <summary>
        /// Register to events
        /// </summary>
        private void AttachHandlers()
        {
            // Without a state provider no events arrive, and the enabled state is read only once
            // here.
            if (_stateProviderInstance != null)
            {
                _stateProviderInstance.PropertyChanged += _stateProviderInstance_PropertyChanged;
            }
           
        }

        /// <summary>
        /// Unregister events
        /// </summary>
        private void DetachHandlers()
        {
            if (_stateProviderInstance != null)
            {
                _stateProviderInstance.PropertyChanged -= _stateProviderInstance_PropertyChanged;
            }
        }

        /// <summary>
        /// Property changed listener
        /// </summary>
        private void _stateProviderInstance_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            // Only the enabled property triggers a refresh; a change of the text property alone
            // does not update the text.
            if (e.PropertyName == _enabledPropertyName)
            {
                UpdateMenuState();
            }
        }

        /// <summary>
        /// Updates UI state
        /// </summary>
        protected virtual void UpdateMenuState()
        {
            // The property is read by reflection, so it is fetched once for all items.
            bool isEnabled = IsEnabled; //extract once for all
            
            foreach (ToolStripItem item in ToolStripItems)
            {
                if (item is ToolStripMenuItem)
                {
                    ToolStripMenuItem toolMenu = item as ToolStripMenuItem;
                    toolMenu.Enabled = isEnabled;
                    if (_textPropertyName != null)
                    {
                        // A missing or non-string text becomes an empty caption rather than null.
                        toolMenu.Text = PropertyAccessorCache.GetValue(_stateProviderInstance, _textPropertyName) as string ?? "";
                    }
                }
                else if (item is ToolStripButton)
                {
                    ToolStripButton button = item as ToolStripButton;
                    button.Enabled = isEnabled;
                    if (_textPropertyName != null)
                    {
                        button.Text = PropertyAccessorCache.GetValue(_stateProviderInstance, _textPropertyName) as string ?? "";
                    }
                }
            }
        }

        protected bool IsEnabled
        {
            get
            {
                // The enabled property must be a bool; a null value makes the cast throw.
                return (bool)PropertyAccessorCache.GetValue(_stateProviderInstance, _enabledPropertyName);
            }
        }
        #endregion

        protected override void toolStripItem_Click(object sender, EventArgs e)
        {
            // A null command leaves clicks without effect.
            _command?.Invoke();
        }
    }
}
