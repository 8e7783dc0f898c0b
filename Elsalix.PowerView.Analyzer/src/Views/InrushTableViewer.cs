/*
 * Shows a record's inrush events in a read-only DevExpress grid with three columns, above the
 * control of an InrushPreview, in a horizontal split. Callers set the peak-current column's
 * caption and number format from the record's unit and formatter through SetColumnText and
 * SetValuePattern. When the focused row changes, the row's StartTime and TriggerChannel fields are
 * read from its DataRow and sent out through ParentEventChanged.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using DevExpress.Utils;
using DevExpress.XtraGrid;
using DevExpress.XtraGrid.Columns;
using Elsalix.PowerView.Analyzer.ViewControls;
using Elsalix.PowerView.PQ;
using Elsalix.PowerView.Presentation;

namespace Elsalix.PowerView.Analyzer.Views
{
    /// <summary>
    /// The inrush table: the inrush events of a record (start time, trigger channels, peak
    /// current) above the preview of the selected one. Focusing a row raises ParentEventChanged
    /// with its trigger time and channels.
    /// </summary>
    public class InrushTableViewer : UserControl, ISupportGridControl
    {
        private readonly MyGridControl _grid = new MyGridControl();
        private readonly MyGridView _gridView = new MyGridView();
        /// <summary>
        /// FieldName binds each column to a field of the grid's data source; the trigger column
        /// shows TriggerChannelString, while the focus handler reads the raw TriggerChannel field.
        /// </summary>
        private readonly GridColumn _startTime = new GridColumn { FieldName = "StartTime", Name = "StartTime", VisibleIndex = 0 };
        private readonly GridColumn _trigger = new GridColumn { FieldName = "TriggerChannelString", Name = "TriggerChannelString", VisibleIndex = 1 };
        private readonly GridColumn _currentMax = new GridColumn { FieldName = "CurrentMax", Name = "CurrentMax", VisibleIndex = 2 };

        public event EventHandler<GridSelectedInrushArgs> ParentEventChanged;

        public InrushTableViewer(InrushPreview preview)
        {
            _startTime.Caption = Localization.GetString("StartTime");
            _trigger.Caption = Localization.GetString("TriggerChannel");
            _startTime.DisplayFormat.FormatType = FormatType.DateTime;
            // The regex appends .fff after the seconds of the culture's long time pattern, so
            // times show milliseconds: H:mm:ss becomes H:mm:ss.fff and a pattern with :s becomes
            // :s.fff. A pattern without seconds is left unchanged.
            _startTime.DisplayFormat.FormatString = System.Globalization.DateTimeFormatInfo.CurrentInfo.ShortDatePattern + " "
                + System.Text.RegularExpressions.Regex.Replace(System.Globalization.DateTimeFormatInfo.CurrentInfo.LongTimePattern, "(:ss|:s)", "$1.fff");

            _gridView.Columns.AddRange(new[] { _startTime, _trigger, _currentMax });
            _gridView.GridControl = _grid;
            // Editing is switched off both ways, so the grid stays display-only.
            _gridView.OptionsBehavior.Editable = false;
            _gridView.OptionsBehavior.ReadOnly = true;
            _gridView.OptionsView.ShowGroupPanel = false;
            _gridView.FocusedRowChanged += GridView_FocusedRowChanged;
            _grid.MainView = _gridView;
            _grid.Dock = DockStyle.Fill;

            var split = new SplitContainer { Dock = DockStyle.Fill, Orientation = Orientation.Horizontal };
            split.Panel1.Controls.Add(_grid);
            // The preview's control is docked into the lower panel and becomes a child of this
            // viewer.
            Control previewControl = preview.Control;
            previewControl.Dock = DockStyle.Fill;
            split.Panel2.Controls.Add(previewControl);
            Controls.Add(split);
        }

        public GridControl GridControl
        {
            get { return _grid; }
        }

        public void SetColumnText(UnitInfo unitInfo)
        {
            // The caption is the localized CurrentMax text followed by the unit in square
            // brackets. The caption is set only when this is called.
            _currentMax.Caption = Localization.GetString("CurrentMax") + " [" + Localization.GetUnit(unitInfo) + "]";
        }

        public void SetValuePattern(FloatingPointFormatter formatter)
        {
            _currentMax.DisplayFormat.FormatType = FormatType.Numeric;
            _currentMax.DisplayFormat.FormatString = formatter.Format;
        }

        private void GridView_FocusedRowChanged(object sender, DevExpress.XtraGrid.Views.Base.FocusedRowChangedEventArgs e)
        {
            // GetDataRow yields null when the focused handle has no underlying DataRow, and no
            // event is raised in that case.
            var row = _gridView.GetDataRow(e.FocusedRowHandle);
            if (row == null)
                return;
            // A TriggerChannel value that is not a sequence of ints, DBNull included, becomes an
            // empty channel list.
            var channels = row["TriggerChannel"] as IEnumerable<int> ?? new int[0];
            // The first argument is always 0 here, and the start time goes through
            // Convert.ToDateTime.
            ParentEventChanged?.Invoke(this, new GridSelectedInrushArgs(0, Convert.ToDateTime(row["StartTime"]), channels));
        }
    }
}
