/*
 * Declares the contracts for view snapshots. A source exposes its manager and raises property
 * change events. The manager looks up typed view properties by view name and property name, and
 * announces when the active snapshot changes.
 */
using Elsalix.PowerView.PQ;
using System;

namespace Elsalix.PowerView.Analyzer.ViewSnapshots
{
    public interface IViewSnapshotSource
    {
        IViewSnapshotManager SnapshotManager { get; }

        event EventHandler<SnapshotPropertyEventArgs> SnapshotDataChanged;

        string Name { get; }
    }

    public interface IViewPropertyProvider<T>
    {
        ViewSnapshot ActiveSnapshot { get; }
        ViewInfo ActiveView { get; }
        T Property { get; }
    }

    public interface IViewSnapshotManager
    {
        T GetViewProperty<T>( string viewName, string propertyName ) where T : ViewProperty, new();
        ViewSnapshot ActiveSnapshot { get; }

        event EventHandler ActiveSnapshotChanged;
    }

}
