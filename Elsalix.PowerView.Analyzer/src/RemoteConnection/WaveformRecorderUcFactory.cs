/*
 * Builds a WaveformRecorderUC together with start, stop and trigger controllers, all created for
 * RecorderType.WaveForm. The controllers share one settings batch, the waveform recorder status
 * and the status command provider given at construction. The UC also receives the transient
 * recorder status and the file version. IsInstrumentSupported limits use to four PVInstrument
 * models.
 */
using System.Diagnostics.CodeAnalysis;

using Elsalix.PowerView.PQ;
using Elsalix.PowerView.V3.Common.Commands;
using Elsalix.PowerView.V3.Common.Enumeration;

namespace Elsalix.PowerView.Analyzer.RemoteConfiguration
{
    [ExcludeFromCodeCoverage]
    internal class WaveformRecorderUcFactory : IRecorderUcFactory
    {
        private readonly FileVersion _fileVersion;
        private readonly PVInstrument _model;
        private readonly V3.Common.Commands.IRecorderStatusCommandProvider _recorderStatusCommandProvider;

        public WaveformRecorderUcFactory(FileVersion fileVersion, PVInstrument model, V3.Common.Commands.IRecorderStatusCommandProvider recorderStatusCommandProvider)
        {
            _fileVersion = fileVersion;
            _model = model;
            _recorderStatusCommandProvider = recorderStatusCommandProvider;
        }

        /// <summary>
        /// Each call creates a fresh set of command factories, controllers and UC.
        /// </summary>
        public RecorderUC Create(V3.Common.Commands.Batch.WriteSettingsBatch writeSettingsBatch, IRecorderStatusContainer recorderStatus)
        {
            RecorderStartCommandFactory recorderStartCommandFactory = new RecorderStartCommandFactory(RecorderType.WaveForm);            
            RecorderStopCommandFactory recorderStopCommandFactory = new RecorderStopCommandFactory(RecorderType.WaveForm);
            RecorderTriggerCommandFactory recorderTriggerCommandFactory = new RecorderTriggerCommandFactory(RecorderType.WaveForm);
            
            StartRecorderController startRecorderController = new StartRecorderController(writeSettingsBatch, recorderStatus.WaveformRecorderStatus, _recorderStatusCommandProvider, recorderStartCommandFactory);
            StopRecorderController stopRecorderController = new StopRecorderController(writeSettingsBatch, recorderStatus.WaveformRecorderStatus, _recorderStatusCommandProvider, recorderStopCommandFactory);
            TriggerRecorderController triggerRecorderController = new TriggerRecorderController(writeSettingsBatch, recorderStatus.WaveformRecorderStatus, _recorderStatusCommandProvider, recorderTriggerCommandFactory);

            // Gets the transient status alongside the waveform status, although the controllers
            // use only the waveform status.
            WaveformRecorderUC waveformRecorderUC = new WaveformRecorderUC(_fileVersion, recorderStatus.WaveformRecorderStatus, recorderStatus.TransientRecorderStatus, startRecorderController, stopRecorderController, triggerRecorderController);
            return waveformRecorderUC;
        }

        /// <summary>
        /// True only for models C, A, CMD and Master.
        /// </summary>
        public bool IsInstrumentSupported => _model == PVInstrument.C || _model == PVInstrument.A || _model == PVInstrument.CMD || _model == PVInstrument.Master;        
    }
}
