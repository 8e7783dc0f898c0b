using System;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Runtime.CompilerServices;
using System.Windows.Forms;

using Elsalix.PowerView.Common;
using DevExpress.Data;
using DevExpress.Utils;
using DevExpress.XtraGrid;
using DevExpress.XtraGrid.Locations;
using DevExpress.XtraGrid.Menu;
using DevExpress.XtraGrid.Views.Base;
using DevExpress.XtraGrid.Views.Grid;
using DevExpress.XtraGrid.Views.Layout;
using DevExpress.XtraPrinting;

namespace Elsalix.PowerView.Analyzer.ViewControls
{
    public class MyGridViewBase : GridView
    {
        public MyGridViewBase()
            : this(null)
        {
        }

        /// <summary>
        /// Row handles stay at -1 while no drag is in progress; SelectRows ignores any negative
        /// handle.
        /// </summary>
        private int _startRowHandle = -1;
        private int _currentRowHandle = -1;

        protected MyGridViewBase(GridControl grid) : base(grid)
        {
            InitializeComponent();
            
            // Grouped columns stay visible in the grid, so grouping never hides the column's
            // values.
            OptionsView.ShowGroupedColumns = true;
            
            // The handler is empty; the subscription has no effect on grouping.
            EndGrouping += new EventHandler(MyGridView_EndGrouping);

            LookAndFeel.SetSkinStyle(LookAndFeel.SkinName);
        }

        void MyGridView_EndGrouping(object sender, EventArgs e)
        {
        }

        protected override string ViewName
        {
            get
            {
                return "MyGridView";
            }
        }

        protected override BaseGridController CreateDataController()
        {
            return new MyDataController();
        }

        /// <summary>
        /// Each call replaces the whole selection with the range between the two handles, so
        /// dragging back shrinks it again.
        /// </summary>
        private void SelectRows(ColumnView gv, int startRow, int endRow)
        {
            // A handle of -1 means the press or the pointer is off any row; nothing is selected
            // then.
            if (startRow > -1 && endRow > -1)
            {
                gv.BeginSelection();
                gv.ClearSelection();
                gv.SelectRange(startRow, endRow);
                gv.EndSelection();
            }
        }

        private int GetRowAt(GridView gv, int x, int y)
        {
            return gv.CalcHitInfo(new Point(x, y)).RowHandle;
        }

        private void gdvRmsTable_MouseDown(object sender, MouseEventArgs e)
        {
            // The row under the press anchors the drag range; a press outside rows stores a
            // negative handle and disables selection for the drag.
            _startRowHandle = GetRowAt(sender as GridView, e.X, e.Y);
        }
        
        private void gdvRmsTable_MouseUp(object sender, MouseEventArgs e)
        {
            // Resetting both handles makes the next drag start fresh, so a first move always
            // counts as a change.
            _startRowHandle = -1;
            _currentRowHandle = -1;
        }

        private void gdvRmsTable_MouseMove(object sender, MouseEventArgs e)
        {
            // Moves without the left button held are not drags and must not touch the selection.
            if ((e.Button & MouseButtons.Left) == 0)
            {
                return;
            }
           
            int rowHendle = GetRowAt(sender as GridView, e.X, e.Y);
            // Reselecting only when the pointer crosses into another row avoids rebuilding the
            // selection on every pixel of movement.
            if (_currentRowHandle != rowHendle)
            {
                _currentRowHandle = rowHendle;
                this.SelectRows(sender as GridView, _startRowHandle, _currentRowHandle);
            }
        }


        private void InitializeComponent()
        {
            ((System.ComponentModel.ISupportInitialize)(this)).BeginInit();
            ((DevExpress.XtraGrid.Views.Base.ColumnViewOptionsSelection)(this.OptionsSelection)).MultiSelect = true;
            this.OptionsView.EnableAppearanceOddRow = true;
            this.OptionsView.ShowIndicator = false;
            this.MouseDown += new System.Windows.Forms.MouseEventHandler(this.gdvRmsTable_MouseDown);
            this.MouseUp += new System.Windows.Forms.MouseEventHandler(this.gdvRmsTable_MouseUp);
            this.MouseMove += new System.Windows.Forms.MouseEventHandler(this.gdvRmsTable_MouseMove);
            this.OptionsCustomization.AllowQuickHideColumns = false;
            
            ((System.ComponentModel.ISupportInitialize)(this)).EndInit();
        }
    }

    public class MyDataController : CurrencyDataController
    {
        /// <summary>
        /// Group rows whose key prints as an empty string are removed from the visible list,
        /// together with their place in the rows shown.
        /// </summary>
        protected override void BuildVisibleIndexes()
        {
            base.BuildVisibleIndexes();
            // With no grouping there are no group rows to filter, so the base result stands.
            if (GroupedColumnCount == 0)
                return;
           
            // The visible list is copied out first because it is cleared and refilled in the loop.
            int[] buffer = new int[VisibleIndexes.Count];
            VisibleIndexes.CopyTo(buffer, 0);
            VisibleIndexes.Clear();
            foreach (int visilbeIndex in buffer)
            {
                if (!IsGroupRowHandle(visilbeIndex))
                {
                    VisibleIndexes.Add(visilbeIndex);
                    continue;
                }
                object groupBy = base.GetGroupRowValue(visilbeIndex);
                // A group key of null prints as an empty string here.
                if (Convert.ToString(groupBy) != string.Empty)
                    VisibleIndexes.Add(visilbeIndex);
            }
        }
    }
}
