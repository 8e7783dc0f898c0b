/*
 * Assembles the general-recorder user control from the instrument version, model and dealer given
 * at construction. Each Create call builds fresh collaborators. The file version drives the
 * supported-settings check, the duration items and option initialisation. The model selects the
 * options, and the dealer filters the profile list. The start and stop controllers share the
 * caller's settings batch, the general recorder status and the status command provider.
 */
using Elsalix.PowerView.PQ;
using Elsalix.PowerView.V3.Common.Commands;
using Elsalix.PowerView.V3.Common.Commands.Batch;
using Elsalix.PowerView.V3.Common.Enumeration;

namespace Elsalix.PowerView.Analyzer.RemoteConfiguration
{
    internal class GeneralRecorderUcFactory : IRecorderUcFactory
    {
        private readonly FileVersion _fileVersion;
        private readonly Dealer _dealer;
        private readonly IRecorderStatusCommandProvider _recorderStatusCommandProvider;
        private readonly PVInstrument _model;

        public GeneralRecorderUcFactory(FileVersion fileVersion, PVInstrument model, Dealer dealer, IRecorderStatusCommandProvider recorderStatusCommandProvider)
        {
            _fileVersion = fileVersion;
            _dealer = dealer;
            _recorderStatusCommandProvider = recorderStatusCommandProvider;
            _model = model;
        }

        public RecorderUC Create(WriteSettingsBatch writeSettingsBatch, IRecorderStatusContainer recorderStatus)
        {
            var startFactory = new RecorderStartCommandFactory(RecorderType.General);
            var stopFactory = new RecorderStopCommandFactory(RecorderType.General);
            var generalSupportedSettings = new GeneralRecorderSupportedSettings(_fileVersion);

            // Init must run on the options before they reach the control, using the same file
            // version that selected them.
            var options = new GeneralRecorderOptionsProvider().Get(_model, _fileVersion);
            options.Init(_fileVersion);

            var startRecorderController = new StartRecorderController(writeSettingsBatch, recorderStatus.GeneralRecorderStatus, _recorderStatusCommandProvider, startFactory);
            var stopRecorderController = new StopRecorderController(writeSettingsBatch, recorderStatus.GeneralRecorderStatus, _recorderStatusCommandProvider, stopFactory);
            // Duration items come from a factory keyed by file version, so they and the profile
            // filter can vary independently.
            return new GeneralRecorderUC(new GeneralRecorderSettings(new GeneralRecordDurationItemsFactory(_fileVersion).Get(), _dealer), options, generalSupportedSettings, recorderStatus, startRecorderController, stopRecorderController);
        }

        /// <summary>
        /// Returns true for every instrument, so callers never reject this factory.
        /// </summary>
        public bool IsInstrumentSupported
        {
            get
            {
                return true;
            }
        }
    }
}
