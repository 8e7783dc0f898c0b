/*
 * Abstract base for factories that build the set of views for a record; it holds the
 * RecordAnalyzer that the derived factories share.
 */
using System.Collections.Generic;
using DevExpress.XtraGrid.Views.Grid;
using Elsalix.PowerView;
using Elsalix.PowerView.Analyzer.Views.PowerPV;
using Elsalix.PowerView.Analyzer.Views.RecordViews;
using Elsalix.PowerView.Controls;
using Elsalix.PowerView.Presentation.ClassLocalization;
using Elsalix.PowerView.Presentation.TreeModel;

namespace Elsalix.PowerView.Analyzer.Views
{
    internal abstract class ViewsFactoryBase : IViewsFactory
    {
        public RecordAnalyzer RecordAnalyzer { get; }
        /// <summary>
        /// Null until a derived factory assigns it, as WaveformSnapshotRecordViewsFactory does
        /// inside CreateViews.
        /// </summary>
        public TableToChartZoomHighlight TableToChartZoom { get; internal set; }

        protected ViewsFactoryBase(RecordAnalyzer recordAnalyzer)
            => RecordAnalyzer = recordAnalyzer;

        public abstract IEnumerable<View> CreateViews();
    }
}
