/*
 * Reports instrument state through events between Start and Stop: the received instrument date and
 * time, the recorder status, and recorder status errors. GpsRtc is an integer that callers can
 * read and set.
 */
using Elsalix.PowerView.RemoteConnection;
using Elsalix.PowerView.V3.Common.Commands;
using Elsalix.PowerView.V3.Common.Commands.Batch;
using System;
using System.Reactive.Linq;
using System.Reactive.Subjects;
using System.Reactive.Concurrency;
using Elsalix.PowerView.PQ;

namespace Elsalix.PowerView.Analyzer.RemoteConfiguration
{
    public interface IStatusPoller
    {
        event EventHandler<InstrumentTimeResponseArgs> InstrumentDateTimeReceived;
        event EventHandler<RecorderStatusInfo> RecorderStatusReceived;
        event EventHandler RecorderStatusError;
        void Start();
        void Stop();
        int GpsRtc { get; set; }
    }
}
