/*
 * Hosts a read-only master-detail event grid next to a master event chart, with a preview control
 * in the second split panel. SetDataSource binds a DataTable of PQEventGridAdapter rows to the
 * master view; detail rows under the SubEvents relation are LocalizedPQEventGridAdapter objects.
 * Focus moves in the master raise ParentEventChanged, focus moves in a detail view raise
 * SubEventChanged, and gcEvents_FocusedViewChanged re-raises one of them when focus crosses
 * between the two.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Windows.Forms;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Views.Base;
using DevExpress.XtraGrid.Views.Grid;
using Elsalix.PowerView.Common;
using Elsalix.PowerView.Controls;
using Elsalix.PowerView.PQ;
using Elsalix.PowerView.Presentation.ClassLocalization;

namespace Elsalix.PowerView.Analyzer.Views
{
	public partial class EventViewerV3 : UserControl, ISupportGridControl
	{
		private readonly IPreviewControl _previewControl;
		internal ChartDetailedEventView DetailedChartView;

		public event EventHandler<SelectedEventIdArgs> ParentEventChanged;
		public event EventHandler<SelectedEventIdArgs> SubEventChanged;

		public DevExpress.XtraGrid.GridControl GridControl
		{
			get { return gcEvents; }
		}

		public MasterEventChart EventChart
		{
			get { return eventChart1; }
		}

		public DetailEventChart DetailedEventChart
		{
			// Null when the preview's event view control is not a DetailEventChart, and then
			// OnEventHovered and the master focus handler throw.
			get { return DetailedChartView.Control as DetailEventChart; }
		}

        /// <summary>
        /// Skips InitializeComponent, so the designer fields and DetailedChartView stay null on
        /// this path.
        /// </summary>
        public EventViewerV3()
        {
        }

        public EventViewerV3(IPreviewControl previewControl)
		{
			_previewControl = previewControl;
			// Must run first, because SetDateTimePattern writes to the date editor it creates and
			// InitDetailViews adds to its split container.
			InitializeComponent();
			SetDateTimePattern();
			InitDetailViews();
		}

		protected virtual void InitDetailViews()
		{
			DetailedChartView = _previewControl.EventView;
			splitContainer1.Panel2.Controls.Add(_previewControl.GetPreviewControl());
		}

		public void OnEventHovered(DateTime start, DateTime stop)
		{
			DetailedEventChart.HighlightEvent(start, stop);
		}

		private void SetDateTimePattern()
		{
			string pattern = System.Globalization.DateTimeFormatInfo.CurrentInfo.ShortDatePattern
				+ " " + System.Globalization.DateTimeFormatInfo.CurrentInfo.LongTimePattern;
			// Adds milliseconds after the seconds field, so M/d/yyyy h:mm:ss tt becomes M/d/yyyy
			// h:mm:ss.fff tt; :ss is tried before :s so two-digit seconds are not split.
			pattern = System.Text.RegularExpressions.Regex.Replace(pattern, "(:ss|:s)", "$1.fff");
			repositoryItemDateEdit1.DisplayFormat.FormatString = pattern;
		}
        
		private void gridView1_FocusedRowObjectChanged(object sender, DevExpress.XtraGrid.Views.Base.FocusedRowChangedEventArgs e)
		{
			// Master rows come back as DataRowView because a DataTable is bound, and any other
			// handle gives null and is ignored.
			System.Data.DataRowView rowView = gridView1.GetRow(e.FocusedRowHandle) as System.Data.DataRowView;
			if (rowView == null)
			{
				return;
			}
			System.Data.DataRow currentRow = rowView.Row;
			DateTime startTime = Convert.ToDateTime(currentRow["StartTime"]);
			DateTime endTime = Convert.ToDateTime(currentRow["EndTime"]);
			// Id must hold a boxed int and PhaseList a List<int>, or the casts throw.
			int id = (int)currentRow["Id"];
			List<int> list = (List<int>)currentRow["PhaseList"];
			OnParentEventChanged(id, startTime, endTime, list);
			DetailedEventChart.HighlightEvent(null);
		}

		protected virtual void OnSubEventChanged(int id, DateTime startTime, DateTime endTime, List<int> list)
		{
			SubEventChanged?.Invoke(this, new SelectedEventIdArgs(id, startTime, endTime, list));
		}

		protected virtual void OnParentEventChanged(int id, DateTime startTime, DateTime endTime, List<int> list)
		{
			ParentEventChanged?.Invoke(this, new SelectedEventIdArgs(id, startTime, endTime, list));
		}

		private void gridView2_FocusedRowObjectChanged(object sender, DevExpress.XtraGrid.Views.Base.FocusedRowChangedEventArgs e)
		{
			// Reads the row from whichever view has focus, but only while that view is named
			// gridView2.
			if (GridControl.FocusedView.Name != "gridView2")
			{
				return;
			}
			object obj = GridControl.FocusedView.GetRow(e.FocusedRowHandle);
			if (!(obj is LocalizedPQEventGridAdapter))
			{
				return;
			}
			LocalizedPQEventGridAdapter row = (LocalizedPQEventGridAdapter)obj;
			DateTime startTime = row.StartTime;
			DateTime endTime = row.EndTime;
			List<int> list = row.PhaseList;
			// Sub-events report their Number as the id.
			int number = row.Number;
			OnSubEventChanged(number, startTime, endTime, list);
		}

		private void gcEvents_FocusedViewChanged(object sender, DevExpress.XtraGrid.ViewFocusEventArgs e)
		{
			if (e.PreviousView == null)
			{
				return;
			}
			if (e.PreviousView.Name == "gridView1")
			{
				// Focus moved from the master into a detail view, so row handle 0 of that view is
				// reported as the selected sub-event.
				this.gridView2_FocusedRowObjectChanged(sender, new DevExpress.XtraGrid.Views.Base.FocusedRowChangedEventArgs(-1, 0));
				return;
			}
			this.gridView1_FocusedRowObjectChanged(sender, new DevExpress.XtraGrid.Views.Base.FocusedRowChangedEventArgs(-1, gridView1.FocusedRowHandle));
		}

		public void SetDataSource(IEnumerable<LocalizedPQEvent> listOfRows)
		{
			// Each item must be a LocalizedPQMultiphaseEvent or the cast throws during conversion,
			// and i gives each adapter its zero-based position.
			IEnumerable<PQEventGridAdapter> list = listOfRows.Cast<LocalizedPQMultiphaseEvent>().Select((element, i) => new PQEventGridAdapter(element, i));
			GridControl.DataSource = DataTableHelper.ConvertToDataTable(list);
		}

		private void gridView1_MasterRowGetRelationDisplayCaption(object sender, MasterRowGetRelationNameEventArgs e)
		{
			e.RelationName = Analyzer.Properties.Resources.SubEvents;
		}
	}
}
