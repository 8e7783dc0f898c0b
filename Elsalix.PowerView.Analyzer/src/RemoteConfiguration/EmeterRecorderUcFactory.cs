using Elsalix.PowerView.PQ;
using Elsalix.PowerView.V3.Common.Commands;
using Elsalix.PowerView.V3.Common.Commands.Batch;
using Elsalix.PowerView.V3.Common.Enumeration;

namespace Elsalix.PowerView.Analyzer.RemoteConfiguration
{
    /// <summary>
    /// a class for instantiating a user control dealing with emeter recorder configuration
    /// </summary>
    internal class EmeterRecorderUcFactory : IRecorderUcFactory
    {
        private readonly FileVersion _fileVersion;
        private readonly PVInstrument _model;
        private readonly IRecorderStatusCommandProvider _recorderStatusCommandProvider;

        public EmeterRecorderUcFactory(FileVersion fileVersion, PVInstrument model,
            IRecorderStatusCommandProvider recorderStatusCommandProvider)
        {
            _fileVersion = fileVersion;
            _model = model;
            _recorderStatusCommandProvider = recorderStatusCommandProvider;
        }

        /// <summary>
        /// create a new emeter recorder user control
        /// </summary>
        /// <param name="writeSettingsBatch">
        /// A batch that automatically adds commands to it after certain actions are done
        /// </param>
        /// <param name="recorderStatus">
        /// Contains multiple IRecorderStatusProvider implementations that are
        /// used for querying individual recording statuses
        /// </param>
        public RecorderUC Create(WriteSettingsBatch writeSettingsBatch, IRecorderStatusContainer recorderStatus)
        {
            // Both command factories are bound to the emeter recorder type, so start and stop
            // commands only ever target energy-meter recording.
            var startRecorderCommandFactory = new RecorderStartCommandFactory(RecorderType.Emeter);
            var stopRecorderCommandFactory = new RecorderStopCommandFactory(RecorderType.Emeter);

            // Start and stop controllers share the same batch and the emeter status, so each sees
            // the state the other changes.
            var startRecorderController =
                new StartRecorderController(writeSettingsBatch, recorderStatus.EmeterRecorderStatus,
                    _recorderStatusCommandProvider, startRecorderCommandFactory);

            var stopRecorderController = new StopRecorderController(writeSettingsBatch,
                recorderStatus.EmeterRecorderStatus,
                _recorderStatusCommandProvider, stopRecorderCommandFactory);

            // Emeter constants are chosen by the file version, so the panel's limits follow the
            // connected instrument's firmware family.
            var constants = new EmeterConstantsProvider(_fileVersion).Get();

            return new EmeterRecorderUC(constants, _fileVersion, startRecorderController, stopRecorderController,
                recorderStatus.EmeterRecorderStatus);
        }

        /// <summary>
        /// Both the model and the instrument id must match; a supported model reporting any other
        /// instrument id is rejected.
        /// </summary>
        public bool IsInstrumentSupported => IsCorderCpaOrMavoLite() && IsLatestVersion();

        // ReSharper disable once InconsistentNaming
        private bool IsCorderCpaOrMavoLite() =>
            _model == PVInstrument.CorderCpa || _model == PVInstrument.Mavo500Lite;

        /// <summary>
        /// Only instrument id 5 passes; id 4, which other checks treat alongside 5, is excluded
        /// here.
        /// </summary>
        private bool IsLatestVersion() => _fileVersion.InstrumentId == 5;
    }
}
