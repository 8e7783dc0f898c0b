/*
 * Describes an instrument known by serial number, phone number, secret key and description, with
 * two last-seen times that use the KnownDateOrNever converter, and with change notification.
 */
using System;
using System.ComponentModel;

namespace Elsalix.PowerView.RemoteConnection
{
	using Elsalix.PowerView.Presentation;
	using Elsalix.PowerView.Presentation.PQProperties;

	public interface IKnownInstrument : INotifyPropertyChanged
	{
		string PhoneNumber { get; set; }
		string SecretKey { get; set; }
		string SerialNumber { get; set; }
		[TypeConverter(typeof(KnownDateOrNever))]
		DateTime LastSeen { get; set; }

		[TypeConverter(typeof(KnownDateOrNever))]
		DateTime LastSeenRemote { get; set; }

		string Description { get; set; }
	}
}
