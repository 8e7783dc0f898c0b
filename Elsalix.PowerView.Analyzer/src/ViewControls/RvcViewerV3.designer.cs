// ReSharper disable once CheckNamespace
namespace Elsalix.PowerView.Analyzer.ViewControls
{
	partial class RvcViewerV3
	{
		/// <summary> 
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.IContainer components = null;

		/// <summary> 
		/// Clean up any resources being used.
		/// </summary>
		/// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
		protected override void Dispose(bool disposing)
		{
			if (disposing && (components != null))
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		#region Windows Form Designer generated code

		/// <summary> 
		/// Required method for Designer support - do not modify 
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(RvcViewerV3));
			this.gcRvc = new DevExpress.XtraGrid.MyGridControl();
			this.gridView1 = new MyGridView();
			this.gcStartTime = new DevExpress.XtraGrid.Columns.GridColumn();
			this.repositoryItemDateEdit1 = new DevExpress.XtraEditors.Repository.RepositoryItemDateEdit();
			this.gcDuration = new DevExpress.XtraGrid.Columns.GridColumn();
			this.gcDuMax = new DevExpress.XtraGrid.Columns.GridColumn();
			this.gcDuss = new DevExpress.XtraGrid.Columns.GridColumn();
			this.gcPhase = new DevExpress.XtraGrid.Columns.GridColumn();
			this.gcUnitInfo = new DevExpress.XtraGrid.Columns.GridColumn();
			((System.ComponentModel.ISupportInitialize)(this.gcRvc)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.gridView1)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.repositoryItemDateEdit1)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.repositoryItemDateEdit1.CalendarTimeProperties)).BeginInit();
			this.SuspendLayout();
			// 
			// gcRvc
			// 
			resources.ApplyResources(this.gcRvc, "gcRvc");
			this.gcRvc.MainView = this.gridView1;
			this.gcRvc.Name = "gcRvc";
			this.gcRvc.RepositoryItems.AddRange(new DevExpress.XtraEditors.Repository.RepositoryItem[] {
            this.repositoryItemDateEdit1});
			this.gcRvc.ViewCollection.AddRange(new DevExpress.XtraGrid.Views.Base.BaseView[] {
            this.gridView1});
			// 
			// gridView1
			// 
			this.gridView1.Columns.AddRange(new DevExpress.XtraGrid.Columns.GridColumn[] {
            this.gcStartTime,
            this.gcDuration,
            this.gcDuMax,
            this.gcDuss,
            this.gcPhase,
            this.gcUnitInfo});
			this.gridView1.GridControl = this.gcRvc;
			this.gridView1.Name = "gridView1";
			this.gridView1.OptionsBehavior.ReadOnly = true;
			this.gridView1.OptionsCustomization.AllowQuickHideColumns = false;
			this.gridView1.OptionsDetail.EnableMasterViewMode = false;
			this.gridView1.OptionsPrint.ExpandAllDetails = true;
			this.gridView1.OptionsPrint.PrintDetails = true;
			this.gridView1.OptionsSelection.MultiSelect = true;
			this.gridView1.OptionsView.EnableAppearanceOddRow = true;
			this.gridView1.OptionsView.ShowGroupPanel = false;
			this.gridView1.OptionsView.ShowIndicator = false;
			// 
			// gcStartTime
			// 
			resources.ApplyResources(this.gcStartTime, "gcStartTime");
			this.gcStartTime.ColumnEdit = this.repositoryItemDateEdit1;
			this.gcStartTime.FieldName = "StartTime";
			this.gcStartTime.Name = "gcStartTime";
			this.gcStartTime.OptionsColumn.AllowEdit = false;
			// 
			// repositoryItemDateEdit1
			// 
			resources.ApplyResources(this.repositoryItemDateEdit1, "repositoryItemDateEdit1");
			this.repositoryItemDateEdit1.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(((DevExpress.XtraEditors.Controls.ButtonPredefines)(resources.GetObject("repositoryItemDateEdit1.Buttons"))))});
			this.repositoryItemDateEdit1.CalendarTimeProperties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(((DevExpress.XtraEditors.Controls.ButtonPredefines)(resources.GetObject("repositoryItemDateEdit1.CalendarTimeProperties.Buttons"))))});
			this.repositoryItemDateEdit1.Name = "repositoryItemDateEdit1";
			// 
			// gcDuration
			// 
			resources.ApplyResources(this.gcDuration, "gcDuration");
			this.gcDuration.FieldName = "Duration";
			this.gcDuration.Name = "gcDuration";
			this.gcDuration.OptionsColumn.AllowEdit = false;
			// 
			// gcDuMax
			// 
			resources.ApplyResources(this.gcDuMax, "gcDuMax");
			this.gcDuMax.DisplayFormat.FormatString = "#,##0.000";
			this.gcDuMax.DisplayFormat.FormatType = DevExpress.Utils.FormatType.Numeric;
			this.gcDuMax.FieldName = "DuMax";
			this.gcDuMax.Name = "gcDuMax";
			this.gcDuMax.OptionsColumn.AllowEdit = false;
			// 
			// gcDuss
			// 
			resources.ApplyResources(this.gcDuss, "gcDuss");
			this.gcDuss.DisplayFormat.FormatString = "#,##0.000\"";
			this.gcDuss.DisplayFormat.FormatType = DevExpress.Utils.FormatType.Numeric;
			this.gcDuss.FieldName = "DuSs";
			this.gcDuss.Name = "gcDuss";
			this.gcDuss.OptionsColumn.AllowEdit = false;
			// 
			// gcPhase
			// 
			resources.ApplyResources(this.gcPhase, "gcPhase");
			this.gcPhase.FieldName = "Phase";
			this.gcPhase.Name = "gcPhase";
			this.gcPhase.OptionsColumn.AllowEdit = false;
			// 
			// gcUnitInfo
			// 
			resources.ApplyResources(this.gcUnitInfo, "gcUnitInfo");
			this.gcUnitInfo.FieldName = "Unit";
			this.gcUnitInfo.Name = "gcUnitInfo";
			// 
			// RvcViewerV3
			// 
			resources.ApplyResources(this, "$this");
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.Controls.Add(this.gcRvc);
			this.Name = "RvcViewerV3";
			((System.ComponentModel.ISupportInitialize)(this.gcRvc)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.gridView1)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.repositoryItemDateEdit1.CalendarTimeProperties)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.repositoryItemDateEdit1)).EndInit();
			this.ResumeLayout(false);

		}

		#endregion
		private DevExpress.XtraGrid.MyGridControl gcRvc;
		private DevExpress.XtraGrid.Columns.GridColumn gcDuration;
		private DevExpress.XtraGrid.Columns.GridColumn gcPhase;
		private DevExpress.XtraGrid.Columns.GridColumn gcStartTime;
		private DevExpress.XtraGrid.Columns.GridColumn gcDuMax;
		private DevExpress.XtraGrid.Columns.GridColumn gcDuss;
		private DevExpress.XtraGrid.Columns.GridColumn gcUnitInfo;
		private MyGridView gridView1;
		private DevExpress.XtraEditors.Repository.RepositoryItemDateEdit repositoryItemDateEdit1;
	}
}
