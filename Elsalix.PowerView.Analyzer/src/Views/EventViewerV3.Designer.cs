using System.ComponentModel;
using System.Windows.Forms;
using DevExpress.XtraEditors.Repository;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Views.Grid;
using Elsalix.PowerView.Common;
using Elsalix.PowerView.Controls;
using Elsalix.PowerView.PQ;

namespace Elsalix.PowerView.Analyzer.Views
{
	partial class EventViewerV3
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(EventViewerV3));
            DevExpress.XtraGrid.GridLevelNode gridLevelNode1 = new DevExpress.XtraGrid.GridLevelNode();
            this.gridView2 = new Elsalix.PowerView.Analyzer.ViewControls.MyGridViewBase();
            this.gcNumber = new DevExpress.XtraGrid.Columns.GridColumn();
            this.gcEventType = new DevExpress.XtraGrid.Columns.GridColumn();
            this.gcStartTime = new DevExpress.XtraGrid.Columns.GridColumn();
            this.repositoryItemDateEdit1 = new DevExpress.XtraEditors.Repository.RepositoryItemDateEdit();
            this.gcEndTime = new DevExpress.XtraGrid.Columns.GridColumn();
            this.gcDuration = new DevExpress.XtraGrid.Columns.GridColumn();
            this.gcRecValue = new DevExpress.XtraGrid.Columns.GridColumn();
            this.gcUnit = new DevExpress.XtraGrid.Columns.GridColumn();
            this.gcPhase = new DevExpress.XtraGrid.Columns.GridColumn();
            this.gcEvents = new DevExpress.XtraGrid.MyGridControl();
            this.gridView1 = new Elsalix.PowerView.Analyzer.ViewControls.MyGridViewBase();
            this.gdEventType = new DevExpress.XtraGrid.Columns.GridColumn();
            this.gdStartTime = new DevExpress.XtraGrid.Columns.GridColumn();
            this.gdEndTime = new DevExpress.XtraGrid.Columns.GridColumn();
            this.gdDuration = new DevExpress.XtraGrid.Columns.GridColumn();
            this.gdPhase = new DevExpress.XtraGrid.Columns.GridColumn();
            this.gdResidualVoltage = new DevExpress.XtraGrid.Columns.GridColumn();
            this.gdUnit = new DevExpress.XtraGrid.Columns.GridColumn();
            this.splitContainer1 = new System.Windows.Forms.SplitContainer();
            this.eventChart1 = new Elsalix.PowerView.Controls.MasterEventChart();
            ((System.ComponentModel.ISupportInitialize)(this.gridView2)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.repositoryItemDateEdit1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.repositoryItemDateEdit1.CalendarTimeProperties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.gcEvents)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridView1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.splitContainer1)).BeginInit();
            this.splitContainer1.Panel1.SuspendLayout();
            this.splitContainer1.SuspendLayout();
            this.SuspendLayout();
            // 
            // gridView2
            // 
            this.gridView2.Columns.AddRange(new DevExpress.XtraGrid.Columns.GridColumn[] {
            this.gcNumber,
            this.gcEventType,
            this.gcStartTime,
            this.gcEndTime,
            this.gcDuration,
            this.gcRecValue,
            this.gcUnit,
            this.gcPhase});
            this.gridView2.GridControl = this.gcEvents;
            this.gridView2.Name = "gridView2";
            this.gridView2.OptionsBehavior.Editable = false;
            this.gridView2.OptionsBehavior.ReadOnly = true;
            this.gridView2.OptionsPrint.ExpandAllDetails = true;
            this.gridView2.OptionsPrint.PrintDetails = true;
            this.gridView2.OptionsSelection.MultiSelect = true;
            this.gridView2.OptionsView.EnableAppearanceOddRow = true;
            this.gridView2.OptionsView.ShowGroupPanel = false;
            this.gridView2.FocusedRowChanged += new DevExpress.XtraGrid.Views.Base.FocusedRowChangedEventHandler(this.gridView2_FocusedRowObjectChanged);
            // 
            // gcNumber
            // 
            this.gcNumber.FieldName = "Number";
            resources.ApplyResources(this.gcNumber, "gcNumber");
            this.gcNumber.Name = "gcNumber";
            // 
            // gcEventType
            // 
            this.gcEventType.FieldName = "EventType";
            resources.ApplyResources(this.gcEventType, "gcEventType");
            this.gcEventType.Name = "gcEventType";
            // 
            // gcStartTime
            // 
            this.gcStartTime.ColumnEdit = this.repositoryItemDateEdit1;
            this.gcStartTime.FieldName = "StartTime";
            resources.ApplyResources(this.gcStartTime, "gcStartTime");
            this.gcStartTime.Name = "gcStartTime";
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
            // gcEndTime
            // 
            this.gcEndTime.ColumnEdit = this.repositoryItemDateEdit1;
            this.gcEndTime.FieldName = "EndTime";
            resources.ApplyResources(this.gcEndTime, "gcEndTime");
            this.gcEndTime.Name = "gcEndTime";
            // 
            // gcDuration
            // 
            this.gcDuration.FieldName = "Duration";
            resources.ApplyResources(this.gcDuration, "gcDuration");
            this.gcDuration.Name = "gcDuration";
            // 
            // gcRecValue
            // 
            this.gcRecValue.FieldName = "EventRecordedValue";
            resources.ApplyResources(this.gcRecValue, "gcRecValue");
            this.gcRecValue.Name = "gcRecValue";
            // 
            // gcUnit
            // 
            this.gcUnit.FieldName = "Unit";
            resources.ApplyResources(this.gcUnit, "gcUnit");
            this.gcUnit.Name = "gcUnit";
            // 
            // gcPhase
            // 
            this.gcPhase.FieldName = "Phase";
            resources.ApplyResources(this.gcPhase, "gcPhase");
            this.gcPhase.Name = "gcPhase";
            // 
            // gcEvents
            // 
            resources.ApplyResources(this.gcEvents, "gcEvents");
            gridLevelNode1.LevelTemplate = this.gridView2;
            gridLevelNode1.RelationName = "SubEvents";
            this.gcEvents.LevelTree.Nodes.AddRange(new DevExpress.XtraGrid.GridLevelNode[] {
            gridLevelNode1});
            this.gcEvents.LookAndFeel.SkinName = "Visual Studio 2013 Light";
            this.gcEvents.LookAndFeel.UseDefaultLookAndFeel = false;
            this.gcEvents.MainView = this.gridView1;
            this.gcEvents.Name = "gcEvents";
            this.gcEvents.RepositoryItems.AddRange(new DevExpress.XtraEditors.Repository.RepositoryItem[] {
            this.repositoryItemDateEdit1});
            this.gcEvents.ShowOnlyPredefinedDetails = true;
            this.gcEvents.ViewCollection.AddRange(new DevExpress.XtraGrid.Views.Base.BaseView[] {
            this.gridView1,
            this.gridView2});
            this.gcEvents.FocusedViewChanged += new DevExpress.XtraGrid.ViewFocusEventHandler(this.gcEvents_FocusedViewChanged);
            // 
            // gridView1
            // 
            this.gridView1.Columns.AddRange(new DevExpress.XtraGrid.Columns.GridColumn[] {
            this.gdEventType,
            this.gdStartTime,
            this.gdEndTime,
            this.gdDuration,
            this.gdPhase,
            this.gdResidualVoltage,
            this.gdUnit});
            this.gridView1.GridControl = this.gcEvents;
            this.gridView1.Name = "gridView1";
            this.gridView1.OptionsBehavior.Editable = false;
            this.gridView1.OptionsBehavior.ReadOnly = true;
            this.gridView1.OptionsDetail.AllowExpandEmptyDetails = true;
            this.gridView1.OptionsPrint.ExpandAllDetails = true;
            this.gridView1.OptionsPrint.PrintDetails = true;
            this.gridView1.OptionsSelection.MultiSelect = true;
            this.gridView1.OptionsView.EnableAppearanceOddRow = true;
            this.gridView1.OptionsView.ShowGroupPanel = false;
            this.gridView1.MasterRowGetRelationDisplayCaption += new DevExpress.XtraGrid.Views.Grid.MasterRowGetRelationNameEventHandler(this.gridView1_MasterRowGetRelationDisplayCaption);
            this.gridView1.FocusedRowChanged += new DevExpress.XtraGrid.Views.Base.FocusedRowChangedEventHandler(this.gridView1_FocusedRowObjectChanged);
            // 
            // gdEventType
            // 
            this.gdEventType.FieldName = "EventType";
            resources.ApplyResources(this.gdEventType, "gdEventType");
            this.gdEventType.Name = "gdEventType";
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
            // gdDuration
            // 
            this.gdDuration.FieldName = "Duration";
            resources.ApplyResources(this.gdDuration, "gdDuration");
            this.gdDuration.Name = "gdDuration";
            // 
            // gdPhase
            // 
            this.gdPhase.FieldName = "Phase";
            resources.ApplyResources(this.gdPhase, "gdPhase");
            this.gdPhase.Name = "gdPhase";
            // 
            // gdResidualVoltage
            // 
            this.gdResidualVoltage.FieldName = "ResidualVoltage";
            resources.ApplyResources(this.gdResidualVoltage, "gdResidualVoltage");
            this.gdResidualVoltage.Name = "gdResidualVoltage";
            // 
            // gdUnit
            // 
            this.gdUnit.FieldName = "Unit";
            resources.ApplyResources(this.gdUnit, "gdUnit");
            this.gdUnit.Name = "gdUnit";
            // 
            // splitContainer1
            // 
            resources.ApplyResources(this.splitContainer1, "splitContainer1");
            this.splitContainer1.Name = "splitContainer1";
            // 
            // splitContainer1.Panel1
            // 
            this.splitContainer1.Panel1.Controls.Add(this.gcEvents);
            this.splitContainer1.Panel1.Controls.Add(this.eventChart1);
            // 
            // eventChart1
            // 
            resources.ApplyResources(this.eventChart1, "eventChart1");
            this.eventChart1.Name = "eventChart1";
            // 
            // EventViewerV3
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.splitContainer1);
            this.Name = "EventViewerV3";
            ((System.ComponentModel.ISupportInitialize)(this.gridView2)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.repositoryItemDateEdit1.CalendarTimeProperties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.repositoryItemDateEdit1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.gcEvents)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridView1)).EndInit();
            this.splitContainer1.Panel1.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.splitContainer1)).EndInit();
            this.splitContainer1.ResumeLayout(false);
            this.ResumeLayout(false);

		}

		#endregion

		internal SplitContainer splitContainer1;
		private DevExpress.XtraGrid.MyGridControl gcEvents;
		private ViewControls.MyGridViewBase gridView1;
		private MasterEventChart eventChart1;
		private DevExpress.XtraGrid.Columns.GridColumn gdEventType;
		private DevExpress.XtraGrid.Columns.GridColumn gdStartTime;
		private DevExpress.XtraGrid.Columns.GridColumn gdEndTime;
		private DevExpress.XtraGrid.Columns.GridColumn gdDuration;
		private DevExpress.XtraGrid.Columns.GridColumn gdPhase;
		private DevExpress.XtraGrid.Columns.GridColumn gdResidualVoltage;
		private DevExpress.XtraEditors.Repository.RepositoryItemDateEdit repositoryItemDateEdit1;
		private ViewControls.MyGridViewBase gridView2;
		private DevExpress.XtraGrid.Columns.GridColumn gcNumber;
		private DevExpress.XtraGrid.Columns.GridColumn gcEventType;
		private DevExpress.XtraGrid.Columns.GridColumn gcStartTime;
		private DevExpress.XtraGrid.Columns.GridColumn gcEndTime;
		private DevExpress.XtraGrid.Columns.GridColumn gcDuration;
		private DevExpress.XtraGrid.Columns.GridColumn gcRecValue;
		private DevExpress.XtraGrid.Columns.GridColumn gcUnit;
		private DevExpress.XtraGrid.Columns.GridColumn gcPhase;
		private DevExpress.XtraGrid.Columns.GridColumn gdUnit;
	}
}
