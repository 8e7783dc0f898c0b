/*
 * No-op snapshot manager: its event never fires, each property request returns a fresh default
 * instance, and it holds one empty snapshot.
 */
using System;
using Elsalix.PowerView.PQ;

namespace Elsalix.PowerView.Analyzer.ViewSnapshots
{
    public class DummyViewSnapshotManager:IViewSnapshotManager
    {        
        public event EventHandler ActiveSnapshotChanged { add { } remove { } }

        public T GetViewProperty<T>(string viewName, string propertyName) where T : ViewProperty, new()
        {
            return new T();
        }

        public ViewSnapshot ActiveSnapshot
        {
            get;
        } = new ViewSnapshot();
    }
}
