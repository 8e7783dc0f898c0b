/*
 * Builds a machine identifier from WMI data and compares it with a licensed identifier.
 * System.Management is loaded by reflection, so it is never referenced at compile time.
 * GetHardwareId runs four queries in a fixed order into one StringBuilder, ending each value with
 * '?'. The network-adapter MAC list is closed by an extra '?', and the empty field this creates
 * splits MACs from the remaining fields. MatchesLicenseVersion accepts when any MAC is shared;
 * otherwise it compares the later fields in order and records the first mismatch in bits of status
 * from bit 20 up.
 */
using System;
using System.Collections;
using System.Globalization;
using System.Reflection;
using System.Text;
namespace DravoTec.WinForms.Internal
{
	internal struct HardwareFingerprint
	{
		/// <summary>
		/// Carries per-row state between RunQuery and a callback. The callback sets
		/// IsVirtualMachine to skip the current row, or sets Value, which RunQuery returns.
		/// </summary>
		private class QueryEventArgs : EventArgs
		{
			internal HardwareFingerprint.WmiObjectWrapper ManagementObject;

			internal bool IsVirtualMachine;

			internal object Value;
		}

		[DefaultMember("Item")]
		private class WmiObjectWrapper
		{
			/// <summary>
			/// Resolved on first construction and kept in a static field shared by all wrappers.
			/// </summary>
			private static Type managementObjectType;

			private object instance;

			public WmiObjectWrapper(object managementObject)
			{
				if (HardwareFingerprint.WmiObjectWrapper.managementObjectType == null)
				{
					Assembly assembly = Assembly.Load("System.Management, Version=2.0.0.0, Culture=neutral, PublicKeyToken=b03f5f7f11d50a3a");
					HardwareFingerprint.WmiObjectWrapper.managementObjectType = assembly.GetType("System.Management.ManagementObject");
				}
				// A null argument creates an empty ManagementObject instead of wrapping one.
				this.instance = ((managementObject != null) ? managementObject : Activator.CreateInstance(HardwareFingerprint.WmiObjectWrapper.managementObjectType, null));
			}

			public object GetProperty(string name)
			{
				// Reflection call to the "Item" indexer, the same as managementObject[name].
				return HardwareFingerprint.WmiObjectWrapper.managementObjectType.InvokeMember("Item", BindingFlags.GetProperty | BindingFlags.Instance | BindingFlags.Public, null, this.instance, new object[1]
				{
					name
				});
			}
		}

		private class WmiSearcher : IDisposable
		{
			private static Type searcherType;

			private object searcher;

			public WmiSearcher(string scope, string query)
			{
				if (HardwareFingerprint.WmiSearcher.searcherType == null)
				{
					Assembly assembly = Assembly.Load("System.Management, Version=2.0.0.0, Culture=neutral, PublicKeyToken=b03f5f7f11d50a3a");
					HardwareFingerprint.WmiSearcher.searcherType = assembly.GetType("System.Management.ManagementObjectSearcher");
				}
				this.searcher = Activator.CreateInstance(HardwareFingerprint.WmiSearcher.searcherType, scope, query);
			}

			public IEnumerable EnumerateResults()
			{
				// Get is called once per enumeration, and each result is wrapped lazily as it is
				// yielded.
				IEnumerable results = (IEnumerable)HardwareFingerprint.WmiSearcher.searcherType.InvokeMember("Get", BindingFlags.InvokeMethod | BindingFlags.Public | BindingFlags.Instance, null, this.searcher, null);
				foreach (object result in results)
				{
					yield return new HardwareFingerprint.WmiObjectWrapper(result);
				}
			}

			public void Dispose()
			{
				((IDisposable)this.searcher).Dispose();
			}
		}

		/// <summary>
		/// Values are 0, 1 and 2 and are tested as bits, so EnumerateAll and TrimValues can be
		/// combined.
		/// </summary>
		private enum QueryOptions
		{
			None,
			EnumerateAll,
			TrimValues
		}

		private delegate void QueryCallback(HardwareFingerprint.QueryEventArgs e);

