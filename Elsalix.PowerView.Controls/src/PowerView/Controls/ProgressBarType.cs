using System;

namespace Elsalix.PowerView.Controls
{
    /// <summary>
    /// What a download panel shows. The low bits are display flags that DownloadProgressBar tests
    /// with a mask (download info, time remaining, finished, queued, pending, erased); InstrumentInfo
    /// and RecordInfo are compared as exact values. The named steps combine these flags.
    /// </summary>
    [Flags]
    public enum ProgressBarType
    {
        None = 0x0,
        ShowDownloadInfo = 0x1,
        ShowTimeRemaining = 0x2,
        FinishedSuccessfully = 0x4,
        WaitingInQueue = 0x8,
        Pending = 0x10,
        Erased = 0x20,
        InstrumentInfo = 0x40,
        RecordInfo = 0x80,

        /// <summary>Marquee bar with "please wait" while the instrument is searched for.</summary>
        Detecting = 0x100,
        DetectingInstrument = Detecting,
        /// <summary>Marquee bar while the list of records is read.</summary>
        RetrievingRecordList = 0x200,
        /// <summary>Marquee bar with "please wait" and a caller's image.</summary>
        SpinningProgress = 0x400,

        /// <summary>A record being read: bytes, speed and time remaining.</summary>
        RetrievingRecord = 0x800 | ShowDownloadInfo | ShowTimeRemaining,
        DataDownload = RetrievingRecord,
        /// <summary>A processing step (compress and save) with its time remaining.</summary>
        DownloadBar = 0x1000 | ShowTimeRemaining,

        WaitingForDownload = WaitingInQueue,
        WaitingForErase = 0x2000 | WaitingInQueue,
        RecordErased = Erased,
        Completed = FinishedSuccessfully,
        /// <summary>A step that has ended and hands over to the next bar.</summary>
        ProcessBar = 0x4000 | FinishedSuccessfully,
        /// <summary>The record could not be read; the panel turns to the error colours.</summary>
        FailedToGetRecord = InstrumentInfo,
    }
}
