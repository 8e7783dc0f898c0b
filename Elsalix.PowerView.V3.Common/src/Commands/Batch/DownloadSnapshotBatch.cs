/*
 * Chains two steps through callbacks on the shared command queue. First a snapshot command is
 * enqueued, and its success yields the device's file entry. That entry then drives a
 * DownloadFileBatch, which writes the file locally. Start only enqueues, so the batch ends later,
 * either with the string the download reports or with a transfer error.
 */
using Elsalix.PowerView.V3.Common.Commands.Base;
using Elsalix.PowerView.V3.Common.Commands.GetCommandHandler;
using Elsalix.PowerView.V3.Common.Structures;
using System.Collections.Generic;
using System.IO;

namespace Elsalix.PowerView.V3.Common.Commands.Batch
{
    /// <summary>
    /// Asks the device to write a fixed snapshot file, then downloads it into the given folder
    /// under the device's file name.
    /// </summary>
    internal class DownloadSnapshotBatch : CommandBatch<string, TransferErrorType>
    {
        private readonly Queue<ICommand> _queue;
        private readonly string _folderPath;
        private readonly int _protocolVersion;

        public DownloadSnapshotBatch(Queue<ICommand> queue, string folderPath, int protocolVersion)
        {
            _queue = queue;
            _folderPath = folderPath;
            _protocolVersion = protocolVersion;
        }

        public override void Start()
        {
            // The error callback casts the command's error value straight to TransferErrorType, so
            // the device's code reaches the caller unchanged.
            var cmd = new SnapshotFixFileCmd(_protocolVersion)
            {
                FinishedCallbackSuccess = Snapshot_Created,
				FinishedCallbackError = error => FinishWithError((TransferErrorType)error)
			};

            _queue.Enqueue(cmd);
        }

        private void Snapshot_Created(FileEntry fileEntry)
        {
            // The local target is the folder joined with the entry's FileName. For example, folder
            // "out" and name "S1.DAT" give "out\S1.DAT" on Windows.
            var handleSnapshot = new OptimisedGetHandler(Path.Combine(_folderPath, fileEntry.FileName));

            // Passes the stored protocol version, like the other download batches.
            var batch = new DownloadFileBatch(_queue, fileEntry, handleSnapshot, _protocolVersion);
            batch.FinishedCallbackSuccess = Download_Success;
            batch.FinishedCallbackError = Download_Error;
            batch.Start();
        }

        private void Download_Success(string obj)
        {
            // Passes on whatever string DownloadFileBatch reports as its result.
            FinishWithSuccess(obj);
        }

        private void Download_Error(TransferErrorType obj)
        {
            FinishWithError(obj);
        }
    }
}
