/*
 * Drives an upload as a chain of callbacks on the shared queue. It opens a device handle through
 * FallBackOpenFileBatch, then reads the local file block by block and sends each block through
 * FallbackUploadChunk, then closes the handle. Each acknowledged block advances both the transfer
 * count and the local reader, so any bytes the device did not accept start the next block.
 */
using System.IO;
using Elsalix.PowerView.V3.Common.Commands.Base;
using Elsalix.PowerView.V3.Common.Structures;
using Elsalix.PowerView.V3.Common.Utils;
using System.Collections.Generic;

namespace Elsalix.PowerView.V3.Common.Commands.Batch
{
	/// <summary>
	/// Uploads a local file to the device as SETTINGS.XML in 1024-byte blocks, each sent with a
	/// CRC.
	/// </summary>
	internal class UploadFileBatch : CommandBatch<string, TransferErrorType>
	{
		private readonly Queue<ICommand> _queue;
		private readonly string _filePath;
		private BinaryReader _reader;
		/// <summary>
		/// Stream position where the current block was read, kept so the reader can be moved back
		/// to the acknowledged point.
		/// </summary>
		private long _blockStartPosition;
		private readonly CrcCalculator _crcCalculator;
		private readonly FileEntry _fileEntry;
		private FileEntryTransferParams _transferParams;
		private const int BlockSizeBytes = 1024;
		private readonly int _protocolVersion;

		public UploadFileBatch(Queue<ICommand> queue, string filePath, int protocolVersion, CrcCalculator calculator)
		{
			_queue = queue;
			_filePath = filePath;
			_crcCalculator = calculator;
			_protocolVersion = protocolVersion;
			// FileSize is read from the local file here, at construction, and later decides when
			// the whole file counts as sent.
			_fileEntry = new FileEntry
			{
				FileName = "SETTINGS.XML",
				FileSize = new FileInfo(_filePath).Length
			};
		}

		public override void Start()
		{
			var batch = new FallBackOpenFileBatch(_fileEntry.FileName, _protocolVersion, FileAccess.Write, _queue);
			batch.FinishedCallbackSuccess = OpenFileCmd_Success;
			batch.FinishedCallbackError = () => FinishWithError(TransferErrorType.CANT_GET_FILEHANDLE);
			batch.Start();
		}

		private void OpenFileCmd_Success(int fileHandle)
		{
			// The transfer starts at offset zero on the handle the device returned, with 1024-byte
			// blocks.
			_transferParams = new FileEntryTransferParams(_fileEntry, 0, fileHandle, BlockSizeBytes, _protocolVersion);
			
			_reader = new BinaryReader(File.Open(_filePath, FileMode.Open, System.IO.FileAccess.Read));

			GenerateSendCmd();
		}

		private void GenerateSendCmd()
		{
			_blockStartPosition = _reader.BaseStream.Position;
			var readBytes = _reader.ReadBytes(BlockSizeBytes);

			// The CRC is sent as four uppercase hex digits, for example 0x1A2B as "1A2B".
			var crc = _crcCalculator.ComputeChecksum(readBytes).ToString("X4");
			var writeArgs = new WriteFileCmdArgs(readBytes, crc);

			var batch = new FallbackUploadChunk(_queue, writeArgs, _transferParams);

			batch.FinishedCallbackSuccess = UploadChunkSuccess;
			batch.FinishedCallbackError = UploadChunkError;
			batch.Start();
		}

		private void UploadChunkSuccess(WriteFileCmdArgs writeFileCmdArgs)
		{
			// Advances by the count the device acknowledged, and moves the reader back to match it.
			_transferParams.IncreaseBytesTransfered(writeFileCmdArgs.NumberOfBytesSuccessful);
			// For example, a block read from 2048 with 700 bytes acknowledged puts the reader at
			// 2748, so the next block starts with the 324 unsent bytes.
			_reader.BaseStream.Position = _blockStartPosition + writeFileCmdArgs.NumberOfBytesSuccessful;
			if (!_transferParams.IsWholeFileTransfered)
			{
				GenerateSendCmd();
			}
			else
			{
				_reader.Close();
                // A failed close is handled like a successful one: the upload still finishes with
                // the local path.
                var cmd = new CloseFileCmd(_transferParams.FileHandle, _protocolVersion)
                {
                    FinishedCallbackSuccess = i => FinishWithSuccess(_filePath),
                    FinishedCallbackError = i => FinishWithSuccess(_filePath)
                };

                _queue.Enqueue(cmd);
            }
		}

		private void UploadChunkError(WriteFileCmdArgs writeFileCmdArgs)
		{
			_reader.Close();
			// Any chunk failure is reported as MAX_CRC_EXCEEDED, whatever the chunk's own cause.
			FinishWithError(TransferErrorType.MAX_CRC_EXCEEDED);
		}
	}
}
