using System;
using System.Linq;
using Elsalix.PowerView.PQ;

namespace Elsalix.PowerView.Analyzer.ViewSnapshots
{
    /// <summary>
    /// Holds the snapshot a record analyzer shows: each view keeps its properties (annotations,
    /// zoom, ...) in the snapshot under its own name, created on first use.
    /// </summary>
    public class ViewSnapshotManager : IViewSnapshotManager
    {
        private readonly object _lock = new object();
        private ViewSnapshot _activeSnapshot;

        public ViewSnapshotManager(ViewSnapshot snapshot)
        {
            _activeSnapshot = snapshot ?? new ViewSnapshot();
        }

        public ViewSnapshot ActiveSnapshot
        {
            get
            {
                lock (_lock)
                {
                    return _activeSnapshot;
                }
            }
        }

        /// <summary>
        /// Shows another snapshot; the views read their properties from it again.
        /// </summary>
        public void SetActiveSnapshot(ViewSnapshot snapshot)
        {
            lock (_lock)
            {
                _activeSnapshot = snapshot ?? new ViewSnapshot();
            }
            ActiveSnapshotChanged?.Invoke(this, EventArgs.Empty);
        }

        public event EventHandler ActiveSnapshotChanged;

        public T GetViewProperty<T>(string viewName, string propertyName) where T : ViewProperty, new()
        {
            lock (_lock)
            {
                var view = _activeSnapshot.Views.FirstOrDefault(v => v != null && v.Name == viewName);
                if (view == null)
                {
                    view = new ViewInfo { Name = viewName };
                    _activeSnapshot.Views.Add(view);
                }
                var property = view.Properties.OfType<T>().FirstOrDefault(p => p.Name == propertyName);
                if (property == null)
                {
                    property = new T { Name = propertyName };
                    view.Properties.Add(property);
                }
                return property;
            }
        }
    }
}
