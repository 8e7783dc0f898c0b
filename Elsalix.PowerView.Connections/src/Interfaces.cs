using System;
using System.Collections.Generic;
using System.ComponentModel;

namespace Elsalix.PowerView.Connections
{
    public interface ICommunicationParameters
    {
        ConnectionType ActualCommunicationType { get; set; }
        string PortName { get; set; }
        int BaudRate { get; set; }
        int NumberOfTimeoutRetries { get; }
        bool ForcePQPlusPlus { get; set; }
        bool ForceSingleBlockDownload { get; set; }
        bool AlwaysDownloadSmallRecordsInOneBlock { get; set; }
        CommunicationParameters.ByteOrder CommandByteOrder { get; set; }
        CommunicationParameters.LoggingMode DataLoggingMode { get; set; }
    }

    /// <summary>
    /// What the download protocol must know about an instrument model.
    /// </summary>
    public interface IInstrumentProperties
    {
        uint BlockSize { get; }
        string FriendlyName { get; }
        TypeCode RecordBlockDataLengthType { get; }
        TypeCode RecordDataLengthType { get; }
        TypeCode RecordListDataLengthType { get; }
        bool ReturnsCommandEcho { get; }
        bool CanContainMultipleRecords { get; }
        bool SupportsPartialBlockDownload { get; }
        bool SupportsVoltageEventGroups { get; }
        bool SupportsOnlineSnapshot { get; }
        bool SupportsStopRequest { get; }
        bool SupportsRemoteConfiguration { get; }
        TypeCode GetLengthType(InstrumentCommand instrumentCommand);
        ushort GetCommandCode(InstrumentCommand instrumentCommand);
    }

    public interface IPortWrapperFactory
    {
        PortWrapper CreatePortWrapper();
    }

    /// <summary>
    /// Receives a copy of the traffic of a SimplePort.
    /// </summary>
    public interface ICommListener
    {
        void BytesSent(byte[] bytes);
        void BytesReceived(byte[] bytes);
    }

    public interface IItemSelector
    {
        IEnumerable<string> Items { get; set; }
        int SelectedIndex { get; set; }
        string SelectedItem { get; set; }
    }

    public interface IConnectionSelector
    {
        IContainer ParentContainer { get; }
        IItemSelector ConnectionType { get; }
        IItemSelector PortName { get; }
        IItemSelector BaudRate { get; }
        event EventHandler ConnectionTypeChanged;
    }

    /// <summary>
    /// A port mapping on the router.
    /// </summary>
    public interface IPortInfo
    {
        string ID { get; }
        int Port { get; }
        string Protocol { get; }
    }

    public interface IServerRegistrationResult
    {
        ResultType Type { get; set; }
        string Ip { get; set; }
        string Message { get; set; }
    }

    /// <summary>
    /// A TCP listener that hands the instrument's link to TcpPortWrapper.
    /// </summary>
    public interface ITcpConnectionManager : IDisposable, INotifyPropertyChanged
    {
        void Open();
        void OpenAsync();
        void Close();
        void SendToClient(byte[] data);
        int Port { get; }
        string ClientIP { get; }
        bool LinkActive { get; }
        bool RouterSupportsUPnP { get; }
        bool PortForwardedSuccessfully { get; }
        bool KeyMismatch { get; set; }
        TcpManagerState State { get; }
        ResultType LastServerCallbackResult { get; }
        event EventHandler<TcpDataEventArgs> DataReceived;
        event EventHandler<TcpSocketEventArgs> NewClientConnected;
        event EventHandler<ServerCallbackEventArgs> ServerCallbackSuccess;
    }
}
