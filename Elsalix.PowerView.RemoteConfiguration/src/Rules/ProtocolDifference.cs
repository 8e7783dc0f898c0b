/*
 * Pairs a property change with the protocol it came from, so that protocol can be read back from
 * each difference.
 */
using System.Collections.Generic;
using Elsalix.PowerView.RemoteConfiguration.Parser;
using Elsalix.PowerView.Presentation;

namespace Elsalix.PowerView.RemoteConfiguration.Rules
{
	public class ProtocolDifference : PropertyDifference
	{
		readonly IRemoteProtocol _protocol;

		public IRemoteProtocol Protocol { get { return _protocol; } }

		public ProtocolDifference(IRemoteProtocol protocol, string propertyName, string prevString, string newString)
			: base(propertyName, prevString, newString)
		{
			_protocol = protocol;
		}

		/// <summary>
		/// Lazy because of yield: nothing is built until the result is enumerated, and each
		/// enumeration creates new ProtocolDifference objects from diffs.
		/// </summary>
		internal static IEnumerable<ProtocolDifference> From(IRemoteProtocol protocol, IEnumerable<PropertyDifference> diffs)
		{
			foreach (var dif in diffs)
			{
				yield return From(protocol, dif);
			}
		}

		internal static ProtocolDifference From(IRemoteProtocol protocol, PropertyDifference dif)
		{
			return new ProtocolDifference(protocol, dif.PropertyName, dif.PreviousString, dif.NewString);
		}
	}
}
