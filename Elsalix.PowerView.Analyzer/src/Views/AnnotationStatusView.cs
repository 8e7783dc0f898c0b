/*
 * Keeps an annotation explorer in step with the document's view snapshot. The constructor stores
 * both collaborators and subscribes to the parent's ViewSnapshotDataChanged event, and each raised
 * event passes its snapshot straight to ShowAnnotations. UpdateView instead pulls the snapshot
 * from the active record analyzer, and passes null when no analyzer is active.
 */
using Elsalix.PowerView.Analyzer.ViewSnapshots;
namespace Elsalix.PowerView.Analyzer.Views
{
    internal class AnnotationStatusView
    {
        private readonly DocumentParent _docParent;
        private readonly AnnotationExplorer _annExplorer;

        public AnnotationStatusView(DocumentParent docParent, AnnotationExplorer annotationExplorer)
        {
            _docParent = docParent;
            _annExplorer = annotationExplorer;
            AttachHandlers();
        }

        protected void AttachHandlers()
        {
            _docParent.ViewSnapshotDataChanged += _docParent_ViewSnapshotDataChanged;
        }

        /// <summary>
        /// Removes the handler that AttachHandlers added. Until this runs, the parent's event holds
        /// a reference to this view and keeps forwarding snapshots to the explorer.
        /// </summary>
        protected void DetachHandlers()
        {
            _docParent.ViewSnapshotDataChanged -= _docParent_ViewSnapshotDataChanged;
        }

        private void _docParent_ViewSnapshotDataChanged(object sender, ViewSnapshots.ViewSnapshotEventArgs e)
        {
            _annExplorer.ShowAnnotations(e.ViewSnapshot);
        }

        private void UpdateView()
        {
            PQ.ViewSnapshot viewSnapshot = GetActiveSnapshot();
            _annExplorer.ShowAnnotations(viewSnapshot);
        }

        private PQ.ViewSnapshot GetActiveSnapshot()
        {
            RecordAnalyzer recordAnalyzer = _docParent.GetActiveAnalyzer();
            if (recordAnalyzer == null)
            {
                return null;
            }

            return recordAnalyzer.GetViewSnapshot();
        }
    }
}
