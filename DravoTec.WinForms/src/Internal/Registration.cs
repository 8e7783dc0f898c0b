/*
 * RsaSigner wraps an RSA provider that signs SHA-1 hashes and verifies Base64 data and signatures,
 * and LicenseHelper uses it to check license keys made of an id line and a signature line split by
 * CRLF. The public key XML for a check is read by name from a shared resource set, which
 * SetResourceSet supplies. GetLicense returns a saved runtime key if one exists, otherwise asks
 * the license provider, as an ILicenseKeyResolver, for a key, retrying at runtime with the public
 * key token of the first calling assembly outside the licensed type's own. Keys whose text names a
 * caller are accepted only when that caller's token was used to resolve them.
 */
using System;
using System.Security;
using System.Security.Cryptography;
using System.Reflection;
using System.Resources;
using System.Globalization;
using System.Diagnostics;
using System.IO;
using System.Text;
using System.ComponentModel;

namespace DravoTec.WinForms.Internal
{

internal sealed class RsaSigner: IDisposable
{
	const string signaturePrefix = "__##cfx__";
	RSACryptoServiceProvider rsa;

	internal static string KeyContainerName = "SysaVo_DravoTec";
	/// <summary>
	/// Decides which provider InitializeProvider tries first; when false, a default provider is
	/// tried before the named machine-store container.
	/// </summary>
	static bool DualMachineKeyStores = false;

	// --- Static private methods

	static RSACryptoServiceProvider InitializeProvider ()
	{
		// These parameters name a container in the machine key store and are used only in one of
		// the two attempts.
		CspParameters cspParams = new CspParameters ();
		cspParams.KeyContainerName = KeyContainerName;
		cspParams.Flags = CspProviderFlags.UseMachineKeyStore;

		RSACryptoServiceProvider provider;
		if (DualMachineKeyStores)
		{
			try
			{
				provider = new RSACryptoServiceProvider (cspParams);
			}
			catch
			{
				try
				{
					provider = new RSACryptoServiceProvider ();
				}
				catch
				{
					// Null is returned only when both construction attempts throw.
					return null;
				}
			}
		}
		else
		{
			try
			{
				provider = new RSACryptoServiceProvider ();
			}
			catch
			{
				try
				{
					provider = new RSACryptoServiceProvider (cspParams);
				}
				catch
				{
					return null;
				}
			}
		}

		try
		{
			// Keeps key material imported into a named container from staying in the store once
			// the provider is released; providers that refuse the setting are returned anyway.
			provider.PersistKeyInCsp = false;
		}
		catch
		{}

		return provider;
	}

	static string LoadKey (string xmlFileName)
	{
		StreamReader reader = File.OpenText (xmlFileName);
		string contents = reader.ReadToEnd ();
		reader.Close ();

		return contents;
	}

	/// <summary>
	/// Imports a key from its XML form, either public-only or full pair, and returns null when the
	/// import throws.
	/// </summary>
	static RSACryptoServiceProvider BuildProvider (string properties)
	{
		RSACryptoServiceProvider newProvider = InitializeProvider ();

		try
		{
			newProvider.FromXmlString (properties);
			return newProvider;
		}
		catch
		{
			return null;
		}
	}

	static RSACryptoServiceProvider BuildFromFile (string filename)
	{
		string xmlString = LoadKey (filename);
		return BuildProvider (xmlString);
	}

	/// <summary>
	/// Writes the public-only XML first and then the full key pair; File.CreateText replaces any
	/// existing files.
	/// </summary>
	static void WriteKeys (RSACryptoServiceProvider rsa, string filenamePublic, string filenamePrivate)
	{
		StreamWriter writer = File.CreateText (filenamePublic);
		writer.Write (rsa.ToXmlString (false));
		writer.Close ();

		writer = File.CreateText (filenamePrivate);
		writer.Write (rsa.ToXmlString (true));
		writer.Close ();
	}

	// --- Interface
	public void Dispose ()
	{
		// Clears the provider's key data and drops the reference, so a second call does nothing.
		if (rsa != null)
		{
			rsa.Clear ();
			rsa = null;
		}
	}

