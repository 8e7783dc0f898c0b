/*
 * Shows a record's RMS values in a grid that has no sorting or filtering of its own. An injected
 * factory wraps the node's RMS list in a sorter, which builds the tables and filter that are
 * loaded into the control. GetDefaultGuiControl must run before Update, SimpleReportComponents or
 * Control, because it creates the RmsValuesXtraGridCtl they use.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;

using System.ComponentModel;
using System.Linq;

using Elsalix.PowerView.Analyzer.Reports;
using Elsalix.PowerView.Analyzer.Views.PowerPV;
using Elsalix.PowerView.Analyzer.WindowsForms;
using Elsalix.PowerView.Presentation;
using Elsalix.PowerView.Presentation.ClassLocalization;
using Elsalix.PowerView.Presentation.TreeModel;

namespace Elsalix.PowerView.Analyzer.Views
{
    /// <summary>
    /// Displays the RMS specific view
    /// </summary>
    public class RmsValuesXtraGridView : SortedFilteredXtraGridView<LocalizedRmsSingleRow>
    {
        private readonly Func<BindingList<LocalizedRmsSingleRow>, RmsValuesSortPV> _rmsValuesSorterFactory;
        private RmsValuesXtraGridCtl _ctl;

        /// <summary>
        /// Always true, whatever the data, so the view counts as having data as soon as it is
        /// shown.
        /// </summary>
        public override bool ContainsData { get; } = true;

        public RmsValuesXtraGridView(Func<BindingList<LocalizedRmsSingleRow>, RmsValuesSortPV> rmsValuesSorterFactory, bool isViewStatic = true)
        {
            _rmsValuesSorterFactory = rmsValuesSorterFactory;
            // Set once here; the default of true is used unless a caller passes false.
            IsStatic = isViewStatic;
        }

        public override Control Control => _ctl;

        public override bool IsStatic { get; }

        protected override bool AllowFiltering => false;

        public override void SetSupportedGuiControl(Control control)
        {
            _ctl = control as RmsValuesXtraGridCtl;
        }

        public override bool IsDataSupported(DataNodeType dataNodeType)
        {
            return dataNodeType == DataNodeType.LoggingData;
        }

        /// <summary>
        /// Reads the filter from the current control, so it needs GetDefaultGuiControl to have run.
        /// </summary>
        public override IEnumerable<ISimpleReportComponent> SimpleReportComponents => new[] {new SortedFilteredXtraGridViewRmsTableReportComponent<LocalizedRmsSingleRow>(this,_ctl.Filter)}.AsEnumerable();

        public override void Update(IDataNodeView dataNode)
        {
            // The factory gets the node's RMS list; SortRmsValues must run before Tables and
            // Filter are read.
            var dataSorter = _rmsValuesSorterFactory(dataNode.RmsList);
            dataSorter.SortRmsValues();
            _ctl.LoadMe(dataSorter.Tables, dataSorter.Filter);
        }

        protected override BindingList<LocalizedRmsSingleRow> GetLocalizedRowList(IDataNodeView dataNode)
        {
            return new BindingList<LocalizedRmsSingleRow>();
        }

        protected override bool AllowSorting => false;
       
        public override string Name => Localization.GetInvariantString("ViewNameRmsValues");

        public override string Text => Localization.GetString("ViewNameRmsValues");

        public override int SortOrder => 203;

        public override int FocusPriority => 203;

        public override Control GetDefaultGuiControl()
        {
            InitInternal();
            _ctl = new RmsValuesXtraGridCtl();
            // base.SetSupportedGuiControl is called directly so the base view gets the inner grid,
            // while _ctl keeps the wrapping control; the override here would cast the grid and
            // leave _ctl null.
            base.SetSupportedGuiControl(_ctl.GridControl);
            return _ctl;
        }

        public override bool IsRecordSupported(IDataNodeView recordDataNode)
        {
            return recordDataNode.DataNodeType.IsNodeTypeRecordIp();
        }

    }
}