		/// <summary>
		/// '?' is appended even when reading or casting fails, so each property always contributes
		/// exactly one field. A null value appends nothing, and with TrimValues it throws inside
		/// the try, leaving just "?".
		/// </summary>
		private static void AppendProperty(HardwareFingerprint.WmiObjectWrapper item, string name, StringBuilder builder, HardwareFingerprint.QueryOptions options)
		{
			try
			{
				string value = (string)item.GetProperty(name);
				if ((options & HardwareFingerprint.QueryOptions.TrimValues) != HardwareFingerprint.QueryOptions.None)
				{
					value = value.Trim();
				}
				builder.Append(value);
			}
			catch
			{
			}
			builder.Append("?");
		}

		/// <summary>
		/// Queries root\cimv2 and reuses one args object for every row. Rows the callback marks are
		/// skipped. Without EnumerateAll only the first accepted row is written, and the result is
		/// args.Value as last set by the callback, or null when there is no callback.
		/// </summary>
		private static object RunQuery(string query, string firstProperty, string secondProperty, StringBuilder builder, HardwareFingerprint.QueryOptions options, HardwareFingerprint.QueryCallback callback)
		{
			HardwareFingerprint.WmiSearcher searcher = new HardwareFingerprint.WmiSearcher("root\\cimv2", query);
			HardwareFingerprint.QueryEventArgs args = null;
			if (callback != null)
			{
				args = new HardwareFingerprint.QueryEventArgs();
			}
			foreach (HardwareFingerprint.WmiObjectWrapper item in searcher.EnumerateResults())
			{
				if (callback != null)
				{
					args.ManagementObject = item;
					callback(args);
					if (args.IsVirtualMachine)
					{
						continue;
					}
				}
				HardwareFingerprint.AppendProperty(item, firstProperty, builder, options);
				if (secondProperty != null)
				{
					HardwareFingerprint.AppendProperty(item, secondProperty, builder, options);
				}
				if ((options & HardwareFingerprint.QueryOptions.EnumerateAll) == HardwareFingerprint.QueryOptions.None)
				{
					break;
				}
			}
			if ((options & HardwareFingerprint.QueryOptions.EnumerateAll) != HardwareFingerprint.QueryOptions.None)
			{
				// Example: accepted adapters with MACs A and B give "A?B??". The trailing empty
				// field is the separator MatchesLicenseVersion looks for.
				builder.Append("?");
			}
			searcher.Dispose();
			if (callback == null)
			{
				return null;
			}
			return args.Value;
		}

		private static void CheckNetworkAdapter(HardwareFingerprint.QueryEventArgs e)
		{
			string manufacturer;
			string macAddress;
			try
			{
				manufacturer = (string)e.ManagementObject.GetProperty("Manufacturer");
				macAddress = (string)e.ManagementObject.GetProperty("MACAddress");
			}
			catch
			{
				e.IsVirtualMachine = true;
				return;
			}
			// A row is skipped when its manufacturer or MAC is empty or null, when the
			// manufacturer starts with "VMware", or when reading either property throws.
			e.IsVirtualMachine = (manufacturer == null || manufacturer.Length == 0 || macAddress == null || macAddress.Length == 0 || manufacturer.StartsWith("VMware"));
		}

		private static void CaptureWindowsDirectory(HardwareFingerprint.QueryEventArgs e)
		{
			try
			{
				// Value stays null when the property is missing or is not a string, so the disk
				// query is then left out.
				e.Value = (string)e.ManagementObject.GetProperty("WindowsDirectory");
			}
			catch
			{
			}
		}

		internal static string GetWebTag()
		{
			return "Web";
		}

