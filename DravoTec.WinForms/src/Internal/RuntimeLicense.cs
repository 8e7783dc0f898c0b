/*
 * Decodes and checks a runtime component license. A key, read from a stream or passed in, is
 * resolved by LicenseHelper into Base64 data and unpacked field by field according to bit flags.
 * The result is then checked against the trial window, grace period, build date, hardware
 * fingerprint and calling assembly. Two flag sets carry the state: flags records what the key
 * holds and which checks passed, while requestedFlags ends each check holding the reason it
 * stopped, or zero. Validate must run before RefreshStatus, VerifyCaller or the ILicense members
 * reflect the key, and static fields share hardware and deferred-validation state across every
 * instance in the process.
 */
#pragma warning disable 1591

namespace DravoTec.WinForms.Internal
{
    using System;
    using System.ComponentModel;
    using System.Globalization;
    using System.IO;
    using System.Reflection;
    using System.Text;
    using System.Threading;

    using Microsoft.Win32;

	internal sealed partial class RuntimeLicense : License, ILicense
	{
        internal const string PublicKeyToken = "a1878e2052c08dce";
        /// <summary>
        /// Width that ComputeSerial pads both the serial number and its checksum to, and half the
        /// number of digits it appends.
        /// </summary>
        private const int SerialLength = 6;
        private const string SubscriptionKeyPath = "Software\\SysaVo, Inc.\\Subscription";
        /// <summary>
        /// Static, so it is shared by all instances; while true, TickValidation lets only every
        /// fifth call through.
        /// </summary>
        private static bool validationPending;
        private Type licensedType;
        private string licenseKey;
        private LicenseFlags flags;
        /// <summary>
        /// Serves as the outcome of the last check: Validate and RefreshStatus overwrite it with
        /// the single failing reason, or zero once every check passes.
        /// </summary>
        private LicenseFlags requestedFlags;
        private DateTime issueDate;
        private int serialNumber;
        private int trialDays;
        private int graceDays;
        private char editionCode;
        private char platform;
        private string message;
        private LicenseType licenseType;
        private string licenseMessage;
        private string graceMessage;
        /// <summary>
        /// Static, so the hardware fingerprint is compared at most once per process once a
        /// comparison has been accepted; later Validate calls skip it.
        /// </summary>
        private static bool machineChecked;
        private string serialPrefix;
        private string extraData;
        private string hardwareId;
        /// <summary>
        /// Static and never reset, so the every-fifth-call pattern in TickValidation continues
        /// across instances.
        /// </summary>
        private static int validationCounter;
        private string callerKey;
        private string callerAppKey;

        /// <summary>
        /// Chains to the single-argument constructor for defaults, then ORs in any extra flags and
        /// validates through LicenseHelper.Load, since no key source is passed.
        /// </summary>
        public RuntimeLicense
		(
			Type type,
			string key,
			bool strict,
			LicenseFlags licenseFlags
		) : this(type)
		{
			this.licenseKey = key;
            if (licenseFlags != 0) this.requestedFlags |= licenseFlags;
            Validate(strict, null);
        }

		/// <summary>
		/// Defaults describe an unlicensed manual license with a 30-day window until Validate
		/// replaces them from key data.
		/// </summary>
		public RuntimeLicense
		(
			Type type
		)
		{
            this.licensedType = type;
            this.requestedFlags = LicenseFlags.Unlicensed;
			this.trialDays = 30;
            this.editionCode = 'T';
            this.platform = 'T';
            licenseType = LicenseType.Manual;
		}

		/// <summary>
		/// Expects a header block ended by an empty line, with the key text after it; if the stream
		/// ends first or reading throws, no key is set.
		/// </summary>
		public void LoadFromStream(Stream stream)
		{
			StreamReader reader = new StreamReader(stream);
			bool failed = true;
			try
			{
				string line;
				do
				{
					line = reader.ReadLine();
				}
				while (line != null && line.Length != 0);
				// A null line means the end was reached without finding the blank separator line.
				failed = line == null;
			}
			catch
			{
			}

			if (!failed)
			{
				SetLicenseKey(reader.ReadToEnd());
			}
			// Closing the reader also closes the caller's stream.
			reader.Close();
		}
        
		public void SetLicenseKey(string key)
		{
			this.licenseKey = key;
			this.Validate(false, null);
		}

        public override string LicenseKey
		{
			get
			{
				return licenseKey;
			}
		}

        public override void Dispose()
        {
        }

