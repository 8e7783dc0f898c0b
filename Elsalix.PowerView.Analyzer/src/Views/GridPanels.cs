using System.Windows.Forms;
using DevExpress.XtraGrid;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Views.Grid;
using Elsalix.PowerView.Analyzer.ViewControls;
using Elsalix.PowerView.Presentation;

namespace Elsalix.PowerView.Analyzer.Views
{
    /// <summary>
    /// A read-only grid filling the panel, the base of the simple table panels of the views.
    /// </summary>
    public class GridPanel : UserControl
    {
        private readonly MyGridControl _grid = new MyGridControl { Dock = DockStyle.Fill };
        private readonly MyGridView _gridView = new MyGridView();

        public GridPanel()
        {
            _gridView.GridControl = _grid;
            _gridView.OptionsBehavior.Editable = false;
            _gridView.OptionsBehavior.ReadOnly = true;
            _gridView.OptionsView.ShowGroupPanel = false;
            _grid.MainView = _gridView;
            Controls.Add(_grid);
        }

        public GridControl GridControl
        {
            get { return _grid; }
        }

        public GridView GridView
        {
            get { return _gridView; }
        }

        protected GridColumn AddColumn(string fieldName, string caption)
        {
            var column = new GridColumn { FieldName = fieldName, Name = fieldName, Caption = caption, VisibleIndex = _gridView.Columns.Count };
            _gridView.Columns.Add(column);
            return column;
        }
    }

    /// <summary>
    /// The flagged intervals of a record (time and the flags of each flicker measurement); the
    /// view binds a table and lets the grid make its columns.
    /// </summary>
    public class FlaggedDataPanel : GridPanel
    {
    }

    /// <summary>
    /// The raw flags of a record per interval with the currents and frequency beside them.
    /// </summary>
    public class CustomTabularFlagsPanel : GridPanel
    {
        public readonly GridColumn gcTime;
        public readonly GridColumn gcFlag;
        public readonly GridColumn gcI1;
        public readonly GridColumn gcI2;
        public readonly GridColumn gcI3;
        public readonly GridColumn gcIN;
        public readonly GridColumn cgFreq;

        public CustomTabularFlagsPanel()
        {
            gcTime = AddColumn("Time", Localization.GetString("Time"));
            gcFlag = AddColumn("Flag", "Flag");
            gcI1 = AddColumn("I1", "I1");
            gcI2 = AddColumn("I2", "I2");
            gcI3 = AddColumn("I3", "I3");
            gcIN = AddColumn("IN", "IN");
            cgFreq = AddColumn("Freq", "f");
        }

        public GridControl gridControl1
        {
            get { return GridControl; }
        }
    }

    /// <summary>
    /// The custom 10-minute table; Show10MinData says whether it has data to show.
    /// </summary>
    public class CustomTabularDataPanel10Min : CustomTabularDataPanel
    {
        public bool Show10MinData { get; set; }
    }

    /// <summary>
    /// The custom 15-minute aggregation table; Show15MinData says whether it has data to show.
    /// </summary>
    public class CustomTabularDataPanel15Min : CustomTabularDataPanel
    {
        public bool Show15MinData { get; set; }
    }
}
