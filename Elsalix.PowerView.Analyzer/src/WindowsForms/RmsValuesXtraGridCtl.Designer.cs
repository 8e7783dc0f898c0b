namespace Elsalix.PowerView.Analyzer.WindowsForms
{
    partial class RmsValuesXtraGridCtl
    {
        private System.ComponentModel.IContainer components = null;

        public DevExpress.XtraGrid.MyGridControl gdcRmsTable;
        public Elsalix.PowerView.Analyzer.ViewControls.MyGridView gdvRmsTable;
        private DevExpress.XtraGrid.Columns.GridColumn colSymbol;
        private DevExpress.XtraGrid.Columns.GridColumn colName;
        private DevExpress.XtraGrid.Columns.GridColumn colPhaseNum1;
        private DevExpress.XtraGrid.Columns.GridColumn colPhaseNum2;
        private DevExpress.XtraGrid.Columns.GridColumn colPhaseNum3;
        private DevExpress.XtraGrid.Columns.GridColumn colPhaseNum0;
        private DevExpress.XtraGrid.Columns.GridColumn colTotal;
        private DevExpress.XtraGrid.Columns.GridColumn colUnit;
        private DevExpress.XtraGrid.Columns.GridColumn colTableIndex;
        private DevExpress.XtraGrid.Columns.GridColumn colTableHeaderIndex;
        private DevExpress.XtraGrid.Columns.GridColumn colSubTableName;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.gdcRmsTable = new DevExpress.XtraGrid.MyGridControl();
            this.gdvRmsTable = new Elsalix.PowerView.Analyzer.ViewControls.MyGridView();
            this.colSymbol = new DevExpress.XtraGrid.Columns.GridColumn();
            this.colName = new DevExpress.XtraGrid.Columns.GridColumn();
            this.colPhaseNum1 = new DevExpress.XtraGrid.Columns.GridColumn();
            this.colPhaseNum2 = new DevExpress.XtraGrid.Columns.GridColumn();
            this.colPhaseNum3 = new DevExpress.XtraGrid.Columns.GridColumn();
            this.colPhaseNum0 = new DevExpress.XtraGrid.Columns.GridColumn();
            this.colTotal = new DevExpress.XtraGrid.Columns.GridColumn();
            this.colUnit = new DevExpress.XtraGrid.Columns.GridColumn();
            this.colTableIndex = new DevExpress.XtraGrid.Columns.GridColumn();
            this.colTableHeaderIndex = new DevExpress.XtraGrid.Columns.GridColumn();
            this.colSubTableName = new DevExpress.XtraGrid.Columns.GridColumn();
            ((System.ComponentModel.ISupportInitialize)(this.gdcRmsTable)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.gdvRmsTable)).BeginInit();
            this.SuspendLayout();
            // 
            // gdcRmsTable
            // 
            this.gdcRmsTable.Dock = System.Windows.Forms.DockStyle.Fill;
            this.gdcRmsTable.Location = new System.Drawing.Point(0, 0);
            this.gdcRmsTable.LookAndFeel.SkinName = "Visual Studio 2013 Light";
            this.gdcRmsTable.LookAndFeel.UseDefaultLookAndFeel = false;
            this.gdcRmsTable.MainView = this.gdvRmsTable;
            this.gdcRmsTable.Name = "gdcRmsTable";
            this.gdcRmsTable.Size = new System.Drawing.Size(512, 460);
            this.gdcRmsTable.TabIndex = 0;
            this.gdcRmsTable.ViewCollection.AddRange(new DevExpress.XtraGrid.Views.Base.BaseView[] {
            this.gdvRmsTable});
            // 
            // gdvRmsTable
            // 
            this.gdvRmsTable.Columns.AddRange(new DevExpress.XtraGrid.Columns.GridColumn[] {
            this.colSymbol,
            this.colName,
            this.colPhaseNum1,
            this.colPhaseNum2,
            this.colPhaseNum3,
            this.colPhaseNum0,
            this.colTotal,
            this.colUnit,
            this.colTableIndex,
            this.colTableHeaderIndex,
            this.colSubTableName});
            this.gdvRmsTable.GridControl = this.gdcRmsTable;
            this.gdvRmsTable.GroupCount = 2;
            this.gdvRmsTable.Name = "gdvRmsTable";
            this.gdvRmsTable.OptionsBehavior.AllowPixelScrolling = DevExpress.Utils.DefaultBoolean.False;
            this.gdvRmsTable.OptionsBehavior.AutoExpandAllGroups = true;
            this.gdvRmsTable.OptionsBehavior.Editable = false;
            this.gdvRmsTable.OptionsBehavior.ImmediateUpdateRowPosition = false;
            this.gdvRmsTable.OptionsBehavior.ReadOnly = true;
            this.gdvRmsTable.OptionsCustomization.AllowColumnMoving = false;
            this.gdvRmsTable.OptionsCustomization.AllowFilter = false;
            this.gdvRmsTable.OptionsCustomization.AllowQuickHideColumns = false;
            this.gdvRmsTable.OptionsCustomization.AllowSort = false;
            this.gdvRmsTable.OptionsDetail.EnableMasterViewMode = false;
            this.gdvRmsTable.OptionsSelection.EnableAppearanceFocusedCell = false;
            this.gdvRmsTable.OptionsSelection.MultiSelect = true;
            this.gdvRmsTable.OptionsView.ShowColumnHeaders = false;
            this.gdvRmsTable.OptionsView.ShowGroupedColumns = true;
            this.gdvRmsTable.OptionsView.ShowGroupPanel = false;
            this.gdvRmsTable.SortInfo.AddRange(new DevExpress.XtraGrid.Columns.GridColumnSortInfo[] {
            new DevExpress.XtraGrid.Columns.GridColumnSortInfo(this.colTableIndex, DevExpress.Data.ColumnSortOrder.Ascending),
            new DevExpress.XtraGrid.Columns.GridColumnSortInfo(this.colSubTableName, DevExpress.Data.ColumnSortOrder.Ascending)});
            this.gdvRmsTable.CustomDrawGroupRow += new DevExpress.XtraGrid.Views.Base.RowObjectCustomDrawEventHandler(this.gdvRmsTable_CustomDrawGroupRow);
            this.gdvRmsTable.RowStyle += new DevExpress.XtraGrid.Views.Grid.RowStyleEventHandler(this.gdvRmsTable_RowStyle);
            // 
            // colSymbol
            // 
            this.colSymbol.AppearanceCell.Options.UseTextOptions = true;
            this.colSymbol.AppearanceCell.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Center;
            this.colSymbol.FieldName = "Symbol";
            this.colSymbol.Name = "colSymbol";
            this.colSymbol.Visible = true;
            this.colSymbol.VisibleIndex = 0;
            // 
            // colName
            // 
            this.colName.FieldName = "Name";
            this.colName.Name = "colName";
            this.colName.Visible = true;
            this.colName.VisibleIndex = 1;
            // 
            // colPhaseNum1
            // 
            this.colPhaseNum1.AppearanceCell.Options.UseTextOptions = true;
            this.colPhaseNum1.AppearanceCell.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Far;
            this.colPhaseNum1.FieldName = "PhaseNum1";
            this.colPhaseNum1.Name = "colPhaseNum1";
            this.colPhaseNum1.Visible = true;
            this.colPhaseNum1.VisibleIndex = 2;
            // 
            // colPhaseNum2
            // 
            this.colPhaseNum2.AppearanceCell.Options.UseTextOptions = true;
            this.colPhaseNum2.AppearanceCell.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Far;
            this.colPhaseNum2.FieldName = "PhaseNum2";
            this.colPhaseNum2.Name = "colPhaseNum2";
            this.colPhaseNum2.Visible = true;
            this.colPhaseNum2.VisibleIndex = 3;
            // 
            // colPhaseNum3
            // 
            this.colPhaseNum3.AppearanceCell.Options.UseTextOptions = true;
            this.colPhaseNum3.AppearanceCell.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Far;
            this.colPhaseNum3.FieldName = "PhaseNum3";
            this.colPhaseNum3.Name = "colPhaseNum3";
            this.colPhaseNum3.Visible = true;
            this.colPhaseNum3.VisibleIndex = 4;
            // 
            // colPhaseNum0
            // 
            this.colPhaseNum0.AppearanceCell.Options.UseTextOptions = true;
            this.colPhaseNum0.AppearanceCell.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Far;
            this.colPhaseNum0.FieldName = "PhaseNum0";
            this.colPhaseNum0.Name = "colPhaseNum0";
            this.colPhaseNum0.Visible = true;
            this.colPhaseNum0.VisibleIndex = 5;
            // 
            // colTotal
            // 
            this.colTotal.AppearanceCell.Options.UseTextOptions = true;
            this.colTotal.AppearanceCell.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Far;
            this.colTotal.FieldName = "Total";
            this.colTotal.Name = "colTotal";
            this.colTotal.Visible = true;
            this.colTotal.VisibleIndex = 6;
            // 
            // colUnit
            // 
            this.colUnit.AppearanceCell.Options.UseTextOptions = true;
            this.colUnit.AppearanceCell.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Center;
            this.colUnit.FieldName = "Unit";
            this.colUnit.Name = "colUnit";
            this.colUnit.Visible = true;
            this.colUnit.VisibleIndex = 7;
            // 
            // colTableIndex
            // 
            this.colTableIndex.FieldName = "TableIndex";
            this.colTableIndex.Name = "colTableIndex";
            // 
            // colTableHeaderIndex
            // 
            this.colTableHeaderIndex.FieldName = "TableHeaderIndex";
            this.colTableHeaderIndex.Name = "colTableHeaderIndex";
            // 
            // colSubTableName
            // 
            this.colSubTableName.FieldName = "SubTableName";
            this.colSubTableName.Name = "colSubTableName";
            // 
            // RmsValuesXtraGridCtl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.gdcRmsTable);
            this.Name = "RmsValuesXtraGridCtl";
            this.Size = new System.Drawing.Size(512, 460);
            ((System.ComponentModel.ISupportInitialize)(this.gdcRmsTable)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.gdvRmsTable)).EndInit();
            this.ResumeLayout(false);
        }
    }
}
