/*
 * Parses the instrument-information reply, which starts with 'II' and carries hardware version,
 * firmware version, build number, a hex functionality value and a hex UInt32 last-installation
 * time. SetResponse writes these into RemoteData.Settings.InstrumentInfo, and
 * ProtocolPackageFactory.CreateFor then compares that object's FwVersion with 110.
 */
using System;
using Elsalix.PowerView.RemoteConfiguration.Data.Settings;
using Elsalix.PowerView.RemoteConfiguration.Parser;
using Elsalix.PowerView.Common;
using Elsalix.PowerView.RemoteConfiguration.Data;

namespace Elsalix.PowerView.RemoteConfiguration.Rules
{
	class InstrumentInfoQueryProtocol : RemoteProtocol<InstrumentInfo>
	{
		public InstrumentInfoQueryProtocol(RemoteData data)
			: base(data)
		{
		}

		protected override ParserRule<InstrumentInfo> CreateRule()
		{
			return new ParserRule<InstrumentInfo>(Name, "II{3},{3},{5},{4},{8}",
				Map.Field("HwVersion"),
				Map.Field("FwVersion"),
				Map.Field("BuildNo"),
				Map.Field("Functionality").Hex(),
				Map.Field("LastInstTimeUnix").Hex<UInt32>());
		}

		protected override InstrumentInfo Instance
		{
			get { return RemoteData.Settings.InstrumentInfo; }
		}
	}
}
