/*
 * An IViewSnapshotSource that carries only a name, hands out one lazily created
 * DummyViewSnapshotManager and discards every subscription to its change event.
 */
namespace Elsalix.PowerView.Analyzer.ViewSnapshots
{
    using System;

    public class DummyViewSnapshotSource : IViewSnapshotSource
    {
        private IViewSnapshotManager _mgr;

        public DummyViewSnapshotSource(string name)
        {
            Name = name;
        }

        /// <summary>
        /// Created on the first read and the same instance is returned after that.
        /// </summary>
        public IViewSnapshotManager SnapshotManager =>
            _mgr ?? (_mgr = new DummyViewSnapshotManager());

        public event EventHandler<SnapshotPropertyEventArgs> SnapshotDataChanged
        {
            add { }
            remove { }
        }

        public string Name { get; }
    }
}
