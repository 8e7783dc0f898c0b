/*
 * Describes the instrument to the rest of the program: its display name, its capability flags, and
 * how to get a parser for a port. GetParser also sets the static block size shared by every
 * DownloadFileBatch, based on the port's communication type and the normalized file version.
 * BlockSize reads that same static value back.
 */
using System;
using Elsalix.PowerView.PQ;
using System.Collections.Generic;
using Elsalix.PowerView.Connections;
using Elsalix.PowerView.Instrument;
using Elsalix.PowerView.V3.Common.Commands;
using Elsalix.PowerView.V3.Common.Commands.Batch;

namespace Elsalix.PowerView.V3.Common.Base
{
    public class PowerPVInstrumentProperties : InstrumentProperties
    {
        public PowerPVInstrumentProperties(PQInstrument instrument)
        {
            // The definition is kept so GetParser can read its file version and pass it to the
            // parser.
            PQInstrumentDefinition = instrument;
        }

        public override string FriendlyName => "Power Master";

        public override IParser GetParser(PortWrapper port)
        {
            // This assignment is static, so it applies to every DownloadFileBatch. A later
            // GetParser call on another port overwrites it.
            DownloadFileBatch.BlockSizeBytes = new FileTransferBlockParams( port.CommunicationParameters.ActualCommunicationType, base.PQInstrumentDefinition.FileVersionNormalized ).GetBlockSize();
            // Each call builds a new Commandor with empty command and binary queues, so parsers
            // never share command state.
            return new PowerPVParser(new Commandor(port, new Queue<ICommand>(), new BinaryQueue()), this.PQInstrumentDefinition);
        }
        public override bool SupportsVoltageEventGroups => true;
        public override bool IsRecordSystem(IntermediateData recordEntry)
        {
            // No record entry is treated as a system record, while IsRecordSystemValid accepts
            // every entry.
            return false;
        }

        public override string GetDisplayRecordEntryNumber(IntermediateData recordEntry)
        {
            return recordEntry.EntryNumber.ToString();
        }

        public override bool SupportsOnlineSnapshot => true;

        // The instrument speaks the ~CMD text protocol (Commandor); the members below describe the
        // binary download protocol of the older instruments and answer for the text protocol.
        public override uint BlockSize => (uint)DownloadFileBatch.BlockSizeBytes;
        public override bool CanContainMultipleRecords => false;
        public override bool ReturnsCommandEcho => false;
        public override bool SupportsPartialBlockDownload => true;
        public override bool SupportsRemoteConfiguration => true;
        public override bool SupportsStopRequest => true;
        public override bool IsRecordSystemValid(IntermediateData recordEntry) => true;
        /// <summary>
        /// Reading any of these length-type members throws, so callers must not use them for this
        /// instrument.
        /// </summary>
        public override TypeCode RecordBlockDataLengthType => throw new NotSupportedException("The text protocol sends no binary length fields.");
        public override TypeCode RecordDataLengthType => throw new NotSupportedException("The text protocol sends no binary length fields.");
        public override TypeCode RecordListDataLengthType => throw new NotSupportedException("The text protocol sends no binary length fields.");
        public override TypeCode GetLengthType(InstrumentCommand instrumentCommand) => throw new NotSupportedException("The text protocol sends no binary length fields.");
        public override ushort GetCommandCode(InstrumentCommand instrumentCommand) => throw new NotSupportedException("The text protocol has no binary command codes.");
    }
}