	public RsaSigner ()
	{
		rsa = InitializeProvider ();
	}

	public RsaSigner (string filename)
	{
		rsa = BuildFromFile (filename);
	}

	public RsaSigner (string properties, int hasPrivate)
	{
		rsa = BuildProvider (properties);
	}

	public void	SaveKeys (string filenamePublic, string filenamePrivate)
	{
		WriteKeys (rsa, filenamePublic, filenamePrivate);
	}

	/// <summary>
	/// Signs the SHA-1 hash of the data; with includeData the output is Base64 data, CRLF, Base64
	/// signature, the same layout SplitKey parses into id and signature.
	/// </summary>
	public string SignToBase64 (byte[] data, bool includeData)
	{
		SHA1CryptoServiceProvider hash = new SHA1CryptoServiceProvider ();
		byte[] sigBytes = rsa.SignData (data, hash);

		StringWriter output = new StringWriter (CultureInfo.CurrentCulture);
		string sigString = Convert.ToBase64String (sigBytes);
		if (includeData)
		{
			output.Write (Convert.ToBase64String (data));
			output.Write ("\r\n");
		}
		output.Write (sigString);
		output.Close ();
		hash.Clear ();
		return output.ToString ();
	}

	public string SignStream (Stream inputStream, bool includeData)
	{
		// The whole stream is read from position 0 regardless of its current position.
		int inputSize = (int)inputStream.Length;
		byte[] inputBuffer = new byte[inputSize];

		inputStream.Position = 0;
		inputStream.Read (inputBuffer, 0, inputSize);

		return SignToBase64 (inputBuffer, includeData);
	}

	/// <summary>
	/// Both arguments must be Base64; on failure status gets the reason, such as invalidEncoding
	/// for bad Base64 or invalidSignature when the hash does not match.
	/// </summary>
	public bool Verify (string data, string signature, ref LicenseFlags status)
	{
		byte[] dataBytes, sigBytes;
		try
		{
			dataBytes = Convert.FromBase64String (data);
			sigBytes = Convert.FromBase64String (signature);
		}
		catch
		{
			status = LicenseFlags.invalidEncoding;
			return false;
		}

		SHA1CryptoServiceProvider hash;

		try
		{
		    hash = new SHA1CryptoServiceProvider ();
		}
		catch
		{
			status = LicenseFlags.invalidSigAlg;
			return false;
		}

		// With no provider the result stays false and status is left as the caller passed it.
		bool result = false;
		if (rsa != null)
		{
			try
			{
				byte[] hashedBytes = hash.ComputeHash (dataBytes);
				if (rsa.VerifyHash (hashedBytes, null, sigBytes))
				{
					result = true;
				}
				else
				{
					status = LicenseFlags.invalidSignature;
				}
			}
			catch
			{
				status = LicenseFlags.verifyFailed;
			}
		}
		hash.Clear ();
		return result;
	}
}


internal struct LicenseHelper
{
	/// <summary>
	/// One resource set is shared by every lookup in this helper.
	/// </summary>
	private static ResourceSet	_resourceSet;
	internal	 const string	EOL = "\r\n";

	internal static string GetPublicKeyTokenString (Assembly assembly)
	{
		if (assembly == null)
			return null;
		
		try
		{
			AssemblyName name =  assembly.GetName();
			byte[] pkt = name.GetPublicKeyToken();
			if (pkt == null) 
				return null;

			StringBuilder sb = new StringBuilder(pkt.Length);
			for(int i = 0; i < pkt.Length; i++)
				sb.Append(pkt[i].ToString("x2", CultureInfo.InvariantCulture));

			return sb.ToString();
		}
		catch(SecurityException)
		{
			string fullname = assembly.FullName;
			const string key = "PublicKeyToken=";
			int i, j;

			if ((i = fullname.IndexOf (key)) == -1)
				return null;

			i += key.Length;
			if ((j = fullname.IndexOf (',', i)) == -1)
				j = fullname.Length;

			return fullname.Substring (i, j - i);
		}
	}

