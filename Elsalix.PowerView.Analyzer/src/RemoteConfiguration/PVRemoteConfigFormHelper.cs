using System;
using System.Windows.Forms;
using Elsalix.PowerView.Common;
using Elsalix.PowerView.Connections;

namespace Elsalix.PowerView.Analyzer.RemoteConfiguration
{
    /// <summary>
    /// Helper for remote configuration forms.
    /// </summary>
    public class PVRemoteConfigFormHelper
    {
        /// <summary>
        /// Needed in case we have not proper port opened and only want to modify properties
        /// </summary>
        private readonly Control _form;

        /// <summary>
        /// Gets the port.
        /// </summary>
        /// <value>
        /// The port.
        /// </value>
        public PortWrapper Port { get; private set; }

        /// <summary>
        /// Initializes a new instance of the <see cref="PVRemoteConfigFormHelper"/> class.
        /// </summary>
        /// <param name="form"> The form. </param>
        public PVRemoteConfigFormHelper(Control form)
        {
            // The control is kept so that settings can be shown on its UI thread even when no port
            // could be opened.
            _form = form;
        }

        /// <summary>
        /// Determines whether this instance is port ready.
        /// </summary>
        /// <returns>
        /// <c>true</c> if this instance is port ready; otherwise, <c>false</c>.
        /// </returns>
        public bool IsPortReady()
        {
            // False until TryInitPort has assigned a port, and also when the port exists but is
            // not ready.
            return Port != null && Port.ReadyToSendReceive;
        }

        /// <summary>
        /// Tries the init port.
        /// </summary>
        /// <returns></returns>
        public bool TryInitPort()
        {
            try
            {
                // The connection type is read from the current settings on every call, so a
                // changed setting takes effect at the next attempt.
                var parameters = new CommParametersFactory(
                    SettingsHelper<ViewOptions>.Current.Connection.ConnectionType).CreateCommunicationParameters();

                // Any failure while building the parameters or the wrapper is reported as false;
                // Port then keeps its previous value.
                Port = new PortWrapperFactory(parameters).CreatePortWrapper();
            }
            catch (Exception)
            {
                return false;
            }
            // Port is replaced before opening, so after a failed open IsPortReady still returns
            // false for the new port.
            return OpenPort();
        }

        /// <summary>
        /// Opens the port.
        /// </summary>
        /// <returns></returns>
        private bool OpenPort()
        {
            try
            {
                // Open failures are logged and turned into false instead of escaping to the
                // caller.
                Port.Open();
                return Port.ReadyToSendReceive;
            }
            catch (Exception e)
            {
                Log.WriteLine("Unable to open port: " + e);
                return false;
            }
        }

        public void ShowSettings()
        {
            // May be called from a worker thread; the call is queued onto the UI thread and this
            // invocation returns at once.
            if (_form.InvokeRequired)
            {
                _form.BeginInvoke(new Action(ShowSettings));
                return;
            }

            // For both remote RS232 connection types the main form restarts its socket instead of
            // showing the settings dialog.
            if (SettingsHelper<ViewOptions>.Current.Connection.ConnectionType == ConnectionType.Rs232Remote ||
                SettingsHelper<ViewOptions>.Current.Connection.ConnectionType == ConnectionType.Rs232RemoteNew)
            {
                MDIParentForm.MainForm.RestartSocket();
                return;
            }

            // The dialog is modal to the helper's control and is disposed when it closes.
            using (var dlg = new MainSettings())
                dlg.ShowDialog(_form);
        }
    }
}
