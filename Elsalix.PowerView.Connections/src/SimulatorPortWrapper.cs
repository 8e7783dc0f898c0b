/*
 * Implements PortWrapper over a .NET Remoting proxy to a simulator. Reads, writes and buffer
 * clears are forwarded to one shared IPQSimulatedHandshake object, which LcdServer creates lazily
 * after loading a remoting configuration file from the application folder. Opening checks only
 * that the parameters name a process and that the proxy can be obtained. Closing only clears a
 * local flag. The same proxy is reused by every instance once created.
 */
using System;
using Elsalix.PowerView.Common;
using SterLcdRemoting;

namespace Elsalix.PowerView.Connections
{
    public class SimulatorPortWrapper : PortWrapper
    {
        private class LcdServer
        {
            /// <summary>
            /// Static, so all wrapper instances share one proxy and one configuration state.
            /// </summary>
            private static IPQSimulatedHandshake _handshake;
            private static bool _configured;

            /// <summary>
            /// The configuration file is loaded at most once. If it is missing,
            /// FileNotFoundException is thrown and _configured stays false, so the next call checks
            /// for the file again.
            /// </summary>
            public static IPQSimulatedHandshake GetInstance()
            {
                if (_handshake == null)
                {
                    if (!_configured)
                    {
                        var dllPath = UserFolders.GetApplicationPath();
                        var configFile = dllPath + "Elsalix.PowerView.Connections.dll.config";

                        if (System.IO.File.Exists(configFile))
                        {
                            System.Runtime.Remoting.RemotingConfiguration.Configure(configFile, false);
                            _configured = true;
                        }
                        else
                        {
                            _configured = false;
                            throw new System.IO.FileNotFoundException("Remoting configuration file not found");
                        }
                    }

                    if (_configured)
                    {
                        _handshake = (IPQSimulatedHandshake) RemotingHelper.GetObject(typeof(IPQSimulatedHandshake));
                    }
                }
                return _handshake;
            }

        }


        protected override byte[] ReadInputBytes()
        {
            // A null result or a null buffer becomes EmptyBuffer, so the caller always gets an
            // array.
            var result = LcdServer.GetInstance().ReadBuffer();
            if (result == null)
            {
                return EmptyBuffer;
            }

            var buffer = result.Buffer;
            if (buffer == null)
            {
                return EmptyBuffer;
            }

            return buffer;
        }

        protected override void ClosePort()
        {
            _open = false;
        }

        private bool _open;

        protected override bool IsOpen => _open;
        protected override void ClearBuffers()
        {
            LcdServer.GetInstance().ClearBuffers();
        }

        protected override bool WriteToPort(byte[] buffer)
        {
            // Reports success whenever the remote call does not throw.
            LcdServer.GetInstance().ExecuteCommand(buffer);
            return true;
        }

        protected override bool OpenDevice(ICommunicationParameters commParameters)
        {
            var lcdSimulatorParameters = commParameters as LcdSimulatorCommunicationParameters;
            
            // A null ProcessName fails the open without contacting the simulator.
            if (lcdSimulatorParameters.ProcessName == null)
            {
                return false;
            }

            try
            {
                // Called only to configure remoting and create the proxy. Any exception, including
                // a missing configuration file, is logged and turns into a failed open.
                LcdServer.GetInstance();
                _open = true;
            }
            catch (Exception e)
            {
                Log.WriteException(this, e);
                _open = false;
            }

            return _open;
        }

        public override int WatchdogTimeMs => 4000;

        /// <summary>
        /// Always reports the single fixed simulator name.
        /// </summary>
        public static string[] GetPortNames()
        {
            return new []{"STER Simulator"};
        }
    }
}
