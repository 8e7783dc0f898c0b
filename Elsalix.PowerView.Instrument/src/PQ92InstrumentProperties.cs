using System;
using Elsalix.PowerView.PQ;
using Elsalix.PowerView.Connections;

namespace Elsalix.PowerView.Instrument
{
    /// <summary>
    /// Describes the PQ92 transfer format to the connection layer: block size, length field widths
    /// and which features are supported.
    /// </summary>
    public class PQ92InstrumentProperties : InstrumentProperties	
	{
        /// <summary>
        /// 16384 bytes, widened from the ushort constant.
        /// </summary>
        public override uint BlockSize { get { return PQ92Constants.RAW_INPUT_BUFFER_MAX_SIZE; } }
        public override System.TypeCode RecordBlockDataLengthType { get { return TypeCode.UInt32; } }
		public override bool CanContainMultipleRecords { get { return true; } }
		public override System.TypeCode RecordDataLengthType { get { return TypeCode.UInt32; } }
		public override System.TypeCode RecordListDataLengthType { get { return TypeCode.UInt16; } }
		public override bool ReturnsCommandEcho { get { return true; } }
		public override bool SupportsPartialBlockDownload { get { return false; } }
		public override bool SupportsVoltageEventGroups { get { return false; } }
		public override bool SupportsOnlineSnapshot { get { return false; } }
		public override bool SupportsStopRequest { get { return false; } }
		public override bool SupportsRemoteConfiguration { get { return false; } }

		/// <summary>
		/// Selects the integer width of the length field that precedes each command's reply.
		/// </summary>
		public override TypeCode GetLengthType(Elsalix.PowerView.Connections.InstrumentCommand instrumentCommand)
		{
			switch(instrumentCommand)
			{
				case InstrumentCommand.DownloadRecordList:
				case InstrumentCommand.DownloadSingleRecordListEntry:
				{
					return this.RecordListDataLengthType;
				}
				
				case InstrumentCommand.DownloadCompleteRecord:
				{
					return this.RecordDataLengthType;
				}

				case InstrumentCommand.DownloadSingleRecordBlock:
				{
					return this.RecordBlockDataLengthType;
				}
				
				default:
				{
					// Commands that are not listed here have no length field.
					return TypeCode.Empty;
				}
			}
		}

		// *****
		// Query the instrument properties to fetch the instrument command for sending to the instrument as an unsigned 16 bit integer.
		// *****
		public override ushort GetCommandCode(Elsalix.PowerView.Connections.InstrumentCommand instrumentCommand)
		{
			return ParserConstants.GetCommandCode(instrumentCommand);
		}

		// *****
		// Determine if an intermediate entry is a system entry depending on the instrument.
		// *****
		public override bool IsRecordSystem(IntermediateData recordEntry)
		{
			return false;
		}

		// *****
		// Determine if an intermediate system entry is valid depending on the instrument.
		// *****
		public override bool IsRecordSystemValid(IntermediateData recordEntry)
		{
			return false;
		}

		// *****
		// Fetch the intermediate record entry number formatted correctly for user presentation depending on the instrument.
		// *****
        public override string GetDisplayRecordEntryNumber(IntermediateData recordEntry)
		{            
			// Entry numbers are zero-based, so 1 is added for display; entry 0 is shown as "1".
			return (recordEntry.EntryNumber + 1).ToString();            
		}

        public override IParser GetParser(PortWrapper portWrapper)
        {
            return new PQ92Parser(this, portWrapper);
        }
    }
}
