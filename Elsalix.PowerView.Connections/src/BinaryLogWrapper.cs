/*
 * Replays a recorded instrument session from a file as if it were a live port. OpenDevice loads
 * the whole capture into a BinaryQueue, a byte stream split into sections by the markers
 * [SENDING], [RECEIVING] and [CLEARING]. Writes move the queue past the matching sent section,
 * reads return the bytes after a [RECEIVING] marker up to the next marker, and clears skip past
 * the next [CLEARING]. So data comes out only in the order it was recorded, and a read yields
 * bytes only once writes have advanced the queue to a receive section. ReadInputBytes,
 * ClearBuffers and WriteToPort share one lock over the queue.
 */
namespace Elsalix.PowerView.Connections
{
    using System.Collections.Generic;
    using System.IO;
    using System.Text;
    using Common;

    public class BinaryLogWrapper : PortWrapper
    {
        protected override byte[] ReadInputBytes()
        {
            lock (_lock)
            {
                // If the head of the queue is not a receive section, the read returns an empty
                // array and consumes nothing.
                if (!_queue.StartsWith("[RECEIVING]"))
                {
                    return new byte[0];
                }

                _queue.Skip("[RECEIVING]".Length);
                return ReadUntilNextToken();
            }
        }

        protected override void ClosePort()
        {
            _queue.Clear();
            _open = false;
        }

        protected override bool IsOpen
        {
            get { return _open; }
        }

        protected override void ClearBuffers()
        {
            lock (_lock)
            {
                AdvanceAfter("[CLEARING]");
            }
        }

        protected override bool WriteToPort(byte[] buffer)
        {
            lock (_lock)
            {
                // A single 'W' byte is handled on its own path: once _voltscannerDetectionDone is
                // set, later 'W' writes return true and consume bytes only when the queue is
                // positioned at "[SENDING]W".
                if (buffer.Length == 1 && buffer[0] == 'W')
                {
                    if (_queue.StartsWith("[SENDING]W"))
                    {
                        AdvanceAfter("[SENDING]");

                        while (_queue.StartsWith("W"))
                        {
                            _queue.Skip(1);
                        }
                        
                        _voltscannerDetectionDone = true;
                    }

                    if (_voltscannerDetectionDone || _queue.StartsWith("[RECEIVING]"))
                    {
                        return true;
                    }

                    // Otherwise the queue jumps from one [SENDING] marker to the next until the
                    // data starts with 'W' or the queue is empty.
                    while (_queue.Length > 0 && !_queue.StartsWith("W"))
                    {
                        AdvanceAfter("[SENDING]");
                    }

                    while (_queue.StartsWith("W"))
                    {
                        _queue.Skip(1);
                    }

                    _voltscannerDetectionDone = true;
                }
                else
                {
                    // Any other write skips past the next [SENDING] marker and keeps going to
                    // later ones until a section starts with the written bytes, then consumes
                    // them; with no match the loop ends when the queue is empty.
                    AdvanceAfter("[SENDING]");

                    while (_queue.Length > 0 && !_queue.StartsWith(buffer))
                    {
                        AdvanceAfter("[SENDING]");
                    }

                    _queue.SkipIfStartsWith(buffer);
                }

                return true;
            }
        }

        private void AdvanceAfter(string buffer)
        {
            AdvanceAfter(Encoding.ASCII.GetBytes(buffer));
        }

        private void AdvanceAfter(byte[] buffer)
        {
            // skip until next buffer value and after skip that value as well
            _queue.SkipUntil(buffer);
            // The marker is skipped only if at least its length remains, so Skip never asks for
            // more bytes than the queue holds.
            if (_queue.Length >= buffer.Length)
            {
                _queue.Skip(buffer.Length);
            }
        }

        /// <summary>
        /// Copies one byte at a time until the queue is empty or starts with any of the three
        /// markers; for example, a remaining "AB[SENDING]..." returns {'A','B'} and leaves the
        /// queue at [SENDING].
        /// </summary>
        private byte[] ReadUntilNextToken()
        {
            var result = new List<byte>();
            while (true)
            {
                if (_queue.Length == 0 || QueueStartsWithToken())
                {
                    return result.ToArray();
                }

                result.AddRange(_queue.Dequeue(1));
            }
        }

        private bool QueueStartsWithToken()
        {
            foreach (var token in _tokens)
            {
                if (_queue.StartsWith(token))
                {
                    return true;
                }
            }

            return false;
        }

        protected override bool OpenDevice(ICommunicationParameters commParameters)
        {
            // Direct cast: any other parameter type throws InvalidCastException.
            var parameters = (SimulatedCommunicationParameters)commParameters;
            _filename = parameters.FileName;
            _open = true;

            // The whole capture is held in memory, and errors reading the file propagate from
            // File.ReadAllBytes.
            _queue.Enqueue(File.ReadAllBytes(_filename));

            return _open;
        }

        public override int WatchdogTimeMs
        {
            // 300000 ms, five minutes.
            get { return 300000; }
        }

        private readonly BinaryQueue _queue = new BinaryQueue();
        private readonly object _lock = new object();
        private readonly string[] _tokens = { "[SENDING]", "[RECEIVING]", "[CLEARING]" };
        private string _filename;
        private bool _open;
        private bool _voltscannerDetectionDone;
    }
}
