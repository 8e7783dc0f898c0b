/*
 * Adapts two or three WinForms combo boxes to IConnectionSelector, with the baud-rate box
 * optional. Each property wraps its box in a fresh ComboSelector, or returns a DummySelector when
 * no baud-rate box was given. Selection changes on the connection-type box are forwarded as
 * ConnectionTypeChanged, with the combo box itself as the sender.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;

namespace Elsalix.PowerView.Connections
{
    public class ComboConnectionSelector : IConnectionSelector
    {
        private readonly IContainer _container;
        private readonly ComboBox _cbConnType;
        private readonly ComboBox _cbPortName;
        private readonly ComboBox _cbBaudRates;

        public ComboConnectionSelector(IContainer container, ComboBox connType, ComboBox portName)
            : this(container, connType, portName, null)
        {
        }

        public ComboConnectionSelector(IContainer container, ComboBox connType, ComboBox portName, ComboBox baudRates)
        {
            _container = container;
            _cbConnType = connType;
            _cbPortName = portName;
            _cbBaudRates = baudRates;
            // The constructor subscribes at once, so connType must not be null. No code here ever
            // detaches the handler.
            _cbConnType.SelectedIndexChanged += _cbConnType_SelectedIndexChanged;
        }

        private void _cbConnType_SelectedIndexChanged(object sender, EventArgs e)
        {
            OnConnectionTypeChanged(sender, e);
        }

        #region IConnectionSelector Members

        public virtual IContainer ParentContainer => _container;

        /// <summary>
        /// Each access builds a new wrapper that holds only the box and an option, so callers may
        /// keep or discard it freely.
        /// </summary>
        public virtual IItemSelector ConnectionType => new ComboSelector(_cbConnType);

        public virtual IItemSelector PortName => new ComboSelector(_cbPortName);

        public virtual IItemSelector BaudRate
        {
            get
            {
                if (_cbBaudRates == null)
                {
                    return new DummySelector();
                }
                // SelectMaxValueOnChange makes each new item list select its last entry. That is
                // the highest rate when the list is ascending, as with
                // SerialPortWrapper.GetBaudRates, where it gives 115200.
                return new ComboSelector(_cbBaudRates, ComboSelector.Options.SelectMaxValueOnChange);
            }
        }

        public event EventHandler ConnectionTypeChanged;

        protected virtual void OnConnectionTypeChanged(object sender, EventArgs e)
        {
            ConnectionTypeChanged?.Invoke(sender, e);
        }

        #endregion
    }
}
