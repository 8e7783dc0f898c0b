/*
 * Grid view that shows the e-meter table of a record. GetDefaultGuiControl builds the viewer and
 * hands its grid to the base class before storing the viewer itself. Update then loads the parent
 * record into the viewer once per instance, and the row list used for sorting, filtering and
 * reports is read back from the grid's data source.
 */
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;
using Elsalix.PowerView.Analyzer.Reports;
using Elsalix.PowerView.Analyzer.ViewControls;
using Elsalix.PowerView.Presentation;
using Elsalix.PowerView.Presentation.TreeModel;
using Elsalix.PowerView.Common;

namespace Elsalix.PowerView.Analyzer.Views
{
    internal class EmeterView : SortedFilteredXtraGridView<EmeterViewerRow>
    {
        private EmeterViewer _viewer;
        public override Control GetDefaultGuiControl()
        {
            // Each call builds a new viewer and replaces the stored one.
            _viewer = new EmeterViewer();
            // The base class gets the inner grid, while the override below keeps the whole viewer
            // for Control and Update.
            base.SetSupportedGuiControl(_viewer.GridControl);
            SetSupportedGuiControl(_viewer);

            return _viewer;
        }

        public override void SetSupportedGuiControl(Control control)
        {
            _viewer = control as EmeterViewer;
        }

        public override Control Control { get { return _viewer; } }

        private bool _initialized;
        public override void Update(IDataNodeView dataNode)
        {
            if (dataNode == null)
                return;

            // Later updates are ignored, so the viewer keeps the first record it was given; a null
            // node returns before the flag is set and does not count.
            if (_initialized == true)
                return;

            _initialized = true;

            _viewer.SetData(dataNode.ParentRecord.PQRecord);
        }

        protected override bool AllowFiltering
        {
            get { return false; }
        }

        public override bool ContainsData { get { return true; } }
        public override bool IsDataSupported(DataNodeType dataNodeType) { return dataNodeType.IsNodeTypeEmeter(); }
        public override string Text { get { return Localization.GetString("EmeterViewTitle"); } }
        public override int SortOrder { get { return 500; } }
        public override int FocusPriority { get { return 600; } }


        protected override BindingList<EmeterViewerRow> GetLocalizedRowList(IDataNodeView dataNode)
        {
            // Rows come from whatever the viewer bound; the cast gives null when the source is not
            // a BindingList of e-meter rows.
            return _viewer.GridControl.DataSource as BindingList<EmeterViewerRow>;
        }

        protected override bool AllowSorting
        {
            get
            {
                return false;
            }
        }

        public override string Name { get { return "EmeterView"; } }



        public override bool IsRecordSupported(IDataNodeView recordDataNode)
        {
            // Only nodes of type RecordEmeter qualify.
            if (recordDataNode.DataNodeType != DataNodeType.RecordEmeter)
                return false;

            return true;
        }



        public override IEnumerable<ISimpleReportComponent> SimpleReportComponents
        {
            get { return new SortedFilteredXtraGridViewReportComponent<EmeterViewerRow>(this).FromSingleItem(); }
        }


    }
}