        /// <summary>
        /// Field order in the decoded bytes is fixed: each optional field is read only when its
        /// flag bit is set, so the reads below must match the writer's order exactly or every later
        /// field is misread.
        /// </summary>
        internal void Validate(bool strict, string keySource)
        {
            // Clears values derived from any previous key so a failed or shorter key does not
            // leave stale data behind.
            hardwareId = null;
            callerKey = callerAppKey = null;
            flags |= LicenseFlags.Unlicensed;
            requestedFlags |= LicenseFlags.Verified;
            // With no key, the license stays marked Unlicensed and requestedFlags keeps its
            // Verified bit.
            if (licenseKey == null)
            {
                return;
            }

            bool isEvaluation = false;
            string str;
            // A null keySource takes the LicenseHelper.Load path, which can also report an
            // evaluation key; otherwise the key is checked against the given source.
            if (keySource == null)
            {
                if (!LicenseHelper.Load(licensedType, licenseKey, out str, out isEvaluation, ref requestedFlags))
                {
                    return;
                }
            }
            else if (!LicenseHelper.VerifyKey(keySource, licenseKey, out str, ref requestedFlags))
            {
                return;
            }

            byte[] bytes;
            try
            {
                bytes = Convert.FromBase64String(str);
            }
            catch
            {
                return;
            }
            MemoryStream _keyStream = new MemoryStream(bytes, false);
            BinaryReader _reader = new BinaryReader(_keyStream);
            // The first integer is read only to advance the stream.
            _reader.ReadInt32();
            LicenseFlags previousFlags = flags;
            flags |= (LicenseFlags)_reader.ReadInt32();
            if ((flags & LicenseFlags.Extended) != 0)
            {
                _reader.ReadDouble();
                _reader.ReadInt32();
                _reader.ReadString();
                // Keys declaring a format version above 1 are not parsed further; requestedFlags
                // is set to Extended as the reason.
                int formatVersion = _reader.ReadInt32();
                if (formatVersion > 1)
                {
                    requestedFlags = LicenseFlags.Extended;
                    return;
                }
                // Replaces the flags read above with the second flag word, keeping only the bits
                // that were set before decoding began.
                flags = previousFlags | (LicenseFlags)_reader.ReadInt32();
            }

            // A status key carries only a result code, which becomes requestedFlags directly.
            if ((flags & LicenseFlags.Status) != 0)
            {
                requestedFlags = (LicenseFlags)_reader.ReadInt32();
                return;
            }

            if ((flags & LicenseFlags.Expiration) != 0)
            {
                // Only the date part is kept, so trial arithmetic counts whole days.
                issueDate = PersistenceHelper.ToDateTime(_reader.ReadDouble()).Date;
            }

            if ((flags & LicenseFlags.Serial) != 0)
            {
                serialNumber = _reader.ReadInt32();
            }

            // Without a Days field the trial length is zero, which makes ILicense.Trial false and
            // IsSubscriptionEdition false.
            if ((flags & LicenseFlags.Days) != 0)
            {
                trialDays = _reader.ReadInt32();
            }
            else
            {
                trialDays = 0;
            }

            if ((flags & LicenseFlags.Build) != 0)
            {
                _reader.ReadInt32();
            }

            if ((flags & LicenseFlags.Code) != 0)
            {
                serialPrefix = _reader.ReadString();
            }

            if ((flags & LicenseFlags.Company) != 0)
            {
                _reader.ReadString();
            }

            if ((flags & LicenseFlags.Extra) != 0)
            {
                extraData = _reader.ReadString();
            }

            if ((flags & LicenseFlags.Seats) != 0)
            {
                _reader.ReadInt32();
            }

            if ((flags & LicenseFlags.Kind) != 0)
            {
                string kind = _reader.ReadString();
                // Only the first character of the edition and platform strings is stored; an empty
                // string leaves the default 'T'.
                if (kind != null && kind.Length > 0)
                {
                    editionCode = kind[0];
                }
            }

            // A graceDays of zero or less means IsGraceExpired is always false.
            if ((flags & LicenseFlags.Grace) != 0)
            {
                graceDays = _reader.ReadInt32();
            }
            else
            {
                graceDays = 0;
            }

            if ((flags & LicenseFlags.Reseller) != 0)
            {
                _reader.ReadString();
                _reader.ReadInt32();
            }

            if ((flags & LicenseFlags.Product) != 0)
            {
                _reader.ReadString();
            }

            if ((flags & LicenseFlags.Platform) != 0)
            {
                string platformCode = _reader.ReadString();
                if (platformCode != null && platformCode.Length > 0)
                {
                    platform = platformCode[0];
                }
            }

            if ((flags & LicenseFlags.Machine) != 0)
            {
                hardwareId = _reader.ReadString();
            }

            if ((flags & LicenseFlags.Notes) != 0)
            {
                _reader.ReadString();
            }

            // Without a Mode field the type falls back to Default, replacing the Manual value set
            // by the constructor.
            if ((flags & LicenseFlags.Mode) != 0)
            {
                licenseType = (LicenseType)_reader.ReadInt32();
            }
            else
            {
                licenseType = LicenseType.Default;
            }

            if ((flags & LicenseFlags.Message) != 0)
            {
                licenseMessage = _reader.ReadString();
            }

            if ((flags & LicenseFlags.GraceMessage) != 0)
            {
                graceMessage = _reader.ReadString();
            }

            // Evaluation keys override any decoded trial: 60 days from issueDate, with both bits
            // set so RefreshStatus enforces the window.
            if (isEvaluation)
            {
                trialDays = 60;
                flags |= LicenseFlags.Expiration | LicenseFlags.Days;
            }

            // Decoding succeeded; Restricted and Pending stay set until RefreshStatus clears them.
            requestedFlags = 0;
            flags |= LicenseFlags.Restricted | LicenseFlags.Pending;
            _reader.Close();
            _keyStream.Close();

            // The fingerprint is checked when the caller asks for strict mode or the key requires
            // activation, but only if the key names hardware.
            if ((strict || (flags & LicenseFlags.Activation) != 0) && hardwareId != null)
            {
                if (!machineChecked)
                {
                    if (!HardwareFingerprint.MatchesLicenseVersion(flags, hardwareId, ref requestedFlags))
                    {
                        // A mismatch fails outright in strict mode or for keys without activation;
                        // an activation key instead continues with Validated and Deferred set.
                        if ((flags & LicenseFlags.Activation) == 0 || strict)
                        {
                            requestedFlags |= LicenseFlags.Machine;
                            return;
                        }
                        flags |= LicenseFlags.Validated | LicenseFlags.Deferred;
                    }
                    machineChecked = true;
                }
            }
            else if ((flags & LicenseFlags.Activation) != 0 && hardwareId == null)
            {
                flags |= LicenseFlags.Validated | LicenseFlags.Deferred;
            }

            // Caller restrictions come from the key's extra data and are enforced later by
            // VerifyCaller.
            callerKey = this.GetExtraField("caller");
            callerAppKey = GetExtraField("callerApp");
            RefreshStatus();
        }

