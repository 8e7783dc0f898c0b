/*
 * Event arguments that carry one ViewProperty, set once at construction and exposed only through a
 * read-only property.
 */
namespace Elsalix.PowerView.Analyzer.ViewSnapshots
{
    using Elsalix.PowerView.PQ;
    using System;

    public class SnapshotPropertyEventArgs : EventArgs
    {
        private readonly ViewProperty _property;

        public ViewProperty Property => _property;

        public SnapshotPropertyEventArgs(ViewProperty prop)
        {
            _property = prop;
        }
    }
}
