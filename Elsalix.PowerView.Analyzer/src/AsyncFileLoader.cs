/*
 * Runs one asynchronous file load through a SerializerAsync while a non-modal progress dialog is
 * shown over the main form. Open resets the per-load flags, subscribes to the serializer's three
 * events, starts the async open and only then shows the dialog. Serializer events are re-posted to
 * the GUI target before any message box is shown. Success, opening failure, Abort and a user
 * cancel all end in OnFinished. OnFinished raises Finished and then calls Stop, which detaches the
 * handlers, disposes the serializer and closes the dialog.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;
using Elsalix.PowerView.Common;
using Elsalix.PowerView.PQ;
using Elsalix.PowerView.Presentation;


namespace Elsalix.PowerView.Analyzer
{
    class AsyncFileLoader<T> : IDisposable where T : IErrorCleanup
    {
        /// <summary>
        /// Set once a result has been reported, so _am_FormClosing can tell a user cancel from the
        /// close that Stop queues after a result.
        /// </summary>
        private bool _eventFired;
        private readonly object _eventFiredLock = new object();
        private SerializerAsync<T> _pqSerializer;
        private string _fileName;
        /// <summary>
        /// Set when the user picks Ignore on a validation failure, so a later successful open shows
        /// an extra notice.
        /// </summary>
        private bool _validationFailed;
        private readonly ISynchronizeInvoke _guiTarget;
        private AsyncLoadingMessage _am;
        /// <summary>
        /// True once the dialog is closing by itself, so CloseMessageBox does not call Close on it
        /// a second time.
        /// </summary>
        private bool _closing;

        public event EventHandler<DeserializedArgs<T>> Finished;

        /// <summary>
        /// Passes the loaded data, or null for cancel or failure, to Finished. With no subscriber
        /// the data is cleaned up here, since nothing else would receive it. Stop always runs
        /// afterwards.
        /// </summary>
        private void OnFinished(DeserializedArgs<T> e)
        {
            lock (_eventFiredLock)
            {
                _eventFired = true;
            }
            if (Finished != null)
            {
                Finished(this, e);
            }
            else if (e != null)
            {
                e.Data.DoCleanup();
            }
            Stop();
        }

        public AsyncFileLoader(ISynchronizeInvoke guiTarget)
        {
            _guiTarget = guiTarget;
        }


        public void Open(string fileName, SerializerAsync<T> pqSerializer)
        {
            Log.DebugWriteLine(this, "Open start");
            _fileName = fileName;
            _closing = false;
            lock (_eventFiredLock) { _eventFired = false; }
            _validationFailed = false;
            _pqSerializer = pqSerializer;
            // Handlers are attached before the async open starts, so a fast completion event is
            // not missed.
            AttachHandlers();
            Log.DebugWriteLine(this, "Starting async open");
            _pqSerializer.TryOpenAsync(fileName);
            Log.DebugWriteLine(this, "Creating new AsyncLoadingMessage");
            // A dialog left from an earlier Open is disposed before the new one replaces it.
            if (_am != null) _am.Dispose();
            _am = new AsyncLoadingMessage();
            _am.FormClosing += _am_FormClosing;
            _am.Owner = MDIParentForm.MainForm;
            Log.DebugWriteLine(this, "Showing dialog");
            _am.Show(MDIParentForm.MainForm);
        }

        /// <summary>
        /// Runs for the Cancel button and for the close that Stop queues. Clearing _am and setting
        /// _closing first stops Stop and CloseMessageBox from closing the form again. If no result
        /// was reported yet, this is a cancel and Finished gets null.
        /// </summary>
        private void _am_FormClosing(object sender, FormClosingEventArgs e)
        {
            if (_am != null)
            {
                _closing = true;
                _am.FormClosing -= _am_FormClosing;
                _am = null;
            }
            Stop();
            lock (_eventFiredLock)
            {
                if (!_eventFired)
                {
                    OnFinished(null);
                }
            }
        }

        private void AttachHandlers()
        {
            if (_pqSerializer == null) return;
            _pqSerializer.FileOpened += _pqSerializer_FileOpened;
            _pqSerializer.OpeningFailed += _pqSerializer_OpeningFailed;
            _pqSerializer.ValidationFailed += _pqSerializer_ValidationFailed;
        }

        private void DetachHandlers()
        {
            if (_pqSerializer == null) return;
            _pqSerializer.FileOpened -= _pqSerializer_FileOpened;
            _pqSerializer.OpeningFailed -= _pqSerializer_OpeningFailed;
            _pqSerializer.ValidationFailed -= _pqSerializer_ValidationFailed;
        }

        private void _pqSerializer_ValidationFailed(object sender, EventArgs e)
        {
            if (_guiTarget.InvokeRequired)
            {
                // Re-posts the call onto the GUI thread, because the message box must be shown
                // there.
                _guiTarget.BeginInvoke(new EventHandler(_pqSerializer_ValidationFailed), new object[] { this, e });
                return;
            }


            DialogResult res = MessageBox.Show(Localization.InvalidPQDataFile(_fileName, @"1.0"),Localization.GetString("ErrorInvalidPQDataFileTitle"), MessageBoxButtons.AbortRetryIgnore, MessageBoxIcon.Error);
            // Retry reopens the file unchanged. Ignore reopens it with _validationFailed set. Any
            // other answer (Abort) reports null.
            if (res == DialogResult.Retry)
            {
                _pqSerializer?.TryOpenAsync(_fileName);
                return;
            }
            if (res == DialogResult.Ignore)
            {
                _validationFailed = true;
                _pqSerializer?.TryOpenAsync(_fileName);
                return;
            }
            OnFinished(null);
        }

        /// <summary>
        /// Each step checks for null first, so a repeated call finds nothing left to release. The
        /// dialog close is queued with BeginInvoke rather than run inline, and any exception is
        /// logged instead of thrown.
        /// </summary>
        private void Stop()
        {
            try
            {
                DetachHandlers();
                if (_pqSerializer != null)
                {
                    _pqSerializer.Dispose();
                    _pqSerializer = null;
                }
                if (_am != null) _am.BeginInvoke((Action)(CloseMessageBox));
            }
            catch (Exception ex)
            {
                Log.WriteException(this, ex);
            }
        }

        private void CloseMessageBox()
        {
            try
            {
                // Skipped when the dialog is already in its own closing sequence.
                if (_am != null && !_closing) _am.Close();
            }
            catch (Exception ex)
            {
                Log.WriteException(this, ex);
            }
        }

        private void _pqSerializer_OpeningFailed(object sender, EventArgs e)
        {
            if (_guiTarget.InvokeRequired)
            {
                _guiTarget.BeginInvoke(new EventHandler(_pqSerializer_OpeningFailed), new object[] { this, e });
                return;
            }


            MessageBox.Show(Localization.GetAndFormat("ErrorInvalidPQDataFailedText", VendorInfo.AppNameShort),Localization.GetString("ErrorInvalidPQDataFileTitle"), MessageBoxButtons.OK, MessageBoxIcon.Error);
            // An opening failure always reports null after the error box.
            OnFinished(null);
        }

        private void _pqSerializer_FileOpened(object sender, DeserializedArgs<T> e)
        {
            if (_guiTarget.InvokeRequired)
            {
                _guiTarget.BeginInvoke(new EventHandler<DeserializedArgs<T>>(_pqSerializer_FileOpened), new object[] {this, e});
                return;
            }

            // Tells the user the file loaded even though its validation was ignored.
            if (_validationFailed)
                MessageBox.Show(Localization.InvalidPQDataFileSuccess(), Localization.GetString("ErrorInvalidPQDataSuccessTitle"),
                    MessageBoxButtons.OK, MessageBoxIcon.Information);
            OnFinished(e);
        }

        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        /// <summary>
        /// Only a disposing call runs Stop, which releases the serializer and closes the dialog.
        /// </summary>
        protected virtual void Dispose(bool disposing)
        {
            if (disposing)
            {
                Stop();
            }
        }
    }
}
