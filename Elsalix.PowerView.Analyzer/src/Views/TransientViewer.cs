/*
 * Shows transients in one read-only grid beside a docked TransientPreview control, and raises
 * ParentEventChanged with the trigger time and phase number each time the focused row changes.
 */
using System;
using System.Windows.Forms;
using DevExpress.Utils;
using DevExpress.XtraGrid.Views.Grid;
using Elsalix.PowerView.Common;

namespace Elsalix.PowerView.Analyzer.Views
{
	public partial class TransientViewer : UserControl, ISupportGridControl
	{
		public event EventHandler<GridSelectedTransientArgs> ParentEventChanged;

		public DevExpress.XtraGrid.GridControl GridControl
		{
			get { return gcTransients; }
		}

		private readonly TransientPreview _eventPreview;
		
		public TransientViewer(TransientPreview eventPreview)
		{
			_eventPreview = eventPreview;
			// Must precede the other two calls, which use the date editor and split container it
			// creates.
			InitializeComponent();
			SetDateTimePattern();
			InitDetailViews();
		}

		internal void InitDetailViews()
		{
			Control preview = _eventPreview.Control;
			preview.Dock = DockStyle.Fill;
			splitContainer1.Panel2.Controls.Add(preview);
		}

		private void SetDateTimePattern()
		{
			string pattern = System.Globalization.DateTimeFormatInfo.CurrentInfo.ShortDatePattern
				+ " " + System.Globalization.DateTimeFormatInfo.CurrentInfo.LongTimePattern;
			// Same millisecond extension as the event viewer, so h:mm:ss tt becomes h:mm:ss.fff
			// tt.
			pattern = System.Text.RegularExpressions.Regex.Replace(pattern, "(:ss|:s)", "$1.fff");
			repositoryItemDateEdit1.DisplayFormat.FormatString = pattern;
		}

		private void gridView1_FocusedRowObjectChanged(object sender, DevExpress.XtraGrid.Views.Base.FocusedRowChangedEventArgs e)
		{
			System.Data.DataRowView rowView = gridView1.GetRow(e.FocusedRowHandle) as System.Data.DataRowView;
			if (rowView == null)
				return;
			System.Data.DataRow currentRow = rowView.Row;
			DateTime triggerTime = Convert.ToDateTime(currentRow["TriggerTime"]);
			var phaseNo = currentRow["PhaseNo"];
			// The id is always 0, and PhaseNo must hold a boxed int, so DBNull or another numeric
			// type makes the cast throw.
			OnParentEventChanged(0, triggerTime, (int)phaseNo);
		}

		protected virtual void OnParentEventChanged(int id, DateTime triggerTime, int phase)
		{
			ParentEventChanged?.Invoke(this, new GridSelectedTransientArgs(id, triggerTime, phase));
		}
	}
}
