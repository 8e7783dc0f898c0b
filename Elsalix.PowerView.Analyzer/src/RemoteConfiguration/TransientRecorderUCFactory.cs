/*
 * Builds the transient recorder control for an instrument. Create wires the start, stop and
 * trigger controllers to the same settings batch, transient recorder status and status command
 * provider. It then passes them, with a settings provider, to either the XT control or the general
 * one. IsInstrumentSupported reports whether this factory covers the instrument.
 */
using Elsalix.PowerView.PQ;
using Elsalix.PowerView.PQ.PV;
using Elsalix.PowerView.V3.Common;
using Elsalix.PowerView.V3.Common.Commands;
using Elsalix.PowerView.V3.Common.Commands.Batch;
using Elsalix.PowerView.V3.Common.Enumeration;

namespace Elsalix.PowerView.Analyzer.RemoteConfiguration
{
    internal class TransientRecorderUcFactory : IRecorderUcFactory
    {
        private readonly FileVersion _fileVersion;
        private readonly PVInstrument _instrumentModel;
        private readonly IRecorderStatusCommandProvider _recorderStatusCommandProvider;

        public TransientRecorderUcFactory(
          FileVersion fileVersion,
          PVInstrument instrumentModel,
          IRecorderStatusCommandProvider recorderStatusCommandProvider)
        {
            _fileVersion = fileVersion;
            _instrumentModel = instrumentModel;
            _recorderStatusCommandProvider = recorderStatusCommandProvider;
        }

        public RecorderUC Create(WriteSettingsBatch writeSettingsBatch, IRecorderStatusContainer recorderStatus)
        {
            // Each command factory is bound to the transient recorder type, so the commands it
            // builds target that recorder.
            var startCommandFactory = new RecorderStartCommandFactory(RecorderType.Transients);
            var stopCommandFactory = new RecorderStopCommandFactory(RecorderType.Transients);
            var triggerCommandFactory = new RecorderTriggerCommandFactory(RecorderType.Transients);

            // The three controllers share writeSettingsBatch and TransientRecorderStatus, so they
            // act on one batch and read one status object.
            var startController = new StartRecorderController(writeSettingsBatch, recorderStatus.TransientRecorderStatus, _recorderStatusCommandProvider, startCommandFactory);
            var stopController = new StopRecorderController(writeSettingsBatch, recorderStatus.TransientRecorderStatus, _recorderStatusCommandProvider, stopCommandFactory);
            var triggerController = new TriggerRecorderController(writeSettingsBatch, recorderStatus.TransientRecorderStatus, _recorderStatusCommandProvider, triggerCommandFactory);

            var transientSettingsProvider = new TransientSettingsProvider(_fileVersion, _instrumentModel);

            // Depending on instrument type we decide what control to show to the user. 
            if (_instrumentModel == PVInstrument.PowerQualityAnalyzerXT)
            {
              // The XT control takes the status, controllers, settings provider and file version,
              // but no level range factory or store mode settings.
              return new TransientRecorderXtUC(recorderStatus.TransientRecorderStatus, startController, stopController, triggerController, transientSettingsProvider, _fileVersion);
            }
            // The general control also gets a LevelRangeFactory for trigger ranges and a
            // TransientRecorderSettings for its combobox lists.
            return new TransientRecorderUC(_fileVersion, transientSettingsProvider, recorderStatus.TransientRecorderStatus, new LevelRangeFactory(), new TransientRecorderSettings(), startController, stopController, triggerController);
        }

        /// <summary>
        /// True for instrument id 5 whatever the model, or for the PowerQualityAnalyzer,
        /// PowerQualityAnalyzerXT and IS3003 models.
        /// </summary>
        public bool IsInstrumentSupported => (this._fileVersion.InstrumentId == 5 || this._instrumentModel == PVInstrument.PowerQualityAnalyzer || this._instrumentModel == PVInstrument.PowerQualityAnalyzerXT || this._instrumentModel == PVInstrument.IS3003);
    }
}
