using System;
using System.Diagnostics;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using Xunit;

namespace PowerView.Tests.Updater
{
    /// <summary>
    /// Runs one of the server stand-ins (stubs/, built beside the tests) as its own process on a
    /// free local port, and ends it on Dispose.
    /// </summary>
    internal sealed class StandInServer : IDisposable
    {
        private readonly Process _process;

        public StandInServer(string exeName, Func<int, string> arguments)
        {
            Port = FreePort();
            string exe = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, exeName);
            Assert.True(File.Exists(exe), exe + " is built with the solution (stubs/)");
            bool mono = Type.GetType("Mono.Runtime") != null;
            var start = new ProcessStartInfo(mono ? "mono" : exe, (mono ? "\"" + exe + "\" " : "") + arguments(Port))
            {
                UseShellExecute = false,
                RedirectStandardOutput = true,
                CreateNoWindow = true
            };
            _process = Process.Start(start);
            // The stand-in prints one line once it listens.
            _process.StandardOutput.ReadLine();
            new Thread(() => _process.StandardOutput.ReadToEnd()) { IsBackground = true }.Start();
        }

        public int Port { get; }

        public static int FreePort()
        {
            var listener = new TcpListener(IPAddress.Loopback, 0);
            listener.Start();
            int port = ((IPEndPoint)listener.LocalEndpoint).Port;
            listener.Stop();
            return port;
        }

        public void Dispose()
        {
            if (!_process.HasExited)
            {
                _process.Kill();
            }

            _process.Dispose();
        }
    }
}
