/*
 * Holds 16-bit protocol constants. Command codes are values whose two bytes spell the letter pair
 * in their comments, and cookies are markers expected at the start of stream sections.
 * GetCommandCode maps high-level instrument commands to command codes and returns one of four of
 * them. Cookies are matched against the buffer by CookieHelper, where NO_COOKIE means no marker is
 * expected.
 */
using System;
using Elsalix.PowerView.Connections;

namespace Elsalix.PowerView.Instrument
{
    public class ParserConstants
    {
        // Command types
        private const ushort COMM_DOWNLOAD_RECORD = 0x444C; // "DL"
        private const ushort COMM_DOWNLOAD_ENTRY = 0x4445;  // "DE"
        private const ushort COMM_UPLOAD_RECORD = 0x554C;   // "UL"
        private const ushort COMM_UPLOAD_ENTRY = 0x5545;    // "UE"
        private const ushort COMM_READ_HEADER = 0x5248;     // "RH"
        private const ushort COMM_WRITE_HEADER = 0x5748;    // "WH"
        private const ushort COMM_HEADER_FIRM = 0x4644;     // "FD"
        private const ushort COMM_HEADER_SERIAL = 0x534E;   // "SN"
        private const ushort COMM_HEADER_INSTRUMENT = 0x4944; // "ID"
        private const ushort COMM_HEADER_FW = 0x4657;        // "FW"
        private const ushort COMM_HEADER_HW = 0x4857;        // "HW"
        private const ushort COMM_HEADER_USERDATA = 0x5544; // "UD"
        private const ushort COMM_HEADER_PRODDATE = 0x5444; // "TD"
        private const ushort COMM_VERSION_FULL = 0x5646;     // "VF"
        private const ushort COMM_VERSION_SIMPLE = 0x5653;   // "VS"
        private const ushort COMM_DOWNLOAD_TEST_SEQ = 0x4458;  // "DX"

        /// <summary>
        /// Several commands share one code: complete record download, single block download,
        /// measurement state and restart all send the "DL" code, and both record-list commands send
        /// "DE"; any other command throws NotImplementedException.
        /// </summary>
        public static ushort GetCommandCode(InstrumentCommand commandType)
        {
            switch (commandType)
            {
                case InstrumentCommand.GetInstrumentInfo:
                    return COMM_READ_HEADER;
                case InstrumentCommand.DownloadCompleteRecord:
                case InstrumentCommand.DownloadSingleRecordBlock:
                case InstrumentCommand.GetMeasurementState:
                case InstrumentCommand.Restart:
                    return COMM_DOWNLOAD_RECORD;
                case InstrumentCommand.DownloadRecordList:
                case InstrumentCommand.DownloadSingleRecordListEntry:
                    return COMM_DOWNLOAD_ENTRY;
                case InstrumentCommand.TestSequence:
                    return COMM_DOWNLOAD_TEST_SEQ;
                default:
                    throw new NotImplementedException("command code not implemented");
            }
        }

        /// <summary>
        /// Zero means the structure has no leading marker; CookieHelper.Check then succeeds without
        /// reading the buffer.
        /// </summary>
        public const ushort NO_COOKIE = 0x0000;
        public const ushort COOKIE_STARTREC = 0xDAD0;
        public const ushort COOKIE_ENDREC = 0xB1BA;

        public const ushort COOKIE_IPSTART = 0xDEAD;            // PQ100 IP snapshot start
        public const ushort COOKIE_EN50160START = 0xBEBA;       // EN50160 snapshot start
        /// <summary>
        /// Differs in value from COOKIE_IPSTART despite the same description, so a parser must
        /// match the exact value it expects.
        /// </summary>
        public const ushort COOKIE_IPSTARTE = 0xBEEF;       // PQ100 IP snapshot start

        public const ushort COOKIE_VOLTEVENT = 0xCAFE;          // Voltage event snapshot start 
        public const ushort COOKIE_WAVESTART = 0xCECA;

        public const ushort COOKIE_ENERGYINPOW = 0xA1FA;        // Energy snapshot start 
        public const ushort COOKIE_ALARMEVENT = 0xB0B0;

    }

}
