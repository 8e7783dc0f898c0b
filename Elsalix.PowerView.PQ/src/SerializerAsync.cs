/*
 * Loads a file into a T on a background thread through an injected serializer and reports the
 * outcome through events. TryOpenAsync stores the file name, interrupts any earlier load still
 * running, and starts a new thread that runs the deserializer while a shared watchdog timer runs.
 * If the watchdog expires, Timeout is raised. When the load returns, the watchdog is stopped and
 * FileOpened or OpeningFailed is raised on the background thread.
 */
using Elsalix.PowerView.Common;
using System;
using System.Threading;

namespace Elsalix.PowerView.PQ
{
    public class SerializerAsync<T>
    {
        private Thread _backgroundThread;
        private readonly IPQSerializer<T> _pqSerializer;
        private WatchdogTimer _watchdogTimer;
        private string _fileName;

        public event EventHandler Timeout;

        protected void OnTimeout()
        {
            Timeout?.Invoke(this, EventArgs.Empty);
        }

        public event EventHandler<DeserializedArgs<T>> FileOpened;

        protected void OnFileOpened(T data)
        {
            FileOpened?.Invoke(this, new DeserializedArgs<T>(_fileName, data));
        }

        public event EventHandler ValidationFailed;

        protected void OnValidationFailed()
        {
            ValidationFailed?.Invoke(this, EventArgs.Empty);
        }

        public event EventHandler OpeningFailed;

        protected void OnOpeningFailed()
        {
            OpeningFailed?.Invoke(this, EventArgs.Empty);
        }

        public SerializerAsync(IPQSerializer<T> customSerializer)
        {
            _pqSerializer = customSerializer;
            // One watchdog is reused by every load. Its handler is attached here and removed in
            // Dispose.
            _watchdogTimer = new WatchdogTimer(10000);
            AttachHandlers();
        }

        ~SerializerAsync()
        {
            Dispose();
        }

        public void Dispose()
        {
            DetachHandlers(); // remove outside event dependencies so all events callbacks get removed on object disposal
            StopWatchdog();
            EndPreviousThread();
            _watchdogTimer = null;
            _backgroundThread = null;
        }

        private void AttachHandlers()
        {
            if (_watchdogTimer != null)
                _watchdogTimer.TimeExpired += _watchdogTimer_TimeExpired;
        }

        private void DetachHandlers()
        {
            if (_watchdogTimer != null)
                _watchdogTimer.TimeExpired -= _watchdogTimer_TimeExpired;
        }

        /// <summary>
        /// Interrupt only takes effect once the old thread blocks, waits or sleeps. The field keeps
        /// the old thread in that case until TryOpen replaces it. It is cleared directly only when
        /// there is no live thread other than the caller.
        /// </summary>
        private void EndPreviousThread()
        {
            var prevThread = _backgroundThread;
            if (prevThread != null)
                if (Thread.CurrentThread != prevThread)
                    if (prevThread.IsAlive)
                    {
                        prevThread.Interrupt();
                        return;
                    }

            _backgroundThread = null;
        }

        private void StartWatchdog()
        {
            _watchdogTimer?.Start();
        }

        private void StopWatchdog()
        {
            _watchdogTimer?.Stop();
        }

        public void TryOpenAsync(string fileName)
        {
            // The loop reads this field both to deserialize and to build the FileOpened arguments.
            _fileName = fileName;
            TryOpen();
        }

        private void TryOpen()
        {
            EndPreviousThread();
            _backgroundThread = new Thread(TryOpenLoop) { IsBackground = true };
            _backgroundThread.Start();
        }

        private void TryOpenLoop()
        {
            StartWatchdog();
            T data = default;

            try
            {
                data = _pqSerializer.XmlDeserialize(_fileName);
            }
            catch (Exception e)
            {
                // The exception is logged and swallowed, so the thread ends normally and the
                // failure surfaces as OpeningFailed.
                Log.WriteException(this, "Xml Unsafe Deserialization failed", e);
                if (e.InnerException != null)
                    Log.WriteException(this, "Inner exception: ", e.InnerException);
                data = default;
            }

            // The watchdog is stopped before any event is raised, so the time spent in event
            // handlers is not counted against it.
            StopWatchdog();

            // A null result counts as failure, whether the serializer returned it or the catch
            // block set it.
            if (data == null)
            {
                OnOpeningFailed();
                return;
            }

            OnFileOpened(data);
        }

        /// <summary>
        /// This only logs and raises Timeout. The load keeps running and may still raise FileOpened
        /// or OpeningFailed afterwards.
        /// </summary>
        private void _watchdogTimer_TimeExpired(object sender, EventArgs e)
        {
            Log.WriteLine(this, "Watchdog timeout while loading PQData");
            OnTimeout();
        }
    }
}
