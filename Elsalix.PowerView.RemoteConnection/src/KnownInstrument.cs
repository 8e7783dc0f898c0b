/*
 * Describes one remembered instrument as a serializable object with change notification. Every
 * setter goes through Set, which stores the value and raises PropertyChanged only on a real
 * change. Equality and the hash code rest on the serial number alone, so entries with different
 * phone numbers or keys still count as one instrument in sets and lookups.
 */
using System;
using System.ComponentModel;
using Elsalix.PowerView.Presentation.PQProperties;

namespace Elsalix.PowerView.RemoteConnection
{
	/// <summary>
	/// An instrument the user has reached, stored with the connection settings (XML). Two entries
	/// are the same instrument when their serial numbers match.
	/// </summary>
	[Serializable]
	public class KnownInstrument : IKnownInstrument
	{
		private string _serialNumber = "";
		private string _phoneNumber = "";
		private string _secretKey = "";
		/// <summary>
		/// Both dates start at DateTime.MinValue until a real time is stored.
		/// </summary>
		private DateTime _lastSeen = DateTime.MinValue;
		private DateTime _lastSeenRemote = DateTime.MinValue;
		private string _model = "";
		private string _description = "";
		private bool _notify = true;

		public KnownInstrument()
		{
		}

		public KnownInstrument(string serialNumber, string phoneNumber, string secretKey, DateTime lastSeen, DateTime lastSeenRemote, string model, string description)
		{
			// Null arguments become empty strings here, but the property setters store null as
			// given.
			_serialNumber = serialNumber ?? "";
			_phoneNumber = phoneNumber ?? "";
			_secretKey = secretKey ?? "";
			_lastSeen = lastSeen;
			_lastSeenRemote = lastSeenRemote;
			_model = model ?? "";
			_description = description ?? "";
		}

		public string SerialNumber
		{
			get { return _serialNumber; }
			set { Set(ref _serialNumber, value, "SerialNumber"); }
		}

		public string PhoneNumber
		{
			get { return _phoneNumber; }
			set { Set(ref _phoneNumber, value, "PhoneNumber"); }
		}

		/// <summary>
		/// The number the gateway's KEY challenge is answered with.
		/// </summary>
		public string SecretKey
		{
			get { return _secretKey; }
			set { Set(ref _secretKey, value, "SecretKey"); }
		}

		[TypeConverter(typeof(KnownDateOrNever))]
		public DateTime LastSeen
		{
			get { return _lastSeen; }
			set { Set(ref _lastSeen, value, "LastSeen"); }
		}

		[TypeConverter(typeof(KnownDateOrNever))]
		public DateTime LastSeenRemote
		{
			get { return _lastSeenRemote; }
			set { Set(ref _lastSeenRemote, value, "LastSeenRemote"); }
		}

		public string Model
		{
			get { return _model; }
			set { Set(ref _model, value, "Model"); }
		}

		public string Description
		{
			get { return _description; }
			set { Set(ref _description, value, "Description"); }
		}

		/// <summary>
		/// Whether the user is told about new firmware for this instrument.
		/// </summary>
		public bool Notify
		{
			get { return _notify; }
			set { Set(ref _notify, value, "Notify"); }
		}

		public override bool Equals(object obj)
		{
			var other = obj as KnownInstrument;
			// A null serial on both sides also matches, because string == treats two nulls as
			// equal.
			return other != null && other.SerialNumber == SerialNumber;
		}

		public override int GetHashCode()
		{
			// The ?? keeps hashing working after a setter stored null. Null and "" then hash alike
			// but are not Equal, which is allowed.
			return (SerialNumber ?? "").GetHashCode();
		}

		public override string ToString()
		{
			return SerialNumber;
		}

		/// <summary>
		/// NonSerialized on the backing field keeps subscribers out of binary serialization.
		/// </summary>
		[field: NonSerialized]
		public event PropertyChangedEventHandler PropertyChanged;

		private void Set<T>(ref T field, T value, string propertyName)
		{
			// Two arguments select the static object.Equals, which compares strings, DateTime and
			// bool by value after boxing.
			if (Equals(field, value))
			{
				return;
			}

			field = value;
			PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
		}
	}
}
