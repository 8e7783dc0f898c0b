/*
 * Downloads the device's settings file by chaining commands through the shared queue. It saves the
 * parameters, requests a version, and lists the directory entries that match the settings-file
 * pattern. It then hands the first listed entry to a file download batch, which writes into a new
 * temp file. A failed save closes file handles and calls Start again, and each call to Start
 * counts as an attempt. When attempts run out, the batch ends with SD_CARD_PROBLEM.
 */
using Elsalix.PowerView.V3.Common.Commands.Base;
using Elsalix.PowerView.V3.Common.Commands.GetCommandHandler;
using Elsalix.PowerView.V3.Common.Specification;
using Elsalix.PowerView.V3.Common.Structures;
using System.Collections.Generic;
using System.IO;

namespace Elsalix.PowerView.V3.Common.Commands.Batch
{
    internal class DownloadSettingsBatch : CommandBatch<string, TransferErrorType>
    {
        private readonly Queue<ICommand> _queue;
        private readonly IsSettingsFileEntrySpecification _isIsValidFileEntrySpec;
        private readonly int _protocolVersion;
        /// <summary>
        /// Counts calls to Start since the last successful save.
        /// </summary>
        private int _retryNo;
        private const int MaxRetries = 3;

        public DownloadSettingsBatch(Queue<ICommand> queue, int protocolVersion)
        {
            _queue = queue;
            _protocolVersion = protocolVersion;
            _isIsValidFileEntrySpec = new IsSettingsFileEntrySpecification();
        }

        public override void Start()
        {
            // The count is raised before the check, so with MaxRetries 3 the calls give 1, 2, then
            // 3, and the third call ends the batch. At most two saves are queued per run.
            _retryNo++;
            if (_retryNo >= MaxRetries)
            {
                Download_Error(TransferErrorType.SD_CARD_PROBLEM);
                return;
            }

            var cmd = new ParametersSaveCmd()
            {
                FinishedCallbackSuccess = ParametersSave_Success,
                FinishedCallbackError = ParametersSave_Error
            };

            _queue.Enqueue(cmd);
        }

        private void ParametersSave_Error()
        {
            // After a failed save, a handle-closing batch runs with 5 passed to it, and its
            // success calls Start again as a further attempt.
            var batch = new CloseFileHandlersBatch(_queue, _protocolVersion, 5);
            batch.FinishedCallbackSuccess = Start;
            batch.Start();
        }

        private void ParametersSave_Success()
        {
            // A successful save clears the attempt count.
            _retryNo = 0;
            var cmd = new VerCmd()
            {
                FinishedCallbackSuccess = VerCmd_Success
            };

            _queue.Enqueue(cmd);
        }

        private void VerCmd_Success(string version)
        {
            var dirCmd = new DirOrDirSetCmd();
            // DirOrDirSetCmd picks the listing command from the version string and filters entries
            // with the settings spec.
            CommandBase<string[]> cmd = dirCmd.Get(version, _isIsValidFileEntrySpec);
            cmd.FinishedCallbackSuccess = DirCmd_CallbackSuccess;
            _queue.Enqueue(cmd);
        }

        private void DirCmd_CallbackSuccess(string[] strings)
        {
            // The spec also acts as the entry parser, and only the first returned line is
            // downloaded.
            FileEntry fileEntry = ((IFileEntryParser)_isIsValidFileEntrySpec).Parse(strings[0]);
            // The download lands in a fresh path created by Path.GetTempFileName.
            var handler = new OptimisedGetHandler(Path.GetTempFileName());

            var batch = new DownloadFileBatch(_queue, fileEntry, handler, _protocolVersion);
            batch.FinishedCallbackSuccess = Download_Success;
            batch.FinishedCallbackError = Download_Error;
            batch.Start();
        }

        private void Download_Success(string s)
        {
            FinishWithSuccess(s);
        }

        private void Download_Error(TransferErrorType transferErrorType)
        {
            FinishWithError(transferErrorType);
        }
    }
}
