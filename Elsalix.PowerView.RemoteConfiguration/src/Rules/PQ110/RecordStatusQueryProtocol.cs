/*
 * Reads which recorder, if any, is running. An 'RS' reply gives a two-character recorder code and
 * a hex last record number, both stored into RemoteData.Recorders. Each response is first tested
 * against a busy pattern, before the normal result and error checks, so a busy reply is reported
 * as InstrumentBusy rather than as a parse failure.
 */
using Elsalix.PowerView.RemoteConfiguration.Data;
using Elsalix.PowerView.RemoteConfiguration.Parser;
using Elsalix.PowerView.Common;

namespace Elsalix.PowerView.RemoteConfiguration.Rules.PQ110
{
	class RecordStatusQueryProtocol : RemoteProtocol<RecordersData>
	{
		ParserRule<ErrorInfo> _busyErrorRule;
		// This may be a bit different, it has reverse mapping for status.
		BindingMap<string, RecorderType> _recTypeMapping;

		public RecordStatusQueryProtocol(RemoteData setup)
			: base(setup)
		{
			// Codes 01, 02, 04 and 08 pair with General, Inrush, Waveform and Transient; 00 is
			// handled separately as stopped.
			_recTypeMapping = BindingMap<string, RecorderType>.From("01", "02", "04", "08")
				.To(RecorderType.General, RecorderType.Inrush, RecorderType.Waveform, RecorderType.Transient);
		}

		public override IParserResult GetParserResult(string response)
		{
			if (string.IsNullOrEmpty(response))
				return ParserResult.NotEnoughData;

			// Just to check if instrument is busy or not getting the response.
			_busyErrorRule = _busyErrorRule ?? CreateBusyErrorRule();
			var busyCheck = _busyErrorRule.CheckMatching(response);

			// A partial reply that could still turn into the busy message waits for more data
			// before the base checks run.
			if (busyCheck == MatchType.NotEnoughData)
				return ParserResult.NotEnoughData;
			else if (busyCheck == MatchType.Match)
				return new ParserResult(ResultType.InstrumentBusy);

			// Error rule is checked in the base method
			return base.GetParserResult(response);
		}

		ParserRule<ErrorInfo> CreateBusyErrorRule()
		{
			return new ParserRule<ErrorInfo>("BusyError", "\r\nB:{2} {2} {2}  {4}", Map.Spare("00"), Map.Spare("00"), Map.Spare("00"), Map.Spare("0000"));
		}

		protected override ParserRule<RecordersData> CreateRule()
		{
			return new ParserRule<RecordersData>(Name, "RS{2},{4}",
				Map.Custom<RecordersData>(GetCodeFromRecType, GetRecTypeFromCode),
				Map.Field("LastRecordNumber").Hex());
		}

		string GetCodeFromRecType(RecordersData data)
		{
			if (data.RecorderStatus == RecorderStatus.Stopped)
				return "00";

			return _recTypeMapping.ControlToData(data.CurrentRecorder);
		}

		void GetRecTypeFromCode(string s, RecordersData data)
		{
			// On '00' only the status changes; CurrentRecorder keeps its previous value.
			if (s == "00")
			{
				data.RecorderStatus = RecorderStatus.Stopped;
				return;
			}

			data.CurrentRecorder = _recTypeMapping.DataToControl(s);
			data.RecorderStatus = RecorderStatus.Running;
		}

		protected override RecordersData Instance
		{
			get { return RemoteData.Recorders; }
		}
	}
}
