/*
 * Connection to an LCD simulator whose port factory returns a SimulatorPortWrapper whatever
 * parameters it is given. A static helper scans the running processes and lists those whose names
 * contain LcdClient as port names.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;

namespace Elsalix.PowerView.Connections
{
    public class LcdServerConnection : InstrumentConnection
    {
        protected override PortWrapper CreateAsyncPort(CommunicationParameters commParams)
        {
            return new SimulatorPortWrapper();
        }

        public LcdServerConnection(LcdSimulatorCommunicationParameters commParams, IInstrumentProperties instModel) : base(commParams, instModel)
        {
        }

        internal static string[] GetPortNames()
        {
            Process[] processes = Process.GetProcesses();  // get list of active processes

            if (processes.Length == 0)
            {
                return new string[0];
            }
            
            List<string> procNames = new List<string>();

            foreach (Process p in processes)
            {
                // The match is case-sensitive, and each matching process adds its name, so two
                // running instances yield the same name twice.
                if (p.ProcessName.Contains("LcdClient")) { procNames.Add(p.ProcessName); }
            }                        

            return procNames.ToArray();
        }
    }
}
