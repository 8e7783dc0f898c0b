using System;
using System.IO;
using System.Windows.Forms;
using Elsalix.PowerView.Common;
using Elsalix.PowerView.Connections;
using Elsalix.PowerView.RemoteConnection;
using Elsalix.PowerView.RemoteConnection.Plink;

namespace Elsalix.PowerView.Analyzer
{
    /// <summary>
    /// The main window's tools: the settings dialog, the remote connection listener and its
    /// status window, and the check for a new program version.
    /// </summary>
    public partial class MDIParentForm
    {
        private RemoteConnectionForm _remoteConnectionForm;
        private Elsalix.Updater.BackgroundUpdate _backgroundUpdate;

        partial void AddToolsMenus()
        {
            ToolsMenu.DropDownItems.Add("&Settings...", Properties.Resources.Config, (s, e) => ShowSettings());
            ToolsMenu.DropDownItems.Add("&Remote connection...", Properties.Resources.connected_16, (s, e) => ShowRemoteConnection());
            HelpMenu.DropDownItems.Add("Check for &updates", null, (s, e) => new UpdateProcessor().StartUpdateProcess());
            Shown += (s, e) => CheckForNewVersion();
            Shown += (s, e) => LoadFeed();
        }

        /// <summary>
        /// Opens the settings dialog; a changed connection restarts the listener.
        /// </summary>
        public void ShowSettings()
        {
            if (InvokeRequired)
            {
                BeginInvoke(new Action(ShowSettings));
                return;
            }
            var connection = ViewOptions.Current.Connection;
            var before = new { connection.ConnectionType, connection.SocketPort, connection.EnableUPnP };
            using (var settings = new MainSettings())
            {
                if (settings.ShowDialog(this) != DialogResult.OK) return;
            }
            var after = new { connection.ConnectionType, connection.SocketPort, connection.EnableUPnP };
            var state = connection.TcpManager.State;
            if (!Equals(before, after) && state != TcpManagerState.Idle && state != TcpManagerState.Closed && state != TcpManagerState.Stopped)
            {
                RestartSocket();
            }
        }

        /// <summary>
        /// Closes the remote connection listener and opens it again on the configured port.
        /// </summary>
        public void RestartSocket()
        {
            var tcpManager = ViewOptions.Current.Connection.TcpManager;
            try
            {
                tcpManager.Close();
                tcpManager.OpenAsync();
            }
            catch (Exception ex)
            {
                Log.WriteException(this, ex);
            }
        }

        /// <summary>
        /// The status window of the remote connection: listener, server registration and the
        /// SSH tunnel to the gateway (the ssh program beside PowerView, with its ssh.config).
        /// </summary>
        private void ShowRemoteConnection()
        {
            if (_remoteConnectionForm == null || _remoteConnectionForm.IsDisposed)
            {
                var config = ViewOptions.Current.Connection;
                var status = new RemoteStatusManager(config.TcpManager, new ServerNotifier(config));
                var sshPath = Path.Combine(Path.GetDirectoryName(Application.ExecutablePath) ?? ".", "ssh");
                var plinkManager = new PlinkReconnector(new OpenSSHManager(sshPath, 30000, Log.WriteLine, config.Plink), new RandomPortNumber(), 3);
                _remoteConnectionForm = new RemoteConnectionForm(config, plinkManager, status, new ManagerReconnector(config.TcpManager, 30));
            }
            _remoteConnectionForm.Show();
            _remoteConnectionForm.Activate();
        }

        /// <summary>
        /// Fetches the start page's feed in the background from the address set in the settings;
        /// a changed feed is stored in them, and the start page shows it.
        /// </summary>
        private void LoadFeed()
        {
            var environment = ViewOptions.Current.Environment;
            if (!environment.FetchRssFeedOnStartup || !environment.OverrideRssUrl || string.IsNullOrEmpty(environment.RssUrl)) return;
            var loader = new RssBackgroundLoader(environment.RssUrl);
            loader.RssDownloaded += (s, e) =>
            {
                if (IsDisposed || StartedDisposing) return;
                BeginInvoke(new Action(() =>
                {
                    environment.RssFeed = e.Feed;
                    environment.RssSocial = e.Social;
                }));
            };
            loader.LoadAsync(environment.RssFeed, environment.RssSocial);
        }

        /// <summary>
        /// Asks the update service in the background; a newer version is offered through
        /// NewVersionAvailableNotifier, which respects the notification settings.
        /// </summary>
        private void CheckForNewVersion()
        {
            if (!ViewOptions.Current.Environment.SwVersionNotification.AllowNotifications) return;
            try
            {
                var installed = Elsalix.Updater.UpdateManagerFactory.PowerViewVersionInfo;
                _backgroundUpdate = new Elsalix.Updater.BackgroundUpdate(Elsalix.Updater.UpdateManagerFactory.CreateForPowerView(installed), installed);
                _backgroundUpdate.NewVersionAvailable += (s, e) =>
                {
                    if (IsDisposed || StartedDisposing) return;
                    BeginInvoke(new Action(() => new NewVersionAvailableNotifier(new UpdateProcessor()).Notify(e.Version)));
                };
                _backgroundUpdate.CheckForUpdates();
            }
            catch (Exception ex)
            {
                Log.WriteException(this, ex);
            }
        }
    }
}
