/*
 * Starts a recorder through a chain of callbacks. The settings batch runs first, then the recorder
 * status is read, then the start command is sent, and after a one-second pause the status is read
 * again. Every follow-up command is enqueued on the same settings batch, so the chain moves
 * forward only as each command's callback fires. Each branch ends the batch with either the final
 * status or an error that names the failing step.
 */
using Elsalix.PowerView.V3.Common.Commands;
using Elsalix.PowerView.V3.Common.Commands.Base;
using Elsalix.PowerView.V3.Common.Commands.Batch;
using System;
using System.Reactive.Disposables;
using System.Threading.Tasks;

namespace Elsalix.PowerView.Analyzer.RemoteConfiguration
{
    /// <summary>
    /// The success result is the status read after starting, and the error type records which step
    /// of the chain failed.
    /// </summary>
    class StartRecorderController : CommandBatch<RecorderStatusInfo, StartRecorderControllerErrorParams>
    {
        /// <summary>
        /// Besides writing the settings, this batch is the queue that every later command in the
        /// chain is added to.
        /// </summary>
        private readonly WriteSettingsBatch _writeSettingsBatch;

        private readonly IRecorderStatus _recorderStatus;

        private readonly IRecorderStatusCommandProvider _recorderStatusCommandProvider;

        private readonly IRecorderStartCommandFactory _startCommandFactory;

        public StartRecorderController(WriteSettingsBatch writeSettingsBatch, IRecorderStatus recorderStatus, IRecorderStatusCommandProvider recorderStatusCommandProvider, IRecorderStartCommandFactory startCommandFactory)
        {
            _writeSettingsBatch = writeSettingsBatch;
            _recorderStatus = recorderStatus;
            _recorderStatusCommandProvider = recorderStatusCommandProvider;
            _startCommandFactory = startCommandFactory;
        }

        /// <summary>
        /// Both finish callbacks on the shared settings batch are assigned here, which replaces any
        /// callbacks set on it before.
        /// </summary>
        public override void Start()
        {
            // The status check runs only after the settings are written; a failed write ends the
            // start attempt with an error.
            _writeSettingsBatch.FinishedCallbackSuccess = () =>
			{
				var command = _recorderStatusCommandProvider.GetCommand();
				command.FinishedCallbackSuccess = Status_Success;
				// The status command goes into the same batch queue instead of being run on its
				// own.
				_writeSettingsBatch.Enqueue(command);
			};

            _writeSettingsBatch.FinishedCallbackError = () =>
            {
				FinishWithError(new StartRecorderControllerErrorParams(StartRecorderControllerErrorParams.ErrorInfoEnum.SETTINGS_NOT_WRITTEN, null));
			};
			_writeSettingsBatch.Start();
        }

        private void Status_Success(RecorderStatusInfo recorderStatusInfo)
        {
            // The start command is built and wired before the state check, but it is enqueued only
            // when the check passes.
            var command = _startCommandFactory.GetCommand();
            command.FinishedCallbackSuccess = StartRecorder_Success;
            command.FinishedCallbackError = StartRecorder_Error;
            // When the recorder is not ready to start, the chain ends with INVALID_STATE_BEFORE
            // and carries the status that was read.
            if (_recorderStatus.IsReadyToStart(recorderStatusInfo))
            {
                _writeSettingsBatch.Enqueue(command);
            }
            else
            {
                FinishWithError(new StartRecorderControllerErrorParams(StartRecorderControllerErrorParams.ErrorInfoEnum.INVALID_STATE_BEFORE, recorderStatusInfo));
            }
        }

        /// <summary>
        /// Because this method is async void, the callback that invokes it returns at the await,
        /// and the second status command is enqueued about 1000 ms later.
        /// </summary>
        private async void StartRecorder_Success(RecorderAnswer recorderAnswer)
        {
            var recorderStatusCmd = _recorderStatusCommandProvider.GetCommand();
            recorderStatusCmd.FinishedCallbackSuccess = StatusAfter_Success;
            await Task.Delay(1000);
            _writeSettingsBatch.Enqueue(recorderStatusCmd);
        }

        private void StatusAfter_Success(RecorderStatusInfo obj)
        {
            // Success requires the recorder to report that it can now be stopped; any other state
            // gives INVALID_STATE_AFTER together with that status.
            if (_recorderStatus.IsReadyToStop(obj))
            {
                FinishWithSuccess(obj);
            }
            else
            {
                FinishWithError(new StartRecorderControllerErrorParams(StartRecorderControllerErrorParams.ErrorInfoEnum.INVALID_STATE_AFTER, obj));
            }
        }

        private void StartRecorder_Error(RecorderAnswer recorderAnswer)
        {
            // The answer is not inspected, so every error from the start command is reported as
            // SD_CARD_FULL with no status.
            FinishWithError(new StartRecorderControllerErrorParams(StartRecorderControllerErrorParams.ErrorInfoEnum.SD_CARD_FULL, null));
        }
    }

    /// <summary>
    /// RecorderStatusInfo is null for SD_CARD_FULL and SETTINGS_NOT_WRITTEN and holds the status
    /// that was read for the two state errors.
    /// </summary>
    class StartRecorderControllerErrorParams
    {
        public ErrorInfoEnum ErrorInfo { get; private set; }

        public RecorderStatusInfo RecorderStatusInfo { get; private set; }

        public StartRecorderControllerErrorParams(ErrorInfoEnum errorInfoEnum, RecorderStatusInfo recorderStatusInfo)
        {
            ErrorInfo = errorInfoEnum;
            RecorderStatusInfo = recorderStatusInfo;
        }

        /// <summary>
        /// There is one value for each failure point in the start chain: the state before, the
        /// state after, the start command, and the settings write.
        /// </summary>
        internal enum ErrorInfoEnum
        {
            INVALID_STATE_BEFORE,
            INVALID_STATE_AFTER,
            SD_CARD_FULL,
            SETTINGS_NOT_WRITTEN,
        }
    }
}
