using System;
using System.Collections.Generic;
using System.Reactive.Linq;
using System.Reactive.Subjects;
using System.Windows.Forms;
using DevExpress.XtraGrid;
using Elsalix.PowerView.Analyzer.ViewControls;

namespace Elsalix.PowerView.Analyzer.Views
{
    /// <summary>
    /// The alarms table of a V3 record above the preview tabs of the selected alarm (the
    /// waveform and inrush records around it). Focusing a row publishes its time span and phases
    /// on ParentEventChanged. When the record suppressed extended alarm capture there is nothing
    /// to preview and the table fills the control.
    /// </summary>
    public class AlarmViewerV3 : UserControl, ISupportGridControl
    {
        private readonly MyGridControl _grid = new MyGridControl();
        private readonly MyGridView _gridView = new MyGridView();
        private readonly Subject<SelectedEventIdArgs> _parentEventChanged = new Subject<SelectedEventIdArgs>();

        public AlarmViewerV3(IUpdatePreview preview, bool emptyEventList)
        {
            _gridView.GridControl = _grid;
            _gridView.OptionsBehavior.Editable = false;
            _gridView.OptionsBehavior.ReadOnly = true;
            _gridView.OptionsView.ShowGroupPanel = false;
            _gridView.FocusedRowChanged += GridView_FocusedRowChanged;
            // The alarm type tells the system alarms from the others, so, as the view's grid
            // info says, its column is shown only when the system alarms are.
            _gridView.DataSourceChanged += (s, e) => _gridView.Columns["AlarmType"].Visible = ViewOptions.Current.Display.ShowNativeEventsInRecordAnalyzer;
            _grid.MainView = _gridView;
            _grid.Dock = DockStyle.Fill;

            if (emptyEventList)
            {
                Controls.Add(_grid);
                return;
            }

            var tabs = new TabControl { Dock = DockStyle.Fill };
            tabs.TabPages.AddRange(preview.TabPages.ToArray());
            var split = new SplitContainer { Dock = DockStyle.Fill, Orientation = Orientation.Horizontal };
            split.Panel1.Controls.Add(_grid);
            split.Panel2.Controls.Add(tabs);
            Controls.Add(split);
        }

        public IObservable<SelectedEventIdArgs> ParentEventChanged
        {
            get { return _parentEventChanged.AsObservable(); }
        }

        public GridControl GridControl
        {
            get { return _grid; }
        }

        private void GridView_FocusedRowChanged(object sender, DevExpress.XtraGrid.Views.Base.FocusedRowChangedEventArgs e)
        {
            var row = _gridView.GetDataRow(e.FocusedRowHandle);
            if (row == null)
                return;
            var phases = row["PhaseList"] as List<int> ?? new List<int>();
            _parentEventChanged.OnNext(new SelectedEventIdArgs(e.FocusedRowHandle, Convert.ToDateTime(row["StartTime"]),
                Convert.ToDateTime(row["EndTime"]), phases));
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing)
                _parentEventChanged.OnCompleted();
            base.Dispose(disposing);
        }
    }
}