	/// <summary>
	/// Finds a constructor of type on the stack, skips the frames that follow it from the type's
	/// own assembly, and then looks at the callers further out. With expectedKey null it returns
	/// the first such caller's token, or null if that caller has none; otherwise it skips callers
	/// without a token and returns only a token equal to expectedKey. Returns null when no
	/// constructor of type is on the stack.
	/// </summary>
	internal static string GetCallerLicenseKey (Type type, string expectedKey)
	{
		StackTrace stack = new StackTrace ();
		for (int i = 0;  i < stack.FrameCount;  ++i)
		{
			MethodBase mb = stack.GetFrame (i).GetMethod ();

			if (!mb.DeclaringType.Equals (type))
				continue;

			if (!mb.IsConstructor)
				continue;

			Assembly owner = mb.DeclaringType.Assembly;
			++i;
			while (i < stack.FrameCount && stack.GetFrame (i).GetMethod ().DeclaringType.Assembly == owner)
				++i;

			for ( ;  i < stack.FrameCount;  ++i)
			{
				Assembly caller = stack.GetFrame (i).GetMethod ().DeclaringType.Assembly;
				string callerKey = LicenseHelper.GetPublicKeyTokenString (caller);
				if (callerKey == null)
				{
					if (expectedKey == null)
						return null;
					continue;
				}

				if (expectedKey == null || expectedKey == callerKey)
					return callerKey;
			}
		}

		return null;
	}

	public static RuntimeLicense GetLicense (LicenseContext context, Type type, object data, bool canOverride, 
		LicenseProvider licenseProvider)
	{
		bool resolveKey;
		bool runtime = false;
		LicenseUsageMode designTime = LicenseUsageMode.Runtime;
		string key = null;
		string callerKey = null;
		RuntimeLicense newLicense = null;

		if (context != null)
			designTime = context.UsageMode;

		// At design time the key is always resolved afresh; otherwise a key saved in the context
		// is used first.
		resolveKey = designTime == LicenseUsageMode.Designtime;
		if (!resolveKey)
		{
			if (context != null && Assembly.GetEntryAssembly () != null)
				key = context.GetSavedLicenseKey (type, null);

			if (key != null)
				return new RuntimeLicense (type, key, false, 0);

			// Only Runtime mode enables the retry with the caller's token below.
			runtime = designTime == LicenseUsageMode.Runtime;
			resolveKey = true;
		}

		LicenseFlags status = 0;
		// The license provider must implement ILicenseKeyResolver, or the cast throws.
		ILicenseKeyResolver licenseSource = (ILicenseKeyResolver)licenseProvider;
		key = licenseSource.ResolveKey (type, null, ref status);

		if (key == null && runtime)
		{
			callerKey = LicenseHelper.GetCallerLicenseKey (type, null);
			if (callerKey != null)
				key = licenseSource.ResolveKey (type, callerKey, ref status);
		}

		if (key != null)
		{
			newLicense = new RuntimeLicense (type, key, resolveKey, 0);

			// A key resolved through a caller must name that caller in its text, e.g. token abc123
			// needs "caller=abc123"; it is then flagged callerBound and its key is cleared.
			if (callerKey != null)
			{
				string boundText = newLicense.GetKeyText ();
				if (boundText == null || boundText.IndexOf ("caller=" + callerKey) == -1)
					return null;

				newLicense.Flags = newLicense.Flags | LicenseFlags.callerBound;
				newLicense.ClearKey ();
				return newLicense;
			}

			// A key that names a caller is refused when it was resolved without one.
			string keyText = newLicense.GetKeyText ();
			if (keyText != null && keyText.IndexOf ("caller=") != -1)
				return null;

			if (designTime == LicenseUsageMode.Runtime && (newLicense.Flags & LicenseFlags.callerRequired) != 0
				&& LicenseHelper.GetCallerLicenseKey (type, "") == null)
				newLicense = null;

			// Design-time keys are saved into the context, so a later runtime lookup can find them
			// through GetSavedLicenseKey.
			if (context != null && designTime == LicenseUsageMode.Designtime)
			{
				context.SetSavedLicenseKey (type, key);
				if (newLicense != null)
					newLicense.ShowReminderIfDue ();
			}

			if (newLicense != null)
				return newLicense;
		}

		// When no license is found, callers that cannot override get null instead of a
		// LicenseException.
		if (!canOverride)
			return null;
	
		string dm = "Design Time";
		if (designTime != LicenseUsageMode.Designtime)
			dm = "Run Time";

		throw new LicenseException(type, data, "Couldn't get " + dm + " license for '" + type.FullName + "'");
	}

