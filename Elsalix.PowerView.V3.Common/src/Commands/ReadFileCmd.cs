/*
 * Reads one chunk of an open device file. The request names the handle and the number of bytes
 * wanted. The reply is a text header OK;count;!xxxx, where xxxx is four hex digits, ended by
 * newline and carriage return and followed by raw file bytes. Incoming bytes are first scanned for
 * that header, whose count and checksum are parsed. Every byte after the header is then collected
 * as file data, and the command succeeds when the collected count equals the announced count.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Elsalix.PowerView.V3.Common.Commands.Base;

namespace Elsalix.PowerView.V3.Common.Commands
{
    public class ReadFileCmd : CommandBase<ReadFileArgs, FileEntryTransferParams>, ITransferCommand
    {
        private int _crc;
        private readonly FileEntryTransferParams _entryTransferParams;
        private long _numberOfBytesReturned;
        private long _bytesTransferred;
        /// <summary>
        /// Switches HandleReceivedBytes from header scanning to raw data collection; once it is
        /// set, later chunks are never examined for the header again.
        /// </summary>
        private bool _isHeaderReceived;

        public ReadFileCmd(FileEntryTransferParams entryTransferParams)
        {
            _entryTransferParams = entryTransferParams;
        }

        public override string GetCommandString()
        {
            return string.Format("~SD;F_READ;{0};{1}\n\r", _entryTransferParams.FileHandle,
                _entryTransferParams.NumberOfBytesRequested);
        }

        protected override bool IsFinishedSuccessful()
        {
            return _isHeaderReceived && _bytesTransferred == _numberOfBytesReturned;
        }

        private void OnHeaderFinished()
        {
            _isHeaderReceived = true;

            // Only the digits are captured here. A header OK;512;!1a2b yields 512 here and 0x1a2b,
            // which is 6699, as the checksum below. int.Parse throws on a count beyond the Int32
            // range.
            string numOfBytesReturned = MatchInternalDataToRegex("(?<=OK;)(\\d+)(?=;![a-fA-F0-9]{4}\\n\\r)").ToString();

            _numberOfBytesReturned = int.Parse(numOfBytesReturned);

            string crc32Hex = MatchInternalDataToRegex("(?<=OK;\\d+;!)([a-fA-F0-9]{4})(?=\\n\\r)").ToString();

            _crc = Convert.ToInt32(crc32Hex, 16);
        }

        protected override bool IsFinishedWithError()
        {
            return MatchInternalDataToRegex(CommandRegexProvider.F_READErrorRegexString(_entryTransferParams.ProtocolVersion)).Success;
        }

        public bool IsHeaderFinished()
        {
            return _isHeaderReceived || MatchInternalDataToRegex("OK;\\d+;![a-fA-F0-9]{4}\\n\\r").Success;
        }

        public override void HandleReceivedBytes(byte[] data)
        {
            if (_isHeaderReceived)
            {
                ReceiveFileData(data);
                return;
            }

            // Bytes are added and the header pattern is tested one byte at a time, so the exact
            // byte that completes the header is known. The rest of that chunk then counts as file
            // data: in a 20-byte chunk whose header ends at index 14, that is bytes 15 to 19.
            for (var i = 0; i < data.Length; i++)
            {
                InternalData.Add(data[i]);

                if (IsHeaderFinished())
                {
                    OnHeaderFinished();
                    // Clearing drops the header text, so afterwards InternalData holds only file
                    // bytes, which GetSuccessArgument returns.
                    InternalData.Clear();
                    if (i >= data.Length - 1)
                    {
                        break;
                    }

                    byte[] returnedFileData = data.Skip(i + 1).Take(data.Length - (i + 1)).ToArray();

                    ReceiveFileData(returnedFileData);
                    break;
                }
            }
        }

        private void ReceiveFileData(ICollection<byte> data)
        {
            _bytesTransferred += data.Count();
            InternalData.AddRange(data);
        }

        /// <summary>
        /// Progress adds the bytes collected in this chunk to the offset already reached before the
        /// chunk was requested.
        /// </summary>
        public long GetBytesTransferred()
        {
            return _entryTransferParams.Transferred + InternalData.Count;
        }

        public long GetByteFileSize()
        {
            return _entryTransferParams.FileEntry.FileSize;
        }

        public override ReadFileArgs GetSuccessArgument()
        {
            return new ReadFileArgs(InternalData, _crc);
        }

        public override FileEntryTransferParams GetErrorArgument()
        {
            // Returns the same transfer parameters, so the offset reached before this chunk is
            // still available to whoever handles the error.
            return _entryTransferParams;
        }
    }
}
