/*
 * Builds a machine fingerprint from the processor ID, the MAC addresses and the physical media
 * serials, read through WMI and the network API. Each instance property fetches its part once,
 * prefixes a label and caches the result. Each lookup swallows exceptions and yields an empty part
 * instead. The static UniqueID creates a throwaway instance on first use, hashes the three
 * labelled parts with HMAC-SHA1 and keeps the hex result for the rest of the process.
 */
using System;
using System.Collections.Generic;
using System.Management;
using System.Net.NetworkInformation;
using System.Security.Cryptography;
using System.Text;

namespace Elsalix.PowerView.Common
{
    public class MachineInfo
    {
        /// <summary>
        /// Cached labelled parts, where null means the part has not been fetched yet.
        /// </summary>
        string _cpuId;
        string _macAddr;
        string _volume;
        /// <summary>
        /// Process-wide cache of the fingerprint, set on the first UniqueID read.
        /// </summary>
        static string _uniqueID;

        // HW

        public string CpuID
        {
            get
            {
                if (_cpuId == null) _cpuId = "CPU: " + GetCPUId();
                return _cpuId;
            }
        }

        private static string GetCPUId()
        {
            try
            {

                var mbs = new ManagementClass("Win32_Processor");
                // Returns the ID of the first processor that exposes a ProcessorId property, so
                // further processors do not affect the result.
                foreach (ManagementObject mo in mbs.GetInstances())
                {
                    PropertyData pd = mo.Properties["ProcessorId"];
                    if (pd != null)
                    {
                        return pd.Value.ToString();
                    }
                }
            }
            catch { } // Any exception => return empty string
            return "";
        }

        public string MacAddress
        {
            get
            {
                if (_macAddr == null) _macAddr = "MAC: " + GetMacAddress();
                return _macAddr;
            }
        }

        private static string GetMacAddress()
        {
            string macAddress = "";
            try
            {
                NetworkInterface[] nics = NetworkInterface.GetAllNetworkInterfaces();
                List<string> MACs = new List<string>();
                foreach (NetworkInterface adapter in nics)
                {
                    PhysicalAddress address = adapter.GetPhysicalAddress();
                    if (address != null)
                    {
                        string mac = address.ToString().Trim();
                        // Skips adapters whose address is empty or begins with twelve zeros.
                        if (!string.IsNullOrEmpty(mac) && !mac.StartsWith("000000000000"))
                            MACs.Add(mac);
                    }
                }
                // For two adapters this gives a result such as "A1B2C3D4E5F6 | 0011223344AA"; with
                // none the result is empty, so MacAddress becomes just "MAC: ".
                macAddress = string.Join(" | ", MACs.ToArray());
            }
            catch
            {
                // ignored
            }

            return macAddress;
        }

        public string Volume
        {
            get
            {
                if (_volume == null) _volume = "VOLUME: " + GetVolumeSerial();
                return _volume;
            }
        }

        private static string GetVolumeSerial()
        {
            StringBuilder sb = new StringBuilder();
            try
            {
                
                ManagementClass mc = new ManagementClass("Win32_PhysicalMedia");
                foreach (ManagementObject mo in mc.GetInstances())
                {
                    // The object's text form is its WMI path, so entries whose path mentions CDROM
                    // are left out.
                    if (!mo.ToString().Contains("CDROM"))
                    {
                        sb.Append(mo.ToString());
                        sb.Append("--");
                        if (mo.Properties["SerialNumber"] != null) sb.Append(mo.Properties["SerialNumber"].Value);
                        // Each kept medium adds "<path>--<serial> | ", which leaves a trailing
                        // separator after the last one.
                        sb.Append(" | ");
                    }
                }
            }
            catch { } // Any exception => make sb value ""
            return sb.ToString();
        }

        public static String UniqueID
        {
            get
            {
                Log.DebugWriteLine("MachineInfo", new string[] { "tic" });
                if (_uniqueID == null)
                {
                    MachineInfo mi = new MachineInfo();
                    _uniqueID = mi.GetUniqueID();
                }
                Log.DebugWriteLine("MachineInfo", new string[] { "tac" });
                return _uniqueID;
            }
        }

        private string GetUniqueID()
        {
            // Order and labels matter: changing the prefixes, the concatenation order or the
            // trailing constant changes every computed ID.
            string key = CpuID + MacAddress + Volume + "MACHINE_ID_SALT_PLACEHOLDER";
            using (HMACSHA1 hmacsha1 = new HMACSHA1())
            {
                // The key is the labelled CPU string itself, including its "CPU: " prefix, and
                // ASCII encoding turns any non-ASCII character into '?'.
                hmacsha1.Key = Encoding.ASCII.GetBytes(CpuID);
                hmacsha1.ComputeHash(Encoding.ASCII.GetBytes(key));
                StringBuilder sb = new StringBuilder();
                // SHA-1 yields 20 bytes, so the ID is 40 uppercase hex characters.
                foreach (byte b in hmacsha1.Hash)
                {
                    sb.Append(b.ToString("X2"));
                }
                return sb.ToString();
            }
        }
    }
}
