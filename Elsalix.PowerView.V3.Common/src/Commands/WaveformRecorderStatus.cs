/*
 * Decides, for each instrument model, whether the waveform recorder may start, stop or be
 * triggered, given a snapshot of all recorder states. The factory returns one of two private rule
 * sets, which share the same stop and trigger rules and differ only in the start check.
 * RecorderStatusContainer picks a checker once per model and queries it with each
 * RecorderStatusInfo.
 */
using Elsalix.PowerView.PQ;

namespace Elsalix.PowerView.V3.Common.Commands
{
    /// <summary>
    /// Picks the waveform readiness rules by model; on XT the general recorder must also be stopped
    /// before a waveform start.
    /// </summary>
    public class WaveformRecorderStatusFactory : IWaveformRecorderStatusFactory
    {
        public IWaveformRecorderStatus GetRecorderStatus(PVInstrument instrument)
        {
            // Any model other than PowerMasterXt, including unknown ones, gets the default rules.
            if (instrument == PVInstrument.PowerMasterXt) return new WaveformRecorderStatusXt();
            return new WaveformRecorderStatus();
        }

        /// <summary>
        /// Outside XT the waveform recorder may start alongside a running general recorder, but not
        /// while the energy meter runs.
        /// </summary>
        private class WaveformRecorderStatus : IWaveformRecorderStatus
        {
            public bool IsReadyToStart(RecorderStatusInfo status)
            {
                // The transient recorder's state is not checked by either start rule.
                return status.WaveformStatus == RecorderStatusEnum.STOPPED && 
                       status.EmeterStatus == RecorderStatusEnum.STOPPED;
            }

            public bool IsReadyToStop(RecorderStatusInfo status)
            {
                // Stop is allowed only while waiting for a trigger or recording; STOPPED or any
                // other state gives false.
                return status.WaveformStatus == RecorderStatusEnum.WAITING_FOR_TRIGGER ||
                       status.WaveformStatus == RecorderStatusEnum.RECORDING;
            }

            public bool IsReadyToTrigger(RecorderStatusInfo status)
            {
                // A recorder that is RECORDING or STOPPED returns false; only the waiting state
                // accepts a trigger.
                return status.WaveformStatus == RecorderStatusEnum.WAITING_FOR_TRIGGER;
            }
        }

        private class WaveformRecorderStatusXt : IWaveformRecorderStatus
        {
            public bool IsReadyToStart(RecorderStatusInfo status)
            {
                // With waveform STOPPED, general RECORDING and energy meter STOPPED, the default
                // rules allow a start, but this check returns false.
                return status.WaveformStatus == RecorderStatusEnum.STOPPED &&
                       status.GeneralStatus == RecorderStatusEnum.STOPPED &&
                       status.EmeterStatus == RecorderStatusEnum.STOPPED;
            }

            public bool IsReadyToStop(RecorderStatusInfo status)
            {
                return status.WaveformStatus == RecorderStatusEnum.WAITING_FOR_TRIGGER ||
                       status.WaveformStatus == RecorderStatusEnum.RECORDING;
            }

            public bool IsReadyToTrigger(RecorderStatusInfo status)
            {
                return status.WaveformStatus == RecorderStatusEnum.WAITING_FOR_TRIGGER;
            }
        }
    }
}
