/*
 * Wraps a replaceable snapshot manager behind a lock, so callers keep one object and one event
 * subscription while the real manager is swapped. It starts on a no-op manager, forwards
 * snapshot-change events from whichever manager is current, and routes reads through the lock.
 */
using System;
using System.ComponentModel;
using Elsalix.PowerView.PQ;

namespace Elsalix.PowerView.Analyzer.ViewSnapshots
{
    public class ViewSnapshotEventArgs : EventArgs
    {
        readonly ViewSnapshot _vs;
        public ViewSnapshot ViewSnapshot
        {
            get {return _vs;}
        }

        public ViewSnapshotEventArgs(ViewSnapshot vs)
        {
            _vs = vs;
        }
    }

    public class ViewSnapshotManagerWrapper : IViewSnapshotManager
    {
        readonly object _lock = new object();

        IViewSnapshotManager _manager;

        public ViewSnapshotManagerWrapper()
        {
            SwapManager(new DummyViewSnapshotManager());
        }

        /// <summary>
        /// Detaches, then attaches, under the lock, so events from the old manager stop reaching
        /// subscribers; the first call finds no old manager and skips the detach. Swapping does not
        /// itself raise ActiveSnapshotChanged.
        /// </summary>
        public void SwapManager(IViewSnapshotManager manager)
        {
            lock (_lock)
            {
                DetachHandlers(_manager);
                _manager = manager;
                AttachHandlers(_manager);
            }
        }

        void AttachHandlers(IViewSnapshotManager manager)
        {
            if (manager != null)
            {
                manager.ActiveSnapshotChanged += manager_ActiveSnapshotChanged;
            }
        }
        void DetachHandlers(IViewSnapshotManager manager)
        {
            if (manager != null)
            {
                manager.ActiveSnapshotChanged -= manager_ActiveSnapshotChanged;
            }
        }

        /// <summary>
        /// Forwards with the inner manager as sender, not the wrapper; handlers run outside the
        /// lock.
        /// </summary>
        void manager_ActiveSnapshotChanged(object sender, EventArgs e)
        {
            OnActiveSnapshotChanged(sender, e);
        }

        public ViewSnapshot ActiveSnapshot
        {
            get
            {
                lock(_lock)
                {
                    return _manager.ActiveSnapshot;
                }
            }
        }

        protected virtual void OnActiveSnapshotChanged(object sender, EventArgs e)
        {
            var handler = ActiveSnapshotChanged;
            if (handler != null)
            {
                handler(sender, e);                
            }
        }

        [Description("Raised when ActiveSnapshotChanged.")]
        public event EventHandler ActiveSnapshotChanged;

        /// <summary>
        /// Alternative raiser that names the wrapper as the sender.
        /// </summary>
        protected virtual void OnActiveSnapshotChanged(EventArgs e)
        {
            var handler = ActiveSnapshotChanged;
            if (handler != null)
                handler(this, e);
        }

        /// <summary>
        /// The lock keeps a concurrent swap from changing the manager in the middle of the call.
        /// </summary>
        public T GetViewProperty<T>(string viewName, string propertyName) where T : ViewProperty, new()
        {
            lock (_lock)
            {
                return _manager.GetViewProperty<T>(viewName, propertyName);
            }
        }
    }
}
