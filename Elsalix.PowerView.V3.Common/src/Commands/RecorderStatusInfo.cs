/*
 * Holds recorder states as immutable event data. The three-argument constructor serves replies
 * without an emeter field and leaves EmeterStatus at the enum default. The four-argument
 * constructor chains to it and then sets EmeterStatus.
 */
using System;
using Elsalix.PowerView.V3.Common.Commands.Base;
using Elsalix.PowerView.PQ;

namespace Elsalix.PowerView.V3.Common.Commands
{
    public class RecorderStatusInfo : EventArgs
    {
        public RecorderStatusEnum GeneralStatus { get; }

        public RecorderStatusEnum WaveformStatus { get; }

        public RecorderStatusEnum TransientsStatus { get; }

        public RecorderStatusEnum EmeterStatus { get; }

        public RecorderStatusInfo(RecorderStatusEnum generalStatus, RecorderStatusEnum waveformStatus,RecorderStatusEnum transientsStatus)
        {
            GeneralStatus = generalStatus;
            WaveformStatus = waveformStatus;
            TransientsStatus = transientsStatus;
        }

        public RecorderStatusInfo(RecorderStatusEnum generalStatus, RecorderStatusEnum waveformStatus,
            RecorderStatusEnum transientsStatus, RecorderStatusEnum emeterStatus) : this(generalStatus, waveformStatus, transientsStatus)
        {
            EmeterStatus = emeterStatus;
        }
    }
}