		internal static string GetHardwareId()
		{
			StringBuilder stringBuilder = new StringBuilder();
			string windowsDirectory = null;
			try
			{
				// The query order fixes the field order that MatchesLicenseVersion compares by
				// position, so reordering would stop matching identifiers built in the old order.
				HardwareFingerprint.RunQuery("select MACAddress,Manufacturer from win32_networkadapter where Manufacturer<>'Microsoft'", "MACAddress", null, stringBuilder, HardwareFingerprint.QueryOptions.EnumerateAll, new HardwareFingerprint.QueryCallback(HardwareFingerprint.CheckNetworkAdapter));
				HardwareFingerprint.RunQuery("select Manufacturer,Model from win32_computersystem", "Manufacturer", "Model", stringBuilder, HardwareFingerprint.QueryOptions.TrimValues, null);
				windowsDirectory = (string)HardwareFingerprint.RunQuery("select WindowsDirectory,SerialNumber,InstallDate from win32_operatingsystem", "SerialNumber", "InstallDate", stringBuilder, HardwareFingerprint.QueryOptions.None, new HardwareFingerprint.QueryCallback(HardwareFingerprint.CaptureWindowsDirectory));
				if (windowsDirectory != null)
				{
					// Uses the first two characters of the Windows directory, for example
					// "C:\Windows" gives Name='C:'. DriveType=3 selects local fixed disks. A
					// shorter directory string throws and reaches the catch, which returns null.
					string query = string.Format(CultureInfo.CurrentCulture, "select VolumeSerialNumber from win32_logicaldisk where DriveType=3 and Name='{0}{1}'", windowsDirectory[0], windowsDirectory[1]);
					HardwareFingerprint.RunQuery(query, "VolumeSerialNumber", null, stringBuilder, HardwareFingerprint.QueryOptions.None, null);
				}
				return stringBuilder.ToString();
			}
			catch
			{
				return null;
			}
		}

		internal static bool MatchesLicenseVersion(LicenseFlags flags, string licensedId, ref LicenseFlags status)
		{
			string currentId;
			// Flag s selects the fixed "Web" tag instead of the hardware identifier.
			if ((flags & LicenseFlags.s) == 0)
			{
				currentId = HardwareFingerprint.GetHardwareId();
			}
			else
			{
				currentId = HardwareFingerprint.GetWebTag();
			}
			if (currentId == null)
			{
				// When the hardware identifier cannot be built, the result is accepted unless flag
				// t is set.
				return (flags & LicenseFlags.t) == 0;
			}
			if (currentId == licensedId)
			{
				return true;
			}
			string[] licensedParts = licensedId.Split(new char[]
			{
				'?'
			});
			string[] currentParts = currentId.Split(new char[]
			{
				'?'
			});
			// The count drops one trailing empty element left by a final '?'. Example: "A?B??M?X?"
			// splits into six elements, and the empty last one gives a count of 5.
			int licensedCount = licensedParts.Length - 1;
			if (licensedParts[licensedCount].Length != 0)
			{
				licensedCount++;
			}
			int currentCount = currentParts.Length - 1;
			if (currentParts[currentCount].Length != 0)
			{
				currentCount++;
			}
			// The separator is the index of the first empty field, 2 in the example. It stays 0
			// when there is none, which skips the MAC comparison and starts the positional
			// comparison at index 1.
			int licensedSeparator = 0;
			for (int i = 0; i < licensedCount; i++)
			{
				if (licensedParts[i].Length == 0)
				{
					licensedSeparator = i;
					break;
				}
			}
			int currentSeparator = 0;
			for (int i = 0; i < currentCount; i++)
			{
				if (currentParts[i].Length == 0)
				{
					currentSeparator = i;
					break;
				}
			}
			// Any MAC present in both identifiers accepts at once.
			for (int i = 0; i < licensedSeparator; i++)
			{
				string part = licensedParts[i];
				for (int j = 0; j < currentSeparator; j++)
				{
					if (part == currentParts[j])
					{
						return true;
					}
				}
			}
			// Fields after the separator are compared pairwise and case-insensitively, up to the
			// shorter list. The first mismatch at position p sets bit 19+p of status, so a
			// first-field mismatch sets 1<<20, and returns false.
			int position = 1;
			int licensedIndex = licensedSeparator + 1;
			int currentIndex = currentSeparator + 1;
			while (licensedIndex < licensedCount && currentIndex < currentCount)
			{
				if (string.Compare(licensedParts[licensedIndex], currentParts[currentIndex], true, CultureInfo.InvariantCulture) != 0)
				{
					status = (LicenseFlags)((int)status | position << 20);
					return false;
				}
				licensedIndex++;
				currentIndex++;
				position++;
			}
			return true;
		}
	}
}
