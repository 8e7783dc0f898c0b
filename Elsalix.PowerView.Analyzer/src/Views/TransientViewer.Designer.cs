namespace Elsalix.PowerView.Analyzer.Views
{
	partial class TransientViewer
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

		#region Component Designer generated code

		/// <summary> 
		/// Required method for Designer support - do not modify 
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(TransientViewer));
            this.repositoryItemDateEdit1 = new DevExpress.XtraEditors.Repository.RepositoryItemDateEdit();
            this.gcTransients = new DevExpress.XtraGrid.MyGridControl();
            this.gridView1 = new Elsalix.PowerView.Analyzer.ViewControls.MyGridView();
            this.gdStartTime = new DevExpress.XtraGrid.Columns.GridColumn();
            this.gdEndTime = new DevExpress.XtraGrid.Columns.GridColumn();
            this.gcTriggerTime = new DevExpress.XtraGrid.Columns.GridColumn();
            this.gcTrigger = new DevExpress.XtraGrid.Columns.GridColumn();
            this.gcTriggerType = new DevExpress.XtraGrid.Columns.GridColumn();
            this.gcTriggerLevel = new DevExpress.XtraGrid.Columns.GridColumn();
            this.splitContainer1 = new System.Windows.Forms.SplitContainer();
            this.gcUnit = new DevExpress.XtraGrid.Columns.GridColumn();
            ((System.ComponentModel.ISupportInitialize)(this.repositoryItemDateEdit1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.repositoryItemDateEdit1.CalendarTimeProperties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.gcTransients)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridView1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.splitContainer1)).BeginInit();
            this.splitContainer1.Panel1.SuspendLayout();
            this.splitContainer1.SuspendLayout();
            this.SuspendLayout();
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
            // gcTransients
            // 
            resources.ApplyResources(this.gcTransients, "gcTransients");
            this.gcTransients.LookAndFeel.SkinName = "Visual Studio 2013 Light";
            this.gcTransients.LookAndFeel.UseDefaultLookAndFeel = true;
            this.gcTransients.MainView = this.gridView1;
            this.gcTransients.Name = "gcTransients";
            this.gcTransients.RepositoryItems.AddRange(new DevExpress.XtraEditors.Repository.RepositoryItem[] {
            this.repositoryItemDateEdit1});
            this.gcTransients.ShowOnlyPredefinedDetails = true;
            this.gcTransients.ViewCollection.AddRange(new DevExpress.XtraGrid.Views.Base.BaseView[] {
            this.gridView1});
            // 
            // gridView1
            // 
            this.gridView1.Columns.AddRange(new DevExpress.XtraGrid.Columns.GridColumn[] {
            this.gdStartTime,
            this.gdEndTime,
            this.gcTriggerTime,
            this.gcTrigger,
            this.gcTriggerType,
            this.gcTriggerLevel,
            this.gcUnit});
            this.gridView1.GridControl = this.gcTransients;
            this.gridView1.Name = "gridView1";
            this.gridView1.OptionsBehavior.Editable = false;
            this.gridView1.OptionsBehavior.ReadOnly = true;
            this.gridView1.OptionsPrint.ExpandAllDetails = true;
            this.gridView1.OptionsPrint.PrintDetails = true;
            this.gridView1.OptionsSelection.MultiSelect = true;
            this.gridView1.OptionsView.EnableAppearanceOddRow = true;
            this.gridView1.OptionsView.ShowGroupPanel = false;
            this.gridView1.FocusedRowChanged += new DevExpress.XtraGrid.Views.Base.FocusedRowChangedEventHandler(this.gridView1_FocusedRowObjectChanged);
            // 
            // gdStartTime
            // 
            this.gdStartTime.ColumnEdit = this.repositoryItemDateEdit1;
            this.gdStartTime.FieldName = "StartTime";
            resources.ApplyResources(this.gdStartTime, "gdStartTime");
            this.gdStartTime.Name = "gdStartTime";
            // 
            // gdEndTime
            // 
            this.gdEndTime.ColumnEdit = this.repositoryItemDateEdit1;
            this.gdEndTime.FieldName = "EndTime";
            resources.ApplyResources(this.gdEndTime, "gdEndTime");
            this.gdEndTime.Name = "gdEndTime";
            // 
            // gcTriggerTime
            // 
            this.gcTriggerTime.ColumnEdit = this.repositoryItemDateEdit1;
            this.gcTriggerTime.FieldName = "TriggerTime";
            resources.ApplyResources(this.gcTriggerTime, "gcTriggerTime");
            this.gcTriggerTime.Name = "gcTriggerTime";
            // 
            // gcTrigger
            // 
            this.gcTrigger.FieldName = "Trigger";
            resources.ApplyResources(this.gcTrigger, "gcTrigger");
            this.gcTrigger.Name = "gcTrigger";
            // 
            // gcTriggerType
            // 
            this.gcTriggerType.FieldName = "TriggerType";
            resources.ApplyResources(this.gcTriggerType, "gcTriggerType");
            this.gcTriggerType.Name = "gcTriggerType";
            // 
            // gcTriggerLevel
            // 
            this.gcTriggerLevel.FieldName = "TriggerLevel";
            resources.ApplyResources(this.gcTriggerLevel, "gcTriggerLevel");
            this.gcTriggerLevel.Name = "gcTriggerLevel";
            // 
            // splitContainer1
            // 
            resources.ApplyResources(this.splitContainer1, "splitContainer1");
            this.splitContainer1.Name = "splitContainer1";
            // 
            // splitContainer1.Panel1
            // 
            this.splitContainer1.Panel1.Controls.Add(this.gcTransients);
            // 
            // gcUnit
            // 
            this.gcUnit.FieldName = "Unit";
            resources.ApplyResources(this.gcUnit, "gcUnit");
            this.gcUnit.Name = "gcUnit";
            // 
            // TransientViewer
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.splitContainer1);
            this.Name = "TransientViewer";
            ((System.ComponentModel.ISupportInitialize)(this.repositoryItemDateEdit1.CalendarTimeProperties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.repositoryItemDateEdit1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.gcTransients)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridView1)).EndInit();
            this.splitContainer1.Panel1.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.splitContainer1)).EndInit();
            this.splitContainer1.ResumeLayout(false);
            this.ResumeLayout(false);

		}

        #endregion

        private System.Windows.Forms.SplitContainer splitContainer1;
		private DevExpress.XtraGrid.MyGridControl gcTransients;
        private ViewControls.MyGridView gridView1;
        private DevExpress.XtraGrid.Columns.GridColumn gdStartTime;
        private DevExpress.XtraEditors.Repository.RepositoryItemDateEdit repositoryItemDateEdit1;
        private DevExpress.XtraGrid.Columns.GridColumn gcTriggerTime;
        private DevExpress.XtraGrid.Columns.GridColumn gcTrigger;
        private DevExpress.XtraGrid.Columns.GridColumn gcTriggerType;
        private DevExpress.XtraGrid.Columns.GridColumn gdEndTime;
        private DevExpress.XtraGrid.Columns.GridColumn gcTriggerLevel;
        private DevExpress.XtraGrid.Columns.GridColumn gcUnit;
    }
}