        /// <summary>
        /// Runs only when flags already carries Verified; each later check overwrites
        /// requestedFlags and returns, so the first failing check decides the reason.
        /// </summary>
        internal void RefreshStatus()
        {
            if ((flags & LicenseFlags.Verified) == 0)
            {
                return;
            }

            flags &= ~LicenseFlags.Pending;
            bool graceExpired = IsGraceExpired;
            if ((flags & LicenseFlags.Message) != 0)
            {
                message = licenseMessage;
            }
            // When the grace period has run out, the grace message replaces the license message.
            if (graceExpired)
            {
                message = graceMessage;
            }

            // Restricted is lifted unless the license type asks to restrict in the current phase:
            // WithinGrace before the grace period ends, PastGrace after it.
            if (!graceExpired)
            {
                if ((licenseType & LicenseType.WithinGrace) == 0)
                {
                    flags &= ~LicenseFlags.Restricted;
                }
            }
            else if ((licenseType & LicenseType.PastGrace) == 0)
            {
                flags &= ~LicenseFlags.Restricted;
            }

            // Expiry is enforced only when both Expiration and Days are set; subscription editions
            // compare against the build date, others against the trial window.
            if ((flags & (LicenseFlags.Expiration | LicenseFlags.Days)) == (LicenseFlags.Expiration | LicenseFlags.Days))
            {
                bool valid;
                if (IsSubscriptionEdition)
                {
                    valid = IsBuildDateValid();
                }
                else
                {
                    valid = IsWithinTrial(trialDays);
                }
                if (!valid)
                {
                    requestedFlags = LicenseFlags.Expiration;
                    return;
                }
            }

            // A deferred activation ends here with Validated as the reason.
            if ((flags & LicenseFlags.Validated) != 0)
            {
                requestedFlags = LicenseFlags.Validated;
                return;
            }

            flags |= LicenseFlags.Verified;
            requestedFlags = 0;
        }

