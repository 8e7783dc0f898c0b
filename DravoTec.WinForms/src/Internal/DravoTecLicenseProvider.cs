/*
 * Supplies the component licence to the .NET licensing system and keeps one RuntimeLicense for the
 * whole process. The licence is reloaded through LicenseHelper under a double-checked lock. When a
 * key is needed, it is read from HKEY_CLASSES_ROOT under Licenses, and lookup failures come back
 * as LicenseFlags status values instead of exceptions.
 */
using System;
using System.ComponentModel;
using System.Security;
using Microsoft.Win32;
namespace DravoTec.WinForms.Internal
{
	internal sealed class DravoTecLicenseProvider : LicenseProvider, ILicenseKeyResolver
	{
		private static object syncRoot = new object();

		internal static RuntimeLicense CachedLicense;

		public override License GetLicense(LicenseContext context, Type type, object instance, bool allowExceptions)
		{
			// Reload when nothing is cached, or when the cached licence carries flag y and the
			// call is at design time. The same test is repeated inside the lock so only one thread
			// does the load.
			if (DravoTecLicenseProvider.CachedLicense == null || ((DravoTecLicenseProvider.CachedLicense.Flags & LicenseFlags.y) != 0 && context.UsageMode == LicenseUsageMode.Designtime))
			{
				lock (DravoTecLicenseProvider.syncRoot)
				{
					if (DravoTecLicenseProvider.CachedLicense == null || ((DravoTecLicenseProvider.CachedLicense.Flags & LicenseFlags.y) != 0 && context.UsageMode == LicenseUsageMode.Designtime))
					{
						DravoTecLicenseProvider.CachedLicense = LicenseHelper.GetLicense(context, type, instance, allowExceptions, this);
					}
				}
			}
			else if (context != null && context.UsageMode == LicenseUsageMode.Designtime)
			{
				// At design time a cached licence's key is saved with the context, so the designer
				// can embed it for the type.
				context.SetSavedLicenseKey(type, DravoTecLicenseProvider.CachedLicense.LicenseKey);
			}
			else if ((DravoTecLicenseProvider.CachedLicense.Flags & LicenseFlags.u) != 0)
			{
				RuntimeLicense license = DravoTecLicenseProvider.CachedLicense;
				// Flag aa is set on the existing cached instance before the field is replaced by
				// the copy from GetWritableCopy.
				license.Flags = license.Flags | LicenseFlags.aa;
				DravoTecLicenseProvider.CachedLicense = DravoTecLicenseProvider.CachedLicense.GetWritableCopy(true, false);
			}
			// Every branch reaches this point, so VerifyCaller runs on each call, including cache
			// hits.
			DravoTecLicenseProvider.CachedLicense.VerifyCaller(type);
			return DravoTecLicenseProvider.CachedLicense;
		}

		string ILicenseKeyResolver.ResolveKey(Type type, string key, ref LicenseFlags status)
		{
			// The resource name is built from the type and "License.txt", and the incoming key
			// becomes the registry subkey.
			string path = LicenseHelper.BuildResourceName(type, "License.txt");
			return DravoTecLicenseProvider.ReadRegistryLicense(path, key, type, ref status);
		}

		internal static string ReadRegistryLicense(string name, string subKey, Type type, ref LicenseFlags status)
		{
			// Example: name "N" with subKey "k" opens HKCR\Licenses\N\k, and with a null subKey it
			// opens HKCR\Licenses\N.
			string text = "Licenses\\" + name;
			if (subKey != null)
			{
				text = text + "\\" + subKey;
			}
			RegistryKey registryKey = null;
			try
			{
				registryKey = Registry.ClassesRoot.OpenSubKey(text);
			}
			catch (Exception ex)
			{
				// A failure to open the key sets status ae for a SecurityException and al for any
				// other exception.
				if (ex is SecurityException)
				{
					status = LicenseFlags.ae;
				}
				else
				{
					status = LicenseFlags.al;
				}
				return null;
			}
			if (registryKey == null)
			{
				// A missing key sets status u when a type was given and an otherwise.
				status = (type != null) ? LicenseFlags.u : LicenseFlags.an;
				return null;
			}
			try
			{
				// Reads the key's default value. A non-string value fails the cast and ends in the
				// catch with status an, and an absent value returns null with status am.
				string value = (string)registryKey.GetValue(null);
				registryKey.Close();
				if (value == null)
				{
					status = LicenseFlags.am;
				}
				return value;
			}
			catch
			{
				status = LicenseFlags.an;
				return null;
			}
		}
	}
}
