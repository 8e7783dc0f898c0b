/*
 * Declares a disposable parser that the caller drives through void Start and Standby commands,
 * with results reported through events instead of return values. It also defines ParserState, the
 * numbered stages of a parse: flash download, record list requests, and per-record parts such as
 * IP, waveform, triggered waveform, event and alarm data.
 */
using Elsalix.PowerView.Connections;
using Elsalix.PowerView.PQ;
using System;
using System.Collections.Generic;

namespace Elsalix.PowerView.Instrument
{
    /// <summary>
    /// As an IDisposable, an implementation should be disposed by whichever code owns it.
    /// </summary>
    public interface IParser : IDisposable
    {
        bool ReadyToStartParser { get; }

        event EventHandler<ParsingErrorEventArgs> ParsingError;

        event EventHandler<ProgressUpdatedEventArgs> ProgressChanged;

        event EventHandler<PQDataEventArgs> RecordDownloaded;

        event EventHandler<RecordListDownloadedEventArgs> RecordListDownloaded;

        event EventHandler<RecordsDeleteEventArgs> RecordErased;

        /// <summary>
        /// This event carries plain EventArgs, unlike the other events, so subscribers receive no
        /// detail about the failure.
        /// </summary>
        event EventHandler<EventArgs> RecordErasedError;


        void StartFlashDownload();

        /// <summary>
        /// Takes one IRecordEntryInfo, the same type that StartRecordListSingleEntryDownload uses.
        /// </summary>
        void StartRecordDownload(IRecordEntryInfo recordEntry);

        void StartRecordListDownload();

        void StartRecordListSingleEntryDownload(IRecordEntryInfo recordEntry);

        void Standby();

        /// <summary>
        /// Accepts a list, so several entries can be submitted in one call.
        /// </summary>
        void StartDeleteRecords(IList<IRecordEntryInfo> recordsToDelete);
    }

    /// <summary>
    /// Every member has an explicit value from 0 to 30, so reordering members leaves their numbers
    /// unchanged, and a new stage needs a value not already used.
    /// </summary>
    public enum ParserState
    {
        /// <summary>
        /// Idle is 0, so it is the default of an uninitialised ParserState.
        /// </summary>
        Idle = 0,

        Error = 1,

        FlashDownloadStarted = 2,
        FlashDownloadFinished = 3,

        // ########################## Record entry list request ###################################
        RecordListRequestStarted = 4,

        RecordListRequestLengthInfoReceived = 5,
        RecordListRecEntryWithoutRecSpecReceived = 6,
        RecordListRequestDataReceived = 7,
        // ###################### End of Record entry list request ################################

        RecordListSingleEntryRequestStarted = 8,

        RecordRequestStarted = 9,
        RecordRequestLengthInfoReceived = 10,

        RecordIPsmpStarted = 11,
        RecordIPstdStarted = 12,
        RecordIPextStarted = 13,

        RecordIPstdHeaderReceived = 14,
        RecordIPextHeaderReceived = 15,
        RecordIPsingleStdIpReceived = 16,
        RecordIPsingleExtIpReceived = 17,
        RecordIPsimpleIpAllReceived = 18,

        RecordIPEN50160Started = 19,
        RecordIPEN50160HeaderReceived = 20,
        RecordIPEN50160SingleIpReceived = 21,

        RecordWaveformStarted = 22,
        RecordWaveformHeaderReceived = 23,
        RecordWaveLastChannelReceived = 24,

        RecordTriggeredWaveformStarted = 25,
        RecordTriggeredWaveformHeaderReceived = 26,
        RecordTriggeredWaveLastChannelReceived = 27,

        RecordVoltageEventsStarted = 28,
        RecordVoltageAlarmsStarted = 29,

        RecordRequestAllDataReceived = 30
    }
}
