namespace Elsalix.PowerView.Connections
{
    /// <summary>
    /// Connection types, as the settings name them and as the parameter classes set them for
    /// PortWrapperFactory. Each name is its own value, except Plink: the settings' URL and the status
    /// window name the one SSH tunnel from this computer as Plink and laptopPlink.
    /// </summary>
    public enum ConnectionType
    {
        None, Unknown, Serial, SerialPort, UsbToSerial, UsbSerial, MeasuringInstrument, Usb, USB, COM, Rs,
        LcdSimulator, SimulatedLcd, Simulator, SimulatedSerial, BinaryLog, TcpIp, Tcp, TcpManager, SSHGateway,
        laptopPlink, Plink = laptopPlink, Intranet, IntranetTcp, Modem, Socket, SocketDevice, IOio, COM_BLUETOOTH, COM_WIFI, Rs232Remote, Rs232RemoteNew
    }

    /// <summary>
    /// Result of a server registration, a server callback or a remote connection step.
    /// </summary>
    public enum ResultType
    {
        Unknown, None, Registered, AlreadyRegistered, NoRouteToHost, MaxRetryExceeded, ServerCallback,
        ServerCallbackWarning, InstrumentQuery, InstrumentQueried, PIR, PIRandPRO, Callback, Success, SuccessCaution,
        Exception, WaitingForUser, UserCalled, ClientIncompatibleSoftware
    }

    public enum TcpManagerState
    {
        Idle, Opening, Listening, Connected, Communicating, Error, ListenError, Closed, Stopped
    }

    /// <summary>
    /// States of the ClientConnectionParser.
    /// </summary>
    public enum ParserState
    {
        Idle = 0,
        ServerCallbackStarted = 1,
        ServerCallbackSuccess = 2,
        ServerCallbackWarning = 3,
        ServerInstrumentQuery = 4,
        ClientConnectStarted = 5,
        ClientKeySent = 6,
        ClientKeyMismatch = 7,
        ClientConnected = 8,
        ReceiveError = 9,
        Timeout = 10
    }

    /// <summary>
    /// Direction of the traffic that PortWrapper logs.
    /// </summary>
    public enum WriteDirection
    {
        Reading, Writing, Purging
    }

    /// <summary>
    /// Commands of the binary download protocol; the instrument model turns each into the main
    /// command word (GetCommandCode) and the width of the reply's length field (GetLengthType).
    /// </summary>
    public enum InstrumentCommand
    {
        GetInstrumentInfo,
        DownloadRecordList,
        DownloadSingleRecordListEntry,
        DownloadCompleteRecord,
        DownloadSingleRecordBlock,
        TestSequence,
        GetMeasurementState,
        Restart
    }

    /// <summary>
    /// Step of a download or conversion that a progress report belongs to.
    /// </summary>
    public enum ConvertStepInfo
    {
        None, Unknown, NA, Idle, DOWNLOAD, READ, NORMALIZE, CONVERT, ANALIZE, FINISH, Parsed, Converting, ConvertingToV,
        SavingConvertedRecords, ReadOfflineRecord, NormalizeOfflineRecord, ConvertOfflineRecord, AnalyzeOfflineRecord
    }
}