        /// <summary>
        /// Inclusive at both ends: with days 30, the issue date and the thirtieth day after it both
        /// pass, while any day before issueDate fails.
        /// </summary>
        internal bool IsWithinTrial(int days)
        {
            DateTime today = DateTime.UtcNow.Date;
            return today >= issueDate && today <= issueDate.AddDays(days);
        }

        /// <summary>
        /// Fails for any assembly whose public key token differs from PublicKeyToken.
        /// </summary>
        internal bool IsBuildDateValid()
        {
            Assembly assembly = Assembly.GetExecutingAssembly();
            if (LicenseHelper.GetPublicKeyTokenString(assembly) != PublicKeyToken)
            {
                return false;
            }
            Version version = assembly.GetName().Version;
            // Build date follows the auto-version scheme, with Build as days since the base date
            // and Revision as two-second units; for example Build 100, Revision 300 gives 100 days
            // plus 600 seconds.
            DateTime buildDate = new DateTime(2000, 1, 1).AddDays(version.Build).AddSeconds(version.Revision * 2);
            // Valid when the subscription end, issueDate plus trialDays, is on or after that build
            // date.
            return issueDate.AddDays(trialDays) >= buildDate;
        }

        internal bool IsGraceExpired
        {
            get
            {
                if (graceDays <= 0)
                {
                    return false;
                }
                return !IsWithinTrial(graceDays);
            }
        }

        /// <summary>
        /// Reads a value from extraData stored as key=value pairs separated by semicolons; with
        /// "caller=abc;callerApp=xyz", key "caller" gives "abc" and key "callerApp" gives "xyz".
        /// </summary>
        internal string GetExtraField(string key)
        {
            int pos;
            if (extraData == null)
            {
                pos = -1;
            }
            else
            {
                pos = extraData.IndexOf(String.Format(CultureInfo.InvariantCulture, "{0}=", key));
            }
            int pointer = pos;
            if (pointer == -1)
            {
                return null;
            }

            int semic = extraData.IndexOf(';', pointer);
            if (semic == -1)
            {
                // The last pair has no trailing semicolon, so the value runs to the end of the
                // string.
                semic = extraData.Length;
            }

            // Skips the key and its equals sign to reach the first value character.
            pointer += key.Length + 1;

            string value = extraData.Substring(pointer, semic - pointer);
            return value;
        }

        /// <summary>
        /// A graceDays of -1 always fails; a non-strict call on a key without activation always
        /// succeeds.
        /// </summary>
        internal bool TryActivate(bool strict)
        {
            if (graceDays == -1)
            {
                return false;
            }

            if (!strict && (flags & LicenseFlags.Activation) == 0)
            {
                return true;
            }

            if ((flags & LicenseFlags.Validated) != 0)
            {
                return false;
            }

            // Extended marks an earlier successful activation, so the fingerprint is not compared
            // again.
            if ((flags & LicenseFlags.Extended) != 0)
            {
                return true;
            }

            LicenseFlags tmp = 0;
            if (hardwareId == null ||
                !HardwareFingerprint.MatchesLicenseVersion(flags | LicenseFlags.Activation, hardwareId, ref tmp))
            {
                return false;
            }

            flags |= LicenseFlags.Extended;
            return true;
        }

        /// <summary>
        /// MemberwiseClone makes a shallow copy; string and Type fields are shared with the
        /// original.
        /// </summary>
        internal RuntimeLicense Clone()
        {
            return (RuntimeLicense)this.MemberwiseClone();
        }

        /// <summary>
        /// Works on a clone or on this instance itself; the result is marked valid when the caller
        /// says so or TickValidation allows it, and otherwise only Validated is removed from
        /// requestedFlags.
        /// </summary>
        internal RuntimeLicense GetWritableCopy(bool copy, bool validated)
        {
            RuntimeLicense license;
            if (copy)
            {
                license = Clone();
            }
            else
            {
                license = this;
            }

            if (validated || TickValidation())
            {
                license.MarkValid();
                return license;
            }

            license.requestedFlags &= ~LicenseFlags.Validated;
            return license;
        }

        /// <summary>
        /// True when requestedFlags carries the Validated bit.
        /// </summary>
        internal bool HasSubscriptionFlag()
        {
            return !((requestedFlags & LicenseFlags.Validated) == 0);
        }

