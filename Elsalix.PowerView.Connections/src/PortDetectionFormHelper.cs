/*
 * Keeps a connection dialog's port list current. It fills the connection-type selector with
 * localized names, then reloads port names whenever the type changes and every two seconds on a
 * WinForms timer. Each reload assigns ReadyToConnect, which raises ReadyToConnectChanged: true
 * when ports were found, false when only a placeholder entry is shown. The selected type is
 * recovered from the selector's localized text through the same naming method.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.Linq;
using Elsalix.PowerView.Common;
using Elsalix.PowerView.Connections.Resources;

namespace Elsalix.PowerView.Connections
{
    public class PortDetectionFormHelper
    {
        private readonly IConnectionSelector _view;
        private readonly System.Windows.Forms.Timer _portQueryTimer;
        private bool _readyToConnect;

        public PortDetectionFormHelper(IConnectionSelector view)
        {
            _view = view;
            // With a ComboSelector behind the view, this assignment also selects the first type,
            // which LoadPortNames below then reads.
            _view.ConnectionType.Items = GetConnectionTypes().Select(GetLocalizedName);
            _view.ConnectionTypeChanged += _view_ConnectionTypeChanged;

            LoadPortNames();

            // Passing the parent container adds the timer to it, so the timer is disposed with the
            // form's components. Its ticks arrive on the UI thread.
            _portQueryTimer = new System.Windows.Forms.Timer(view.ParentContainer)
            {
                Interval = 2000 //2s
            };
            _portQueryTimer.Tick += _portQueryTimer_Tick;
            _portQueryTimer.Start();
        }

        private void _view_ConnectionTypeChanged(object sender, EventArgs e)
        {
            LoadPortNames();
        }

        private void _portQueryTimer_Tick(object sender, EventArgs e)
        {
            if (_portQueryTimer.Enabled)
            {
                LoadPortNames();
            }
        }

        private IEnumerable<ConnectionType> GetConnectionTypes()
        {
            return GetConnTypesInternal();
        }

        /// <summary>
        /// Subclasses can override this to offer more types; the base list is Serial and
        /// UsbToSerial.
        /// </summary>
        protected virtual IEnumerable<ConnectionType> GetConnTypesInternal()
        {
            return new[] { ConnectionType.Serial, ConnectionType.UsbToSerial };
        }

        private string GetLocalizedName(ConnectionType cType)
        {
            switch (cType)
            {
                case ConnectionType.Serial:
                    return Resources.Resources.ConnectionTypeSerial;
                case ConnectionType.UsbToSerial:
                    return Resources.Resources.ConnectionTypeUsbToSerial;
                case ConnectionType.LcdSimulator:
                    return Resources.Resources.ConnectionTypeLcdSimulator;
                // All types without their own resource string share this one unknown name.
                default:
                    return Resources.Resources.ConnectionTypeUnknown;
            }
        }

        private void LoadPortNames()
        {
            // Starts empty so a failed lookup falls through to the no-ports branch.
            var portNames = new string[] { };
            try
            {
                portNames = CommunicationParameters.GetPortNames(SelectedConnectionType);
            }
            catch
            {
                Log.WriteLine("Load port names failed.");
            }
            if (portNames.Any())
            {
                // With a ComboSelector, reassigning identical items would clear the list and
                // reselect the first entry, undoing the user's choice on every two-second poll.
                if (!_view.PortName.Items.HasSameItemsAs(portNames))
                {
                    _view.PortName.Items = portNames;
                }
                // Assigned on every successful poll, so ReadyToConnectChanged fires every two
                // seconds even when the value has not changed.
                ReadyToConnect = true;
            }
            else
            {
                // Shows a single placeholder text in place of real ports; with a ComboSelector,
                // that text is also selected.
                _view.PortName.Items = Resources.Resources.NoPortsFound.FromSingleItem();
                ReadyToConnect = false;
            }
        }

        #region public members

        public bool ReadyToConnect
        {
            get => _readyToConnect;
            // Raises the event on every assignment without comparing it to the old value.
            set
            {
                _readyToConnect = value;
                OnReadyToConnectChanged(EventArgs.Empty);
            }
        }

        /// <summary>
        /// Starts or stops only the periodic poll; a change of connection type still reloads ports
        /// while polling is disabled.
        /// </summary>
        public bool Enabled
        {
            get => _portQueryTimer.Enabled;
            set
            {
                if (value)
                {
                    _portQueryTimer.Start();
                }
                else
                {
                    _portQueryTimer.Stop();
                }
            }
        }

        [DebuggerStepThrough]
        protected virtual void OnReadyToConnectChanged(EventArgs e)
        {
            ReadyToConnectChanged?.Invoke(this, e);
        }

        [Description("Raised when ReadyToConnectChanged.")]
        public event EventHandler ReadyToConnectChanged;

        public ConnectionType SelectedConnectionType
        {
            // Maps the selected localized text back to the enum, using the same GetLocalizedName
            // that filled the list.
            get => EnumHelper<ConnectionType>.ParseLocalized(_view.ConnectionType.SelectedItem, GetLocalizedName);
            set => _view.ConnectionType.SelectedItem = GetLocalizedName(value);
        }

        #endregion
    }
}
