// The questions the chart asks its licence: is it valid, its flags, its message and the text of its key.
using System;

namespace DravoTec.WinForms.Internal
{
	internal sealed partial class RuntimeLicense
	{
		/// <summary>The decoded text of the key, or null when the key does not decode.</summary>
		internal string GetKeyText()
		{
			if (licenseKey == null)
				return null;
			string text;
			bool alternate;
			LicenseFlags status = 0;
			return LicenseHelper.Load(licensedType, licenseKey, out text, out alternate, ref status) ? text : null;
		}

		/// <summary>True when nothing is requested of the user and the licence is neither invalid nor expired.</summary>
		internal bool IsValid()
		{
			return IsValid(false);
		}

		/// <summary>As IsValid(); strict also counts a licence that carries a message as not valid.</summary>
		internal bool IsValid(bool strict)
		{
			if (requestedFlags != 0)
				return false;
			if ((flags & (LicenseFlags.Invalid | LicenseFlags.Expired | LicenseFlags.Unlicensed)) != 0)
				return false;
			return !strict || message == null;
		}

		internal LicenseFlags GetFlags()
		{
			return flags;
		}

		/// <summary>The licence's own message band text, or null.</summary>
		internal string GetCustomMessage()
		{
			return message;
		}

		/// <summary>True when the licence waits for activation, so a click on the chart asks for it.</summary>
		internal bool b()
		{
			return (requestedFlags & LicenseFlags.Activation) != 0;
		}
	}
}
