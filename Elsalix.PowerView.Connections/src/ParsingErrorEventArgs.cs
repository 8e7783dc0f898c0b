/*
 * Carries a parsing or communication failure to event handlers: an ErrorType, the parser state at
 * the time, free-text detail and an optional record entry number. The shorter constructors fill in
 * what the caller omits, so even the one-argument form yields a readable detail text.
 */
using System;

namespace Elsalix.PowerView.Connections
{
    public class ParsingErrorEventArgs : EventArgs
    {
        /// <summary>
        /// Parser state defaults to "Undefined". Through the next constructor, the detail text
        /// defaults to the error name.
        /// </summary>
        public ParsingErrorEventArgs(ErrorType errorType) : this(errorType, "Undefined")
        {
        }

        /// <summary>
        /// Detail defaults to the enum name, so ErrorType.CrcFailed gives "CrcFailed".
        /// </summary>
        public ParsingErrorEventArgs(ErrorType errorType, string parserState) : this(errorType, parserState, errorType.ToString())
        {
        }

        public ParsingErrorEventArgs(ErrorType errorType, string parserState, string additionalInfo, int recordEntry)
        {
            ActualErrorType = errorType;
            ActualParserState = parserState;
            AdditionalInfo = additionalInfo;
            // Only this constructor sets RecordEntryNumber. The others leave it at 0 unless it is
            // assigned later.
            RecordEntryNumber = recordEntry;
        }

        public ParsingErrorEventArgs(ErrorType errorType, string parserState, string additionalInfo)
        {
            ActualErrorType = errorType;
            ActualParserState = parserState;
            AdditionalInfo = additionalInfo;
        }

        /// <summary>
        /// Takes the detail first, unlike the (ErrorType, string) overload, whose string is the
        /// parser state. Here ActualParserState stays null and RecordEntryNumber stays 0.
        /// </summary>
        public ParsingErrorEventArgs(string additionalInfo, ErrorType errorType)
        {
            ActualErrorType = errorType;
            AdditionalInfo = additionalInfo;
        }

        /// <summary>
        /// Unknown is the first member, so it is the value of a default ErrorType.
        /// </summary>
        public enum ErrorType
        {
            Unknown, LinkNotEstablished, InstrumentBusy, InstrumentErr, InstrumentEmpty, InstrumentNotSupported, CrcFailed,
            DeserializationFailed, InvalidDataLength, ExpectedDataNotReceived, UnsupportedRecordType, Timeout, PortBusy,
            InstrumentDidNotStopOnRequest, TransientRecordActive, SDCardError, SDCardReset, DeleteError,
            BasicDataFormatError, ByteTransferOverflow, COMMAND_ERROR, COMMAND_TIMEOUT, CRCError,
            Communication, CommunicationError, CommunicationErrorNoData, CommunicationTimeoutError,
            CrcMismatch, DeviceResponseMissing, DeviceResponseTimeOut, DiscoveryFailed,
            DownloadingUnsupportedRecordType, ElsalixLoggerParsingNotSupported, ExpectedDataWasNotReceived,
            ExpectedLengthNotMutlipleOfSingleEntry, FILE_NOT_FOUND, Instrument_Busy, InvalidData,
            MaxCrcExceeded, MiscFailure, ModelRecog, NegotiationFailed, NoData, None, PARSING_FAILURE,
            ParserException, PortError, RECORDING_ACTIVE, ReadTimeoutOccured, ReceiveTimeout, RecordCorrupted,
            RecordErasedError, RecordListEmpty, SDCard, System_Internal_Error, WRITE_PROTECTED
        }

        public ErrorType ActualErrorType { get; }

        public string ActualParserState { get; }

        /// <summary>
        /// Writable after construction, unlike ActualErrorType and ActualParserState.
        /// </summary>
        public string AdditionalInfo { get; set; }

        public int RecordEntryNumber { get; set; }
    }
}