        /// <summary>
        /// With validationPending set and the counter starting at 0, calls one to four return false
        /// and the fifth returns true and clears the pending state.
        /// </summary>
        internal bool TickValidation()
        {
            if (!validationPending)
            {
                return true;
            }

            validationCounter++;
            if (validationCounter % 5 != 0)
            {
                return false;
            }

            validationPending = false;
            return true;
        }

        internal void MarkValid()
        {
            flags |= LicenseFlags.Validated;
            requestedFlags |= LicenseFlags.Validated;
        }
        
        internal void ClearFlags()
        {
            flags &= ~LicenseFlags.Validated;
            requestedFlags &= ~LicenseFlags.Validated;
        }

        /// <summary>
        /// Writable so other code can set or clear reasons directly.
        /// </summary>
        internal LicenseFlags RequestedFlags
		{
			get
			{
				return requestedFlags;
			}
            set
			{
				this.requestedFlags = value;
			}
        }
        internal LicenseFlags Flags
		{
			get
			{
				return flags;
			}
            set
			{
				this.flags = value;
			}
        }
        internal static bool ValidationPending
		{
            get
			{
				return validationPending;
			}
            set
			{
                validationPending = value;
			}
        }

        internal void ClearKey()
		{
            licenseKey = null;
        }

        internal char EditionCode
		{
			get
			{
				return editionCode;
			}
        }

        internal char Platform
		{
			get
			{
				return platform;
			}
        }

        /// <summary>
        /// Needs both a non-zero trial length and edition code 'S'; the default edition 'T' never
        /// qualifies.
        /// </summary>
        internal bool IsSubscriptionEdition
		{
			get
			{
				return trialDays != 0 && editionCode == 'S';
			}
        }

        string ILicense.Extra
        {
            get { return extraData; }
        }

        bool ILicense.Trial
        {
            get { return !(trialDays == 0); }
        }

        bool ILicense.Expired
        {
            // Also true before issueDate, since IsWithinTrial rejects dates earlier than the issue
            // date.
            get { return !IsWithinTrial(trialDays); }
        }

        string ILicense.Serial
        {
            get { return ComputeSerial(); }
        }

        string ILicense.Message
        {
            get { return message; }
        }

        /// <summary>
        /// Whole days from today to issueDate plus trialDays: issued ten days ago with 30 trial
        /// days gives 20, and the value goes negative after expiry.
        /// </summary>
        int ILicense.DaysRemaining
        {
            get
            {
                DateTime ck = DateTime.UtcNow.Date;
                DateTime expr = issueDate.AddDays(trialDays);
                TimeSpan next = expr - ck;
                return (int)next.TotalDays;
            }
        }

        /// <summary>
        /// With serial 42 and prefix "AB": serial "000042", checksum 42*13*27*17*65*66 =
        /// 1075134060; pairs of serial digit then checksum digit (read backwards from index 5) give
        /// "AB030105074021".
        /// </summary>
        internal string ComputeSerial()
        {
            CultureInfo culture = CultureInfo.InvariantCulture;
            string serial = serialNumber.ToString(culture).PadLeft(SerialLength, '0');
            // Arithmetic is unchecked by default, so large serial numbers wrap rather than throw
            // before the cast.
            uint checksm = (uint)(serialNumber * 13 * 27 * 17);
            ASCIIEncoding enc = new ASCIIEncoding();
            byte[] es = enc.GetBytes(serialPrefix);
            for (int ix = 0; ix < es.Length; ++ix)
            {
                // A zero byte stops the multiplication early, so only the prefix before it affects
                // the checksum.
                if (es[ix] == 0)
                {
                    break;
                }
                checksm *= es[ix];
            }

            // PadLeft never truncates, so for checksums longer than six digits only the first six
            // characters are used below.
            string cks = checksm.ToString(culture).PadLeft(SerialLength, '0');
            string code0 = serialPrefix;

            // Six passes, each appending one serial digit and one checksum digit, so twelve
            // characters follow the prefix.
            for (int ix = 0, chks = 0; chks < SerialLength * 2; ++ix)
            {
                string s = serial.Substring(ix, 1);
                int length = code0.Length;
                code0 = code0.Insert(length, s);
                ++chks;

                s = cks.Substring(SerialLength - ix - 1, 1);
                length = code0.Length;
                code0 = code0.Insert(length, s);
                ++chks;
            }

            return code0;
        }

