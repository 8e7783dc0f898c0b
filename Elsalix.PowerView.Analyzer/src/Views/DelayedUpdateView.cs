using System.Collections.Generic;

using System.Linq;

using System.Threading;
using Elsalix.PowerView.Common;
using Elsalix.PowerView.Presentation.TreeModel;

namespace Elsalix.PowerView.Analyzer.Views
{
    /// <inheritdoc />
    /// <summary>
    /// This views implements a delayed update mechanism
    /// Whenever display is to be updated, we wait a while
    /// and get all the request to update the view that arrived in that period of time
    /// Then we perform one screen update for all those requests, by getting the latest values.
    /// </summary>
    internal abstract class DelayedUpdateView : MultipleView
    {
        private readonly object _nodesLock = new object();
        private IList<IDataNodeView> _nodesToDisplay = new List<IDataNodeView>();
        private readonly DelayedGuiEvent _dataUpdateEvent = new DelayedGuiEvent();

        protected abstract void UpdateNow(IEnumerable<IDataNodeView> dataNodes);

        /// <summary>
        /// InitInternal - Initializes any internal structures and other resources
        /// </summary>
        protected override void InitInternal()
        {
            // Start listening thread
            var updateLoopThread = new Thread(UpdateLoop) { IsBackground = true, Priority = ThreadPriority.BelowNormal };
            updateLoopThread.Start();
        }

        /// <summary>
        /// The list is read without the lock, so the count can be slightly stale, which is
        /// acceptable for this check.
        /// </summary>
        public override bool ContainsData => _nodesToDisplay.Count > 0;

        protected override void Dispose(bool disposing)
        {
            _dataUpdateEvent.Close();
            base.Dispose(disposing);
        }

        private void UpdateLoop()
        {
            while (!Disposed)
            {
                // The call blocks until a notify comes and then no further notify arrives for 20
                // ms, so a burst of requests becomes one redraw.
                _dataUpdateEvent.WaitNotifyAndWaitUntilIdle(20);
                if (!Disposed)
                {
                    // The redraw is queued to the GUI thread because controls must only be touched
                    // from that thread.
                    GuiThreadQueue.Add(UpdateSafe);
                }
            }
            _dataUpdateEvent.Close();
        }

        private void UpdateSafe()
        {
            lock (_nodesLock)
            {
                // The lock is held during UpdateNow so the node list cannot be replaced part way
                // through a redraw.
                if (_nodesToDisplay.Count > 0)
                {
                    UpdateNow(_nodesToDisplay);
                }
            }
        }

        public override void UpdateMultiple(IEnumerable<IDataNodeView> dataNodes)
        {
            if (UpdateDataOnly)
            {
                // When only data is being updated the call runs at once on the caller's thread and
                // _nodesToDisplay is left untouched.
                UpdateNow(dataNodes);
            }
            else
            {
                GetSupportedNodesSafe(dataNodes);
                _dataUpdateEvent.Notify();
            }
        }

        public override void UpdateImmediately(IDataNodeView dataNode)
        {
            UpdateImmediately(dataNode.GetSelectedChildViews());
        }

        public void UpdateImmediately(IEnumerable<IDataNodeView> dataNodes)
        {
            GetSupportedNodesSafe(dataNodes);
            // This runs outside the lock, so a concurrent replacement may be picked up; the list
            // is replaced and never changed in place.
            UpdateNow(_nodesToDisplay);
        }

        private void GetSupportedNodesSafe(IEnumerable<IDataNodeView> dataNodes)
        {
            var supportedNodes = dataNodes.Where(dataNode => IsDataSupported(dataNode.DataNodeType)).ToList();
            lock (_nodesLock)
            {
                // The list is swapped whole rather than changed in place, so any reader holding
                // the old list sees a consistent set.
                _nodesToDisplay = supportedNodes;
            }
        }
    }
}
