using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using Elsalix.PowerView.Analyzer;
using Elsalix.PowerView.Analyzer.Models;
using Elsalix.PowerView.Connections;
using Elsalix.PowerView.RemoteConnection;
using Elsalix.PowerView.RemoteConnection.Plink;
using Xunit;

namespace PowerView.Tests.RemoteConnection
{
    /// <summary>
    /// The remote connection through the SSH tunnel from this computer (job 18): the status window
    /// listens where the tunnel's remote forward delivers and registers through its local forward;
    /// a failing ssh is retried and reported once with its reason; the user's Disconnect and the
    /// tray menu's Close end the link without an error.
    /// </summary>
    [Collection("WinForms")]
    public class RemoteConnectionTunnelTests
    {
        /// <summary>
        /// Plays the ssh tunnel of the given options: it is up as soon as it is started.
        /// </summary>
        private sealed class Tunnel : IPlinkManager
        {
            public Tunnel(ISSHOptions options) => Options = options;

            public ISSHOptions Options { get; }
            public bool IsConnected { get; private set; }
            public bool IsConnecting => false;
            public bool Ended { get; private set; }

            public void Start()
            {
                ThreadPool.QueueUserWorkItem(state =>
                {
                    IsConnected = true;
                    ConnectedEvent?.Invoke(this, EventArgs.Empty);
                });
            }

            public void TryKillPlink()
            {
                IsConnected = false;
                Ended = true;
            }

            public event EventHandler<EventArgs> IsConnectedChangedEvent;
            public event EventHandler<EventArgs> IsConnectingChangedEvent;
            public event EventHandler<EventArgs> ConnectedEvent;
            public event EventHandler<EventArgs> DisconnectedEvent;
        }