	public static void SetResourceSet (ResourceSet resourceSet)
	{
		_resourceSet = resourceSet;
	}

	public static object GetResourceObject (string name)
	{
		if (_resourceSet == null)
			return null;

		return _resourceSet.GetObject (name);
	}

	/// <summary>
	/// Builds the resource name from the type: with exactly one ProductNameAttribute, namespace N
	/// and product text P give "N.P.key", otherwise the full type name is used, e.g. "N.T.key", and
	/// a null type leaves key unchanged.
	/// </summary>
	public static string BuildResourceName (Type objectType, string key)
	{
		string name;

		if (objectType == null)
			name = key;
		else
		{
			object[] ct = objectType.GetCustomAttributes (typeof (ProductNameAttribute), true);
			if (ct == null || ct.Length != 1)
				name = objectType.FullName + "." + key;
			else
			{
				ProductNameAttribute li = (ProductNameAttribute)ct[0];
				name = objectType.Namespace + "." + li.GetText () + "." + key;
			}
		}

		return (string)GetResourceObject (name);
	}

	private static bool VerifyWithKey (string registerClient, string id, string signature, ref LicenseFlags status)
	{
		RsaSigner crypt = new RsaSigner (registerClient, 0);
		bool result = crypt.Verify (id, signature, ref status);
		crypt.Dispose ();
		return result;
	}

	/// <summary>
	/// registerClient is the public key XML; key is split into id and signature before checking.
	/// </summary>
	internal static bool VerifyKey (string registerClient, string key, out string id, ref LicenseFlags status)
	{
		string signature;
		SplitKey (key, out id, out signature);
		return VerifyWithKey (registerClient, id, signature, ref status);
	}

	/// <summary>
	/// Tries the product's key resource first and, only when that fails with invalidSignature,
	/// resets the status, sets alternate and tries the alternate key resource. A key with no CRLF
	/// has no signature and fails at once with missingLicense.
	/// </summary>
	internal static bool Load(Type objectType, string testkey, out string id, out bool alternate, ref LicenseFlags exeption)
	{
		string signature;

		alternate = false;
		SplitKey (testkey, out id, out signature);
		if (signature == null)
		{
			exeption = LicenseFlags.missingLicense;
			return false;
		}

		string name = "License.xml";
		if (UseJavaLicenseFile)
			name = "LicenseJava.xml";

		bool success = VerifyWithKey (BuildResourceName (objectType, name), id, signature, ref exeption);
		if (success)
			return true;
		if (exeption != LicenseFlags.invalidSignature)
			return false;

		exeption = 0;
		alternate = true;
		success = VerifyWithKey (BuildResourceName (null, "SysaVo.AlternateLicense.xml"), id, signature, ref exeption);
		return success;
	}

	/// <summary>
	/// For example "id\r\nsig" gives id "id" and signature "sig"; the two EOL characters are
	/// skipped, and a key without EOL becomes the whole id with a null signature.
	/// </summary>
	private static void SplitKey (string key, out string id, out string signature)
	{
		int pivot = key.IndexOf (EOL);
		id = pivot < 0 ? key : key.Substring (0, pivot);
		string sig;
		if (pivot >= 0)
			sig = key.Substring (pivot + 2);
		else
			sig = null;
		signature = sig;
	}

	/// <summary>
	/// Makes Load read LicenseJava.xml instead of License.xml.
	/// </summary>
	internal static bool UseJavaLicenseFile = false;
}


}