        /// <summary>
        /// A callerApp restriction takes precedence and is compared with the entry assembly's
        /// public key token; otherwise a caller restriction is compared with the key LicenseHelper
        /// reports for the callee type.
        /// </summary>
        internal void VerifyCaller(Type calleeType)
        {
            if (!PersistenceHelper.IsNullOrEmpty(callerAppKey))
            {
                string entryKey = LicenseHelper.GetPublicKeyTokenString(Assembly.GetEntryAssembly());
                if (callerAppKey != entryKey)
                {
                    // Mismatches only add CallerMismatch to requestedFlags; the caller must
                    // inspect it.
                    requestedFlags |= LicenseFlags.CallerMismatch;
                }
                return;
            }

            if (PersistenceHelper.IsNullOrEmpty(callerKey))
            {
                return;
            }

            string calleeKey = LicenseHelper.GetCallerLicenseKey(calleeType, null);
            if (callerKey != calleeKey)
            {
                requestedFlags |= LicenseFlags.CallerMismatch;
            }
        }

        /// <summary>
        /// An empty actual value fails without setting a flag; a different non-empty value fails
        /// and adds CallerMismatch.
        /// </summary>
        private bool MatchesExpected(string actual, string expected)
        {
            if (PersistenceHelper.IsNullOrEmpty(actual))
            {
                return false;
            }

            if (actual == expected)
            {
                return true;
            }

            requestedFlags |= LicenseFlags.CallerMismatch;
            return false;
        }

        /// <summary>
        /// Only subscription editions get reminders, and a thread data slot limits them to once per
        /// thread.
        /// </summary>
        internal void ShowReminderIfDue()
        {
            if (!IsSubscriptionEdition)
            {
                return;
            }

            LocalDataStoreSlot s = Thread.GetNamedDataSlot("ELDEVEX.SubscriptionExpired");
            if (Thread.GetData(s) != null)
            {
                return;
            }

            int period = 0;
            int dueTime = ((ILicense)this).DaysRemaining;
            // Once expired, the interval comes from the SUBNAG extra field, defaulting to 1 when
            // missing or not a number.
            if (((ILicense)this).Expired)
            {
                if (!int.TryParse(GetExtraField("SUBNAG"), out period))
                {
                    period = 1;
                }
            }
            else if (dueTime <= 60)
            {
                if (dueTime <= 7)
                {
                    period = 1;
                }
                else if (dueTime <= 30)
                {
                    period = 3;
                }
                else
                {
                    period = 7;
                }
            }

            // With nothing due, the thread slot is left unset, so later calls recompute.
            if (period == 0)
            {
                return;
            }

            bool showReminder = true;
            // The last reminder date is kept per user in the registry, creating the key on first
            // use.
            RegistryKey key = Registry.CurrentUser.OpenSubKey(SubscriptionKeyPath, true);
            if (key == null)
            {
                key = Registry.CurrentUser.CreateSubKey(SubscriptionKeyPath, RegistryKeyPermissionCheck.ReadWriteSubTree);
            }

            object tmp = key.GetValue("LastReminder");
            DateTime lastDate;
            // The stored value is written and parsed with the current culture; an unreadable value
            // simply allows the reminder.
            if (tmp != null && DateTime.TryParse(tmp.ToString(), out lastDate))
            {
                double days = (DateTime.UtcNow.Date - lastDate).TotalDays;
                // With period 3, a reminder two days ago is suppressed; a negative gap, from a
                // date in the future, shows it again.
                if (days < period && days >= 0.0)
                {
                    showReminder = false;
                }
            }

            if (showReminder)
            {
                key.SetValue("LastReminder", DateTime.UtcNow.Date.ToString());
                ShowSubscriptionReminder(dueTime);
            }

            key.Close();
            // Marks this thread as handled whether or not a reminder was shown.
            Thread.SetData(s, true);
        }

        /// <summary>
        /// Loads an assembly from a fixed path under the common program files folder and invokes
        /// its static Show method with the remaining days and the serial from ComputeSerial.
        /// </summary>
        private void ShowSubscriptionReminder(int daysRemaining)
        {
            string commonProgramFiles = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.CommonProgramFiles), "SysaVo\\License Manager\\SysaVo.LicenseManager.exe");
            Assembly lma = Assembly.LoadFile(commonProgramFiles);
            Type luitype = lma.GetType("SysaVo.LicenseManager.SubscriptionDesignTimeUI");
            MethodInfo luimethod = luitype.GetMethod("Show");

            luimethod.Invoke(null, new object[] {
                daysRemaining,
                ((ILicense)this).Serial,
            });
        }
    }
}