        [Fact]
        public void TunnelCarriesTheListenerAndTheRegistrationAndDisconnectAndTrayCloseEndAllWithoutError()
        {
            var config = new ConnectionOptions { ConnectionType = ConnectionType.laptopPlink, EnableUPnP = false, ServerUrl = "http://pq-server.example/PQ/" };
            var tunnel = new Tunnel(config.Plink);
            var reconnector = new PlinkReconnector(tunnel, new RandomPortNumber(), 3);
            int listeningPort = 0;
            string registrationUrl = null;
            bool disconnected = false;
            var balloons = new List<string>();
            Exception error = null;
            var thread = new Thread(() =>
            {
                var form = new RemoteConnectionForm(config, reconnector, new RemoteStatusManager(config.TcpManager, new ServerNotifier(config)), new ManagerReconnector(config.TcpManager, 30));
                var deadline = DateTime.Now.AddSeconds(30);
                var timer = new System.Windows.Forms.Timer { Interval = 200 };
                timer.Tick += (s, e) =>
                {
                    balloons.AddRange(Application.OpenForms.Cast<Form>().Where(f => f != form).Select(f => f.Text));
                    if (!tunnel.IsConnected)
                    {
                        form.btnConnect.PerformClick();
                    }
                    else if (config.TcpManager.State == TcpManagerState.Listening && !disconnected)
                    {
                        disconnected = true;
                        form.btnConnect.PerformClick();
                    }
                    else if (config.TcpManager.State == TcpManagerState.Listening || DateTime.Now > deadline)
                    {
                        timer.Stop();
                        listeningPort = config.TcpManager.Port;
                        registrationUrl = config.ServerUrlViaConnectionType;
                        var close = (ToolStripMenuItem)typeof(RemoteConnectionForm).GetField("closeToolStripMenuItem", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(form);
                        close.PerformClick();
                    }
                };
                form.Shown += (s, e) => timer.Start();
                // As the program does, an error in the window's events is caught; here it ends the window.
                ThreadExceptionEventHandler caught = (s, e) =>
                {
                    error = e.Exception;
                    Application.ExitThread();
                };
                Application.ThreadException += caught;
                SynchronizationContext.SetSynchronizationContext(new FormThreadContext(form));
                try
                {
                    Application.Run(form);
                }
                finally
                {
                    Application.ThreadException -= caught;
                    form.Dispose();
                    // The tray icon's balloon outlives the window under Mono: it is closed with the window's thread.
                    foreach (var left in Application.OpenForms.Cast<Form>().ToList())
                    {
                        balloons.Add(left.Text);
                        left.Dispose();
                    }
                }
            });
            thread.SetApartmentState(ApartmentState.STA);
            thread.Start();
            Assert.True(thread.Join(60000), "the window did not close from its tray menu");
            Assert.Null(error);
            Assert.True(disconnected);
            Assert.DoesNotContain(Elsalix.PowerView.Presentation.Localization.GetString("RemoteConnectionErrorMsg"), balloons);

            Assert.Equal(tunnel.Options.RemoteForwardDestinationPort, listeningPort);
            Assert.Equal("http://localhost:" + tunnel.Options.LocalForwardListenPort + "/PQ/", registrationUrl);
            Assert.Equal(TcpManagerState.Closed, config.TcpManager.State);
            Assert.True(tunnel.Ended);
        }

        [Fact]
        public void WrongSshHostIsRetriedAndReportedOnce()
        {
            string folder = Path.Combine(Path.GetTempPath(), "ssh-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(folder);
            string ssh = Path.Combine(folder, "ssh");
            File.WriteAllText(ssh, "#!/bin/sh\necho \"$@\" >> starts\necho \"ssh: Could not resolve hostname $8: Name or service not known\" >&2\nsleep 1\nexit 255\n");
            Process.Start("chmod", "+x \"" + ssh + "\"").WaitForExit();
            var tunnel = new PlinkReconnector(new OpenSSHManager(ssh, 30000, (sender, lines) => { }, new OpenSSHOptions { Server = "no-such-host.invalid" }), new RandomPortNumber(), 3);
            int disconnects = 0;
            string reason = null;
            tunnel.DisconnectedEvent += (sender, e) =>
            {
                reason = (e as Elsalix.PowerView.Common.EventArgsExt<string>)?.Value;
                Interlocked.Increment(ref disconnects);
            };
            try
            {
                tunnel.Start();
                Assert.True(SpinWait.SpinUntil(() => disconnects > 0, TimeSpan.FromSeconds(10)));
                Thread.Sleep(1000);
                Assert.Equal(1, disconnects);
                Assert.Equal("ssh: Could not resolve hostname no-such-host.invalid: Name or service not known", reason);
                Assert.False(tunnel.IsConnecting);
                Assert.Equal(3, File.ReadAllLines(Path.Combine(folder, "starts")).Length);
            }
            finally
            {
                tunnel.TryKillPlink();
                Directory.Delete(folder, true);
            }
        }

        [Fact]
        public void TunnelEndedWhileConnectingStartsAgainWithAllItsTries()
        {
            string folder = Path.Combine(Path.GetTempPath(), "ssh-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(folder);
            string ssh = Path.Combine(folder, "ssh");
            // The second start waits for the gateway; every other start fails.
            File.WriteAllText(ssh, "#!/bin/sh\necho \"$@\" >> starts\n[ $(wc -l < starts) -eq 2 ] && exec sleep 30\necho \"ssh: Could not resolve hostname $8: Name or service not known\" >&2\nsleep 1\nexit 255\n");
            Process.Start("chmod", "+x \"" + ssh + "\"").WaitForExit();
            string starts = Path.Combine(folder, "starts");
            var tunnel = new PlinkReconnector(new OpenSSHManager(ssh, 30000, (sender, lines) => { }, new OpenSSHOptions { Server = "no-such-host.invalid" }), new RandomPortNumber(), 3);
            int disconnects = 0;
            tunnel.DisconnectedEvent += (sender, e) => Interlocked.Increment(ref disconnects);
            try
            {
                tunnel.Start();
                Assert.True(SpinWait.SpinUntil(() => File.Exists(starts) && File.ReadAllLines(starts).Length == 2, TimeSpan.FromSeconds(10)));
                tunnel.TryKillPlink();
                Assert.False(tunnel.IsConnecting);
                tunnel.Start();
                Assert.True(SpinWait.SpinUntil(() => disconnects > 0, TimeSpan.FromSeconds(15)));
                Thread.Sleep(1000);
                Assert.Equal(1, disconnects);
                Assert.Equal(5, File.ReadAllLines(starts).Length);
            }
            finally
            {
                tunnel.TryKillPlink();
                Directory.Delete(folder, true);
            }
        }
    }
}
