/*
 * Decides from a RecorderStatusInfo snapshot whether each recorder can be started, stopped or
 * triggered. The general recorder's rules depend on the instrument model, chosen by
 * GeneralRecorderStatusFactory, while the energy-meter and transient rules are fixed.
 * RecorderStatusContainer builds one rule object per recorder for a model when it is constructed,
 * and its properties return those same instances.
 */
using Elsalix.PowerView.PQ;

namespace Elsalix.PowerView.V3.Common.Commands
{
    public class GeneralRecorderStatusFactory : IGeneralRecorderStatusFactory
    {
        public IGeneralRecorderStatus GetRecorderStatus(PVInstrument instrument)
        {
            // Only the PowerMasterXt model gets the stricter rule set; every other model gets the
            // plain one.
            if (instrument == PVInstrument.PowerMasterXt) return new GeneralRecorderStatusXt();
            return new GeneralRecorderStatus();
        }

        private class GeneralRecorderStatusXt : IGeneralRecorderStatus
        {
            /// <summary>
            /// On the XT model, the general recorder may start only when the general, waveform and
            /// energy-meter recorders are all stopped.
            /// </summary>
            public bool IsReadyToStart(RecorderStatusInfo status)
            {
                return status.GeneralStatus == RecorderStatusEnum.STOPPED &&
                       status.WaveformStatus == RecorderStatusEnum.STOPPED &&
                       status.EmeterStatus == RecorderStatusEnum.STOPPED;
            }

            public bool IsReadyToStop(RecorderStatusInfo status)
            {
                // Waiting for a trigger counts as running, so a recorder in that state can be
                // stopped just as a recording one can.
                return status.GeneralStatus == RecorderStatusEnum.RECORDING ||
                       status.GeneralStatus == RecorderStatusEnum.WAITING_FOR_TRIGGER;
            }

            /// <summary>
            /// Never reports the general recorder as ready to trigger.
            /// </summary>
            public bool IsReadyToTrigger(RecorderStatusInfo status)
            {
                return false;
            }
        }

        private class GeneralRecorderStatus : IGeneralRecorderStatus
        {
            public bool IsReadyToStart(RecorderStatusInfo status)
            {
                // Unlike the XT rules, these do not check the waveform recorder's state.
                return status.GeneralStatus == RecorderStatusEnum.STOPPED &&
                       status.EmeterStatus == RecorderStatusEnum.STOPPED;
            }

            public bool IsReadyToStop(RecorderStatusInfo status)
            {
                return status.GeneralStatus == RecorderStatusEnum.RECORDING ||
                       status.GeneralStatus == RecorderStatusEnum.WAITING_FOR_TRIGGER;
            }

            public bool IsReadyToTrigger(RecorderStatusInfo status)
            {
                return false;
            }
        }
    }

    public class EmeterRecorderStatus : IEmeterRecorderStatus
    {
        public bool IsReadyToStart(RecorderStatusInfo status)
        {
            // Starting the energy meter requires all four recorders, transients included, to be
            // stopped.
            return status.TransientsStatus == RecorderStatusEnum.STOPPED &&
                   status.GeneralStatus == RecorderStatusEnum.STOPPED &&
                   status.WaveformStatus == RecorderStatusEnum.STOPPED &&
                   status.EmeterStatus == RecorderStatusEnum.STOPPED;
        }

        public bool IsReadyToStop(RecorderStatusInfo status)
        {
            // Only the energy meter's own state decides whether it can be stopped.
            return status.EmeterStatus == RecorderStatusEnum.RECORDING ||
                   status.EmeterStatus == RecorderStatusEnum.WAITING_FOR_TRIGGER;
        }

        public bool IsReadyToTrigger(RecorderStatusInfo status)
        {
            return false;
        }
    }

    public class TransientRecorderStatus : ITransientRecorderStatus
    {
        public bool IsReadyToStart(RecorderStatusInfo status)
        {
            // Uses the same four-recorder condition as the energy meter.
            return status.TransientsStatus == RecorderStatusEnum.STOPPED &&
                   status.GeneralStatus == RecorderStatusEnum.STOPPED &&
                   status.WaveformStatus == RecorderStatusEnum.STOPPED &&
                   status.EmeterStatus == RecorderStatusEnum.STOPPED;
        }

        public bool IsReadyToStop(RecorderStatusInfo status)
        {
            return status.TransientsStatus == RecorderStatusEnum.WAITING_FOR_TRIGGER || 
                   status.TransientsStatus == RecorderStatusEnum.RECORDING;
        }

        public bool IsReadyToTrigger(RecorderStatusInfo status)
        {
            // Only a transient recorder waiting for a trigger can be triggered; one that is
            // already recording cannot.
            return status.TransientsStatus == RecorderStatusEnum.WAITING_FOR_TRIGGER;
        }
    }

    public class RecorderStatusContainer : IRecorderStatusContainer
    {
        private readonly IGeneralRecorderStatus _generalRecorderStatus;
        private readonly IWaveformRecorderStatus _waveformRecorderStatus;
        private readonly ITransientRecorderStatus _transientRecorderStatus;
        private readonly IEmeterRecorderStatus _emeterRecorderStatus;
        public RecorderStatusContainer(PVInstrument model)
        {
            // The general and waveform rules depend on the model; the transient and energy-meter
            // rules do not.
            _generalRecorderStatus = new GeneralRecorderStatusFactory().GetRecorderStatus(model);
            _waveformRecorderStatus = new WaveformRecorderStatusFactory().GetRecorderStatus(model);
            _transientRecorderStatus = new TransientRecorderStatus();
            _emeterRecorderStatus = new EmeterRecorderStatus();
        }

        public IGeneralRecorderStatus GeneralRecorderStatus => _generalRecorderStatus;
        public IWaveformRecorderStatus WaveformRecorderStatus => _waveformRecorderStatus;
        public ITransientRecorderStatus TransientRecorderStatus => _transientRecorderStatus;
        public IEmeterRecorderStatus EmeterRecorderStatus => _emeterRecorderStatus;
    }
}
