namespace Elsalix.PowerView.Analyzer
{
    partial class VoltageQualityCriteriaForm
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(VoltageQualityCriteriaForm));
            DevExpress.XtraGrid.GridLevelNode gridLevelNode1 = new DevExpress.XtraGrid.GridLevelNode();
            this.tabs = new System.Windows.Forms.TabControl();
            this.tabTimeInterval = new System.Windows.Forms.TabPage();
            this.tableLayoutPanel2 = new System.Windows.Forms.TableLayoutPanel();
            this.gcTimeSpecifiedIntervals = new DevExpress.XtraGrid.MyGridControl();
            this.gvTimeSpecifiedIntervals = new Elsalix.PowerView.Analyzer.ViewControls.MyGridView();
            this.gridColumn1 = new DevExpress.XtraGrid.Columns.GridColumn();
            this.gridColumn17 = new DevExpress.XtraGrid.Columns.GridColumn();
            this.gridColumn21 = new DevExpress.XtraGrid.Columns.GridColumn();
            this.repositoryItemTimeSpanEdit1 = new DevExpress.XtraEditors.Repository.RepositoryItemTimeSpanEdit();
            this.gridColumn22 = new DevExpress.XtraGrid.Columns.GridColumn();
            this.gridColumn18 = new DevExpress.XtraGrid.Columns.GridColumn();
            this.gridColumn19 = new DevExpress.XtraGrid.Columns.GridColumn();
            this.gridColumn20 = new DevExpress.XtraGrid.Columns.GridColumn();
            this.gcTariff = new DevExpress.XtraGrid.Columns.GridColumn();
            this.repositoryItemLookUpEdit1 = new DevExpress.XtraEditors.Repository.RepositoryItemLookUpEdit();
            this.flowLayoutPanel1 = new System.Windows.Forms.FlowLayoutPanel();
            this.btnAddNew = new System.Windows.Forms.Button();
            this.btnRemove = new System.Windows.Forms.Button();
            this.tabSomeIntervals = new System.Windows.Forms.TabPage();
            this.gcSomeIntervals = new DevExpress.XtraGrid.MyGridControl();
            this.gvSpecifiedPercOfIntervals = new Elsalix.PowerView.Analyzer.ViewControls.MyGridView();
            this.gcQuantity = new DevExpress.XtraGrid.Columns.GridColumn();
            this.gcPercentOfIntervalsToConsider = new DevExpress.XtraGrid.Columns.GridColumn();
            this.gcMinThreshold = new DevExpress.XtraGrid.Columns.GridColumn();
            this.gcMaxThreshold = new DevExpress.XtraGrid.Columns.GridColumn();
            this.cgReferenceValue = new DevExpress.XtraGrid.Columns.GridColumn();
            this.tabAllIntervals = new System.Windows.Forms.TabPage();
            this.gcAllIntervals = new DevExpress.XtraGrid.MyGridControl();
            this.gv100Intervals = new Elsalix.PowerView.Analyzer.ViewControls.MyGridView();
            this.gridColumn2 = new DevExpress.XtraGrid.Columns.GridColumn();
            this.gridColumn3 = new DevExpress.XtraGrid.Columns.GridColumn();
            this.gridColumn4 = new DevExpress.XtraGrid.Columns.GridColumn();
            this.gridColumn5 = new DevExpress.XtraGrid.Columns.GridColumn();
            this.gridColumn6 = new DevExpress.XtraGrid.Columns.GridColumn();
            this.tabVoltHarmIntervals = new System.Windows.Forms.TabPage();
            this.gcHarmIntervals = new DevExpress.XtraGrid.MyGridControl();
            this.gvVoltageHarmonics = new Elsalix.PowerView.Analyzer.ViewControls.MyGridView();
            this.gridColumn7 = new DevExpress.XtraGrid.Columns.GridColumn();
            this.gridColumn8 = new DevExpress.XtraGrid.Columns.GridColumn();
            this.gridColumn9 = new DevExpress.XtraGrid.Columns.GridColumn();
            this.gridColumn10 = new DevExpress.XtraGrid.Columns.GridColumn();
            this.gridColumn11 = new DevExpress.XtraGrid.Columns.GridColumn();
            this.tabCurrHarmIntervals = new System.Windows.Forms.TabPage();
            this.gcCurrIntervals = new DevExpress.XtraGrid.MyGridControl();
            this.gvCurrentHarmonics = new Elsalix.PowerView.Analyzer.ViewControls.MyGridView();
            this.gridColumn12 = new DevExpress.XtraGrid.Columns.GridColumn();
            this.gridColumn13 = new DevExpress.XtraGrid.Columns.GridColumn();
            this.gridColumn14 = new DevExpress.XtraGrid.Columns.GridColumn();
            this.gridColumn15 = new DevExpress.XtraGrid.Columns.GridColumn();
            this.gridColumn16 = new DevExpress.XtraGrid.Columns.GridColumn();
            this.tabEventsIntervals = new System.Windows.Forms.TabPage();
            this.tableLayoutPanel1 = new System.Windows.Forms.TableLayoutPanel();
            this.layoutControl1 = new DevExpress.XtraLayout.LayoutControl();
            this.label1 = new System.Windows.Forms.Label();
            this.tbSeconds = new System.Windows.Forms.NumericUpDown();
            this.tbMinutes = new System.Windows.Forms.NumericUpDown();
            this.Root = new DevExpress.XtraLayout.LayoutControlGroup();
            this.layoutControlItem1 = new DevExpress.XtraLayout.LayoutControlItem();
            this.layoutControlItem2 = new DevExpress.XtraLayout.LayoutControlItem();
            this.layoutControlItem3 = new DevExpress.XtraLayout.LayoutControlItem();
            this.emptySpaceItem2 = new DevExpress.XtraLayout.EmptySpaceItem();
            this.emptySpaceItem3 = new DevExpress.XtraLayout.EmptySpaceItem();
            this.gcEventIntervals = new DevExpress.XtraGrid.MyGridControl();
            this.gvEvents = new Elsalix.PowerView.Analyzer.ViewControls.MyGridView();
            this.gcEventType = new DevExpress.XtraGrid.Columns.GridColumn();
            this.gcEventNumber = new DevExpress.XtraGrid.Columns.GridColumn();
            this.buttonSave = new DevExpress.XtraEditors.SimpleButton();
            this.layoutControl2 = new DevExpress.XtraLayout.LayoutControl();
            this.buttonSaveNew = new DevExpress.XtraEditors.SimpleButton();
            this.cbItems = new DevExpress.XtraEditors.ComboBoxEdit();
            this.buttonCancel = new DevExpress.XtraEditors.SimpleButton();
            this.buttonOk = new DevExpress.XtraEditors.SimpleButton();
            this.buttonDelete = new DevExpress.XtraEditors.SimpleButton();
            this.layoutControlGroup1 = new DevExpress.XtraLayout.LayoutControlGroup();
            this.layoutControlItem5 = new DevExpress.XtraLayout.LayoutControlItem();
            this.layoutControlItem6 = new DevExpress.XtraLayout.LayoutControlItem();
            this.layoutControlItem7 = new DevExpress.XtraLayout.LayoutControlItem();
            this.layoutControlItem8 = new DevExpress.XtraLayout.LayoutControlItem();
            this.emptySpaceItem1 = new DevExpress.XtraLayout.EmptySpaceItem();
            this.layoutControlItem4 = new DevExpress.XtraLayout.LayoutControlItem();
            this.layoutControlItem9 = new DevExpress.XtraLayout.LayoutControlItem();
            this.tabs.SuspendLayout();
            this.tabTimeInterval.SuspendLayout();
            this.tableLayoutPanel2.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.gcTimeSpecifiedIntervals)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.gvTimeSpecifiedIntervals)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.repositoryItemTimeSpanEdit1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.repositoryItemLookUpEdit1)).BeginInit();
            this.flowLayoutPanel1.SuspendLayout();
            this.tabSomeIntervals.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.gcSomeIntervals)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.gvSpecifiedPercOfIntervals)).BeginInit();
            this.tabAllIntervals.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.gcAllIntervals)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.gv100Intervals)).BeginInit();
            this.tabVoltHarmIntervals.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.gcHarmIntervals)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.gvVoltageHarmonics)).BeginInit();
            this.tabCurrHarmIntervals.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.gcCurrIntervals)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.gvCurrentHarmonics)).BeginInit();
            this.tabEventsIntervals.SuspendLayout();
            this.tableLayoutPanel1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControl1)).BeginInit();
            this.layoutControl1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.tbSeconds)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.tbMinutes)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.Root)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem2)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem3)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.emptySpaceItem2)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.emptySpaceItem3)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.gcEventIntervals)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.gvEvents)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControl2)).BeginInit();
            this.layoutControl2.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.cbItems.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlGroup1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem5)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem6)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem7)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem8)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.emptySpaceItem1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem4)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem9)).BeginInit();
            this.SuspendLayout();
            // 
            // tabs
            // 
            resources.ApplyResources(this.tabs, "tabs");
            this.tabs.Controls.Add(this.tabTimeInterval);
            this.tabs.Controls.Add(this.tabSomeIntervals);
            this.tabs.Controls.Add(this.tabAllIntervals);
            this.tabs.Controls.Add(this.tabVoltHarmIntervals);
            this.tabs.Controls.Add(this.tabCurrHarmIntervals);
            this.tabs.Controls.Add(this.tabEventsIntervals);
            this.tabs.Name = "tabs";
            this.tabs.SelectedIndex = 0;
            // 
            // tabTimeInterval
            // 
            this.tabTimeInterval.Controls.Add(this.tableLayoutPanel2);
            resources.ApplyResources(this.tabTimeInterval, "tabTimeInterval");
            this.tabTimeInterval.Name = "tabTimeInterval";
            this.tabTimeInterval.UseVisualStyleBackColor = true;
            // 
            // tableLayoutPanel2
            // 
            resources.ApplyResources(this.tableLayoutPanel2, "tableLayoutPanel2");
            this.tableLayoutPanel2.Controls.Add(this.gcTimeSpecifiedIntervals, 0, 0);
            this.tableLayoutPanel2.Controls.Add(this.flowLayoutPanel1, 0, 1);
            this.tableLayoutPanel2.Name = "tableLayoutPanel2";
            // 
            // gcTimeSpecifiedIntervals
            // 
            resources.ApplyResources(this.gcTimeSpecifiedIntervals, "gcTimeSpecifiedIntervals");
            this.gcTimeSpecifiedIntervals.LookAndFeel.SkinName = "Visual Studio 2013 Light";
            this.gcTimeSpecifiedIntervals.LookAndFeel.UseDefaultLookAndFeel = false;
            this.gcTimeSpecifiedIntervals.MainView = this.gvTimeSpecifiedIntervals;
            this.gcTimeSpecifiedIntervals.Name = "gcTimeSpecifiedIntervals";
            this.gcTimeSpecifiedIntervals.RepositoryItems.AddRange(new DevExpress.XtraEditors.Repository.RepositoryItem[] {
            this.repositoryItemTimeSpanEdit1,
            this.repositoryItemLookUpEdit1});
            this.gcTimeSpecifiedIntervals.ViewCollection.AddRange(new DevExpress.XtraGrid.Views.Base.BaseView[] {
            this.gvTimeSpecifiedIntervals});
            // 
            // gvTimeSpecifiedIntervals
            // 
            this.gvTimeSpecifiedIntervals.Columns.AddRange(new DevExpress.XtraGrid.Columns.GridColumn[] {
            this.gridColumn1,
            this.gridColumn17,
            this.gridColumn21,
            this.gridColumn22,
            this.gridColumn18,
            this.gridColumn19,
            this.gridColumn20,
            this.gcTariff});
            this.gvTimeSpecifiedIntervals.GridControl = this.gcTimeSpecifiedIntervals;
            this.gvTimeSpecifiedIntervals.GroupCount = 1;
            this.gvTimeSpecifiedIntervals.Name = "gvTimeSpecifiedIntervals";
            this.gvTimeSpecifiedIntervals.OptionsBehavior.AutoExpandAllGroups = true;
            this.gvTimeSpecifiedIntervals.OptionsCustomization.AllowQuickHideColumns = false;
            this.gvTimeSpecifiedIntervals.OptionsDetail.EnableMasterViewMode = false;
            this.gvTimeSpecifiedIntervals.OptionsSelection.MultiSelect = true;
            this.gvTimeSpecifiedIntervals.OptionsView.EnableAppearanceOddRow = true;
            this.gvTimeSpecifiedIntervals.OptionsView.ShowGroupedColumns = true;
            this.gvTimeSpecifiedIntervals.OptionsView.ShowGroupPanel = false;
            this.gvTimeSpecifiedIntervals.OptionsView.ShowIndicator = false;
            this.gvTimeSpecifiedIntervals.SortInfo.AddRange(new DevExpress.XtraGrid.Columns.GridColumnSortInfo[] {
            new DevExpress.XtraGrid.Columns.GridColumnSortInfo(this.gridColumn1, DevExpress.Data.ColumnSortOrder.Ascending)});
            this.gvTimeSpecifiedIntervals.SelectionChanged += new DevExpress.Data.SelectionChangedEventHandler(this.gvTimeSpecifiedIntervals_SelectionChanged);
            this.gvTimeSpecifiedIntervals.CellValueChanged += new DevExpress.XtraGrid.Views.Base.CellValueChangedEventHandler(this.myGridView1_CellValueChanged);
            // 
            // gridColumn1
            // 
            resources.ApplyResources(this.gridColumn1, "gridColumn1");
            this.gridColumn1.FieldName = "QuantityType";
            this.gridColumn1.Name = "gridColumn1";
            this.gridColumn1.OptionsColumn.AllowGroup = DevExpress.Utils.DefaultBoolean.True;
            this.gridColumn1.OptionsColumn.ReadOnly = true;
            // 
            // gridColumn17
            // 
            this.gridColumn17.AppearanceCell.Options.UseTextOptions = true;
            this.gridColumn17.AppearanceCell.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Far;
            resources.ApplyResources(this.gridColumn17, "gridColumn17");
            this.gridColumn17.FieldName = "PercentOfIntervalsToConsider";
            this.gridColumn17.Name = "gridColumn17";
            this.gridColumn17.OptionsColumn.AllowEdit = false;
            // 
            // gridColumn21
            // 
            resources.ApplyResources(this.gridColumn21, "gridColumn21");
            this.gridColumn21.ColumnEdit = this.repositoryItemTimeSpanEdit1;
            this.gridColumn21.DisplayFormat.FormatString = "{0:hh}:{0:mm}:{0:ss}";
            this.gridColumn21.DisplayFormat.FormatType = DevExpress.Utils.FormatType.Custom;
            this.gridColumn21.FieldName = "StartTime";
            this.gridColumn21.Name = "gridColumn21";
            this.gridColumn21.OptionsColumn.AllowSort = DevExpress.Utils.DefaultBoolean.True;
            this.gridColumn21.OptionsFilter.AllowFilter = false;
            // 
            // repositoryItemTimeSpanEdit1
            // 
            resources.ApplyResources(this.repositoryItemTimeSpanEdit1, "repositoryItemTimeSpanEdit1");
            this.repositoryItemTimeSpanEdit1.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(((DevExpress.XtraEditors.Controls.ButtonPredefines)(resources.GetObject("repositoryItemTimeSpanEdit1.Buttons"))))});
            this.repositoryItemTimeSpanEdit1.MaskSettings.Set("mask", "hh:mm:ss");
            this.repositoryItemTimeSpanEdit1.Name = "repositoryItemTimeSpanEdit1";
            // 
            // gridColumn22
            // 
            resources.ApplyResources(this.gridColumn22, "gridColumn22");
            this.gridColumn22.ColumnEdit = this.repositoryItemTimeSpanEdit1;
            this.gridColumn22.DisplayFormat.FormatString = "{0:hh}:{0:mm}:{0:ss}";
            this.gridColumn22.DisplayFormat.FormatType = DevExpress.Utils.FormatType.Custom;
            this.gridColumn22.FieldName = "EndTime";
            this.gridColumn22.Name = "gridColumn22";
            this.gridColumn22.OptionsColumn.AllowSort = DevExpress.Utils.DefaultBoolean.True;
            this.gridColumn22.OptionsColumn.ReadOnly = true;
            this.gridColumn22.OptionsFilter.AllowFilter = false;
            // 
            // gridColumn18
            // 
            this.gridColumn18.AppearanceCell.Options.UseTextOptions = true;
            this.gridColumn18.AppearanceCell.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Far;
            resources.ApplyResources(this.gridColumn18, "gridColumn18");
            this.gridColumn18.FieldName = "MinThreshold";
            this.gridColumn18.Name = "gridColumn18";
            // 
            // gridColumn19
            // 
            this.gridColumn19.AppearanceCell.Options.UseTextOptions = true;
            this.gridColumn19.AppearanceCell.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Far;
            resources.ApplyResources(this.gridColumn19, "gridColumn19");
            this.gridColumn19.FieldName = "MaxThreshold";
            this.gridColumn19.Name = "gridColumn19";
            // 
            // gridColumn20
            // 
            this.gridColumn20.AppearanceCell.Options.UseTextOptions = true;
            this.gridColumn20.AppearanceCell.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Far;
            resources.ApplyResources(this.gridColumn20, "gridColumn20");
            this.gridColumn20.FieldName = "ReferenceValue";
            this.gridColumn20.Name = "gridColumn20";
            // 
            // gcTariff
            // 
            resources.ApplyResources(this.gcTariff, "gcTariff");
            this.gcTariff.ColumnEdit = this.repositoryItemLookUpEdit1;
            this.gcTariff.FieldName = "Tariff";
            this.gcTariff.Name = "gcTariff";
            // 
            // repositoryItemLookUpEdit1
            // 
            resources.ApplyResources(this.repositoryItemLookUpEdit1, "repositoryItemLookUpEdit1");
            this.repositoryItemLookUpEdit1.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(((DevExpress.XtraEditors.Controls.ButtonPredefines)(resources.GetObject("repositoryItemLookUpEdit1.Buttons"))))});
            this.repositoryItemLookUpEdit1.Name = "repositoryItemLookUpEdit1";
            // 
            // flowLayoutPanel1
            // 
            this.flowLayoutPanel1.Controls.Add(this.btnAddNew);
            this.flowLayoutPanel1.Controls.Add(this.btnRemove);
            resources.ApplyResources(this.flowLayoutPanel1, "flowLayoutPanel1");
            this.flowLayoutPanel1.Name = "flowLayoutPanel1";
            // 
            // btnAddNew
            // 
            resources.ApplyResources(this.btnAddNew, "btnAddNew");
            this.btnAddNew.Name = "btnAddNew";
            this.btnAddNew.UseVisualStyleBackColor = true;
            this.btnAddNew.Click += new System.EventHandler(this.button1_Click);
            // 
            // btnRemove
            // 
            resources.ApplyResources(this.btnRemove, "btnRemove");
            this.btnRemove.Name = "btnRemove";
            this.btnRemove.UseVisualStyleBackColor = true;
            this.btnRemove.Click += new System.EventHandler(this.btnRemove_Click);
            // 
            // tabSomeIntervals
            // 
            this.tabSomeIntervals.Controls.Add(this.gcSomeIntervals);
            resources.ApplyResources(this.tabSomeIntervals, "tabSomeIntervals");
            this.tabSomeIntervals.Name = "tabSomeIntervals";
            this.tabSomeIntervals.UseVisualStyleBackColor = true;
            // 
            // gcSomeIntervals
            // 
            resources.ApplyResources(this.gcSomeIntervals, "gcSomeIntervals");
            this.gcSomeIntervals.LookAndFeel.SkinName = "Visual Studio 2013 Light";
            this.gcSomeIntervals.LookAndFeel.UseDefaultLookAndFeel = false;
            this.gcSomeIntervals.MainView = this.gvSpecifiedPercOfIntervals;
            this.gcSomeIntervals.Name = "gcSomeIntervals";
            this.gcSomeIntervals.ViewCollection.AddRange(new DevExpress.XtraGrid.Views.Base.BaseView[] {
            this.gvSpecifiedPercOfIntervals});
            // 
            // gvSpecifiedPercOfIntervals
            // 
            this.gvSpecifiedPercOfIntervals.Columns.AddRange(new DevExpress.XtraGrid.Columns.GridColumn[] {
            this.gcQuantity,
            this.gcPercentOfIntervalsToConsider,
            this.gcMinThreshold,
            this.gcMaxThreshold,
            this.cgReferenceValue});
            this.gvSpecifiedPercOfIntervals.GridControl = this.gcSomeIntervals;
            this.gvSpecifiedPercOfIntervals.Name = "gvSpecifiedPercOfIntervals";
            this.gvSpecifiedPercOfIntervals.OptionsCustomization.AllowQuickHideColumns = false;
            this.gvSpecifiedPercOfIntervals.OptionsDetail.EnableMasterViewMode = false;
            this.gvSpecifiedPercOfIntervals.OptionsSelection.MultiSelect = true;
            this.gvSpecifiedPercOfIntervals.OptionsView.EnableAppearanceOddRow = true;
            this.gvSpecifiedPercOfIntervals.OptionsView.ShowGroupedColumns = true;
            this.gvSpecifiedPercOfIntervals.OptionsView.ShowGroupPanel = false;
            this.gvSpecifiedPercOfIntervals.OptionsView.ShowIndicator = false;
            this.gvSpecifiedPercOfIntervals.CellValueChanged += new DevExpress.XtraGrid.Views.Base.CellValueChangedEventHandler(this.gvSpecifiedPercentOfIntervals_CellValueChanged);
            // 
            // gcQuantity
            // 
            resources.ApplyResources(this.gcQuantity, "gcQuantity");
            this.gcQuantity.FieldName = "QuantityType";
            this.gcQuantity.Name = "gcQuantity";
            this.gcQuantity.OptionsColumn.ReadOnly = true;
            // 
            // gcPercentOfIntervalsToConsider
            // 
            this.gcPercentOfIntervalsToConsider.AppearanceCell.Options.UseTextOptions = true;
            this.gcPercentOfIntervalsToConsider.AppearanceCell.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Far;
            resources.ApplyResources(this.gcPercentOfIntervalsToConsider, "gcPercentOfIntervalsToConsider");
            this.gcPercentOfIntervalsToConsider.FieldName = "PercentOfIntervalsToConsider";
            this.gcPercentOfIntervalsToConsider.Name = "gcPercentOfIntervalsToConsider";
            this.gcPercentOfIntervalsToConsider.OptionsColumn.AllowEdit = false;
            // 
            // gcMinThreshold
            // 
            this.gcMinThreshold.AppearanceCell.Options.UseTextOptions = true;
            this.gcMinThreshold.AppearanceCell.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Far;
            resources.ApplyResources(this.gcMinThreshold, "gcMinThreshold");
            this.gcMinThreshold.FieldName = "MinThreshold";
            this.gcMinThreshold.Name = "gcMinThreshold";
            // 
            // gcMaxThreshold
            // 
            this.gcMaxThreshold.AppearanceCell.Options.UseTextOptions = true;
            this.gcMaxThreshold.AppearanceCell.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Far;
            resources.ApplyResources(this.gcMaxThreshold, "gcMaxThreshold");
            this.gcMaxThreshold.FieldName = "MaxThreshold";
            this.gcMaxThreshold.Name = "gcMaxThreshold";
            // 
            // cgReferenceValue
            // 
            this.cgReferenceValue.AppearanceCell.Options.UseTextOptions = true;
            this.cgReferenceValue.AppearanceCell.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Far;
            resources.ApplyResources(this.cgReferenceValue, "cgReferenceValue");
            this.cgReferenceValue.FieldName = "ReferenceValue";
            this.cgReferenceValue.Name = "cgReferenceValue";
            // 
            // tabAllIntervals
            // 
            this.tabAllIntervals.Controls.Add(this.gcAllIntervals);
            resources.ApplyResources(this.tabAllIntervals, "tabAllIntervals");
            this.tabAllIntervals.Name = "tabAllIntervals";
            this.tabAllIntervals.UseVisualStyleBackColor = true;
            // 
            // gcAllIntervals
            // 
            resources.ApplyResources(this.gcAllIntervals, "gcAllIntervals");
            this.gcAllIntervals.LookAndFeel.SkinName = "Visual Studio 2013 Light";
            this.gcAllIntervals.LookAndFeel.UseDefaultLookAndFeel = false;
            this.gcAllIntervals.MainView = this.gv100Intervals;
            this.gcAllIntervals.Name = "gcAllIntervals";
            this.gcAllIntervals.ViewCollection.AddRange(new DevExpress.XtraGrid.Views.Base.BaseView[] {
            this.gv100Intervals});
            // 
            // gv100Intervals
            // 
            this.gv100Intervals.Columns.AddRange(new DevExpress.XtraGrid.Columns.GridColumn[] {
            this.gridColumn2,
            this.gridColumn3,
            this.gridColumn4,
            this.gridColumn5,
            this.gridColumn6});
            this.gv100Intervals.GridControl = this.gcAllIntervals;
            this.gv100Intervals.Name = "gv100Intervals";
            this.gv100Intervals.OptionsCustomization.AllowQuickHideColumns = false;
            this.gv100Intervals.OptionsDetail.EnableMasterViewMode = false;
            this.gv100Intervals.OptionsSelection.MultiSelect = true;
            this.gv100Intervals.OptionsView.EnableAppearanceOddRow = true;
            this.gv100Intervals.OptionsView.ShowGroupedColumns = true;
            this.gv100Intervals.OptionsView.ShowGroupPanel = false;
            this.gv100Intervals.OptionsView.ShowIndicator = false;
            this.gv100Intervals.CellValueChanged += new DevExpress.XtraGrid.Views.Base.CellValueChangedEventHandler(this.gvSpecifiedPercentOfIntervals_CellValueChanged);
            // 
            // gridColumn2
            // 
            resources.ApplyResources(this.gridColumn2, "gridColumn2");
            this.gridColumn2.FieldName = "QuantityType";
            this.gridColumn2.Name = "gridColumn2";
            this.gridColumn2.OptionsColumn.ReadOnly = true;
            // 
            // gridColumn3
            // 
            this.gridColumn3.AppearanceCell.Options.UseTextOptions = true;
            this.gridColumn3.AppearanceCell.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Far;
            resources.ApplyResources(this.gridColumn3, "gridColumn3");
            this.gridColumn3.FieldName = "PercentOfIntervalsToConsider";
            this.gridColumn3.Name = "gridColumn3";
            this.gridColumn3.OptionsColumn.AllowEdit = false;
            // 
            // gridColumn4
            // 
            this.gridColumn4.AppearanceCell.Options.UseTextOptions = true;
            this.gridColumn4.AppearanceCell.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Far;
            resources.ApplyResources(this.gridColumn4, "gridColumn4");
            this.gridColumn4.FieldName = "MinThreshold";
            this.gridColumn4.Name = "gridColumn4";
            // 
            // gridColumn5
            // 
            this.gridColumn5.AppearanceCell.Options.UseTextOptions = true;
            this.gridColumn5.AppearanceCell.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Far;
            resources.ApplyResources(this.gridColumn5, "gridColumn5");
            this.gridColumn5.FieldName = "MaxThreshold";
            this.gridColumn5.Name = "gridColumn5";
            // 
            // gridColumn6
            // 
            this.gridColumn6.AppearanceCell.Options.UseTextOptions = true;
            this.gridColumn6.AppearanceCell.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Far;
            resources.ApplyResources(this.gridColumn6, "gridColumn6");
            this.gridColumn6.FieldName = "ReferenceValue";
            this.gridColumn6.Name = "gridColumn6";
            // 
            // tabVoltHarmIntervals
            // 
            this.tabVoltHarmIntervals.Controls.Add(this.gcHarmIntervals);
            resources.ApplyResources(this.tabVoltHarmIntervals, "tabVoltHarmIntervals");
            this.tabVoltHarmIntervals.Name = "tabVoltHarmIntervals";
            this.tabVoltHarmIntervals.UseVisualStyleBackColor = true;
            // 
            // gcHarmIntervals
            // 
            resources.ApplyResources(this.gcHarmIntervals, "gcHarmIntervals");
            this.gcHarmIntervals.LookAndFeel.SkinName = "Visual Studio 2013 Light";
            this.gcHarmIntervals.LookAndFeel.UseDefaultLookAndFeel = false;
            this.gcHarmIntervals.MainView = this.gvVoltageHarmonics;
            this.gcHarmIntervals.Name = "gcHarmIntervals";
            this.gcHarmIntervals.ViewCollection.AddRange(new DevExpress.XtraGrid.Views.Base.BaseView[] {
            this.gvVoltageHarmonics});
            // 
            // gvVoltageHarmonics
            // 
            this.gvVoltageHarmonics.Columns.AddRange(new DevExpress.XtraGrid.Columns.GridColumn[] {
            this.gridColumn7,
            this.gridColumn8,
            this.gridColumn9,
            this.gridColumn10,
            this.gridColumn11});
            this.gvVoltageHarmonics.GridControl = this.gcHarmIntervals;
            this.gvVoltageHarmonics.Name = "gvVoltageHarmonics";
            this.gvVoltageHarmonics.OptionsCustomization.AllowQuickHideColumns = false;
            this.gvVoltageHarmonics.OptionsDetail.EnableMasterViewMode = false;
            this.gvVoltageHarmonics.OptionsSelection.MultiSelect = true;
            this.gvVoltageHarmonics.OptionsView.EnableAppearanceOddRow = true;
            this.gvVoltageHarmonics.OptionsView.ShowGroupedColumns = true;
            this.gvVoltageHarmonics.OptionsView.ShowGroupPanel = false;
            this.gvVoltageHarmonics.OptionsView.ShowIndicator = false;
            // 
            // gridColumn7
            // 
            resources.ApplyResources(this.gridColumn7, "gridColumn7");
            this.gridColumn7.FieldName = "HarmonicNumber";
            this.gridColumn7.Name = "gridColumn7";
            this.gridColumn7.OptionsColumn.ReadOnly = true;
            // 
            // gridColumn8
            // 
            this.gridColumn8.AppearanceCell.Options.UseTextOptions = true;
            this.gridColumn8.AppearanceCell.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Far;
            resources.ApplyResources(this.gridColumn8, "gridColumn8");
            this.gridColumn8.FieldName = "PercentOfIntervalsToConsider";
            this.gridColumn8.Name = "gridColumn8";
            this.gridColumn8.OptionsColumn.AllowEdit = false;
            // 
            // gridColumn9
            // 
            this.gridColumn9.AppearanceCell.Options.UseTextOptions = true;
            this.gridColumn9.AppearanceCell.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Far;
            resources.ApplyResources(this.gridColumn9, "gridColumn9");
            this.gridColumn9.FieldName = "MinThreshold";
            this.gridColumn9.Name = "gridColumn9";
            // 
            // gridColumn10
            // 
            this.gridColumn10.AppearanceCell.Options.UseTextOptions = true;
            this.gridColumn10.AppearanceCell.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Far;
            resources.ApplyResources(this.gridColumn10, "gridColumn10");
            this.gridColumn10.FieldName = "MaxThreshold";
            this.gridColumn10.Name = "gridColumn10";
            // 
            // gridColumn11
            // 
            this.gridColumn11.AppearanceCell.Options.UseTextOptions = true;
            this.gridColumn11.AppearanceCell.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Far;
            resources.ApplyResources(this.gridColumn11, "gridColumn11");
            this.gridColumn11.FieldName = "ReferenceValue";
            this.gridColumn11.Name = "gridColumn11";
            // 
            // tabCurrHarmIntervals
            // 
            this.tabCurrHarmIntervals.Controls.Add(this.gcCurrIntervals);
            resources.ApplyResources(this.tabCurrHarmIntervals, "tabCurrHarmIntervals");
            this.tabCurrHarmIntervals.Name = "tabCurrHarmIntervals";
            this.tabCurrHarmIntervals.UseVisualStyleBackColor = true;
            // 
            // gcCurrIntervals
            // 
            resources.ApplyResources(this.gcCurrIntervals, "gcCurrIntervals");
            this.gcCurrIntervals.LookAndFeel.SkinName = "Visual Studio 2013 Light";
            this.gcCurrIntervals.LookAndFeel.UseDefaultLookAndFeel = false;
            this.gcCurrIntervals.MainView = this.gvCurrentHarmonics;
            this.gcCurrIntervals.Name = "gcCurrIntervals";
            this.gcCurrIntervals.ViewCollection.AddRange(new DevExpress.XtraGrid.Views.Base.BaseView[] {
            this.gvCurrentHarmonics});
            // 
            // gvCurrentHarmonics
            // 
            this.gvCurrentHarmonics.Columns.AddRange(new DevExpress.XtraGrid.Columns.GridColumn[] {
            this.gridColumn12,
            this.gridColumn13,
            this.gridColumn14,
            this.gridColumn15,
            this.gridColumn16});
            this.gvCurrentHarmonics.GridControl = this.gcCurrIntervals;
            this.gvCurrentHarmonics.Name = "gvCurrentHarmonics";
            this.gvCurrentHarmonics.OptionsCustomization.AllowQuickHideColumns = false;
            this.gvCurrentHarmonics.OptionsDetail.EnableMasterViewMode = false;
            this.gvCurrentHarmonics.OptionsSelection.MultiSelect = true;
            this.gvCurrentHarmonics.OptionsView.EnableAppearanceOddRow = true;
            this.gvCurrentHarmonics.OptionsView.ShowGroupedColumns = true;
            this.gvCurrentHarmonics.OptionsView.ShowGroupPanel = false;
            this.gvCurrentHarmonics.OptionsView.ShowIndicator = false;
            // 
            // gridColumn12
            // 
            resources.ApplyResources(this.gridColumn12, "gridColumn12");
            this.gridColumn12.FieldName = "HarmonicNumber";
            this.gridColumn12.Name = "gridColumn12";
            this.gridColumn12.OptionsColumn.ReadOnly = true;
            // 
            // gridColumn13
            // 
            this.gridColumn13.AppearanceCell.Options.UseTextOptions = true;
            this.gridColumn13.AppearanceCell.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Far;
            resources.ApplyResources(this.gridColumn13, "gridColumn13");
            this.gridColumn13.FieldName = "PercentOfIntervalsToConsider";
            this.gridColumn13.Name = "gridColumn13";
            this.gridColumn13.OptionsColumn.AllowEdit = false;
            this.gridColumn13.OptionsColumn.ReadOnly = true;
            // 
            // gridColumn14
            // 
            this.gridColumn14.AppearanceCell.Options.UseTextOptions = true;
            this.gridColumn14.AppearanceCell.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Far;
            resources.ApplyResources(this.gridColumn14, "gridColumn14");
            this.gridColumn14.FieldName = "MinThreshold";
            this.gridColumn14.Name = "gridColumn14";
            // 
            // gridColumn15
            // 
            this.gridColumn15.AppearanceCell.Options.UseTextOptions = true;
            this.gridColumn15.AppearanceCell.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Far;
            resources.ApplyResources(this.gridColumn15, "gridColumn15");
            this.gridColumn15.FieldName = "MaxThreshold";
            this.gridColumn15.Name = "gridColumn15";
            // 
            // gridColumn16
            // 
            this.gridColumn16.AppearanceCell.Options.UseTextOptions = true;
            this.gridColumn16.AppearanceCell.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Far;
            resources.ApplyResources(this.gridColumn16, "gridColumn16");
            this.gridColumn16.FieldName = "ReferenceValue";
            this.gridColumn16.Name = "gridColumn16";
            // 
            // tabEventsIntervals
            // 
            this.tabEventsIntervals.Controls.Add(this.tableLayoutPanel1);
            resources.ApplyResources(this.tabEventsIntervals, "tabEventsIntervals");
            this.tabEventsIntervals.Name = "tabEventsIntervals";
            this.tabEventsIntervals.UseVisualStyleBackColor = true;
            // 
            // tableLayoutPanel1
            // 
            resources.ApplyResources(this.tableLayoutPanel1, "tableLayoutPanel1");
            this.tableLayoutPanel1.Controls.Add(this.layoutControl1, 0, 1);
            this.tableLayoutPanel1.Controls.Add(this.gcEventIntervals, 0, 0);
            this.tableLayoutPanel1.Name = "tableLayoutPanel1";
            // 
            // layoutControl1
            // 
            this.layoutControl1.Controls.Add(this.label1);
            this.layoutControl1.Controls.Add(this.tbSeconds);
            this.layoutControl1.Controls.Add(this.tbMinutes);
            resources.ApplyResources(this.layoutControl1, "layoutControl1");
            this.layoutControl1.Name = "layoutControl1";
            this.layoutControl1.Root = this.Root;
            // 
            // label1
            // 
            resources.ApplyResources(this.label1, "label1");
            this.label1.Name = "label1";
            // 
            // tbSeconds
            // 
            resources.ApplyResources(this.tbSeconds, "tbSeconds");
            this.tbSeconds.Name = "tbSeconds";
            // 
            // tbMinutes
            // 
            resources.ApplyResources(this.tbMinutes, "tbMinutes");
            this.tbMinutes.Name = "tbMinutes";
            // 
            // Root
            // 
            this.Root.EnableIndentsWithoutBorders = DevExpress.Utils.DefaultBoolean.True;
            this.Root.GroupBordersVisible = false;
            this.Root.Items.AddRange(new DevExpress.XtraLayout.BaseLayoutItem[] {
            this.layoutControlItem1,
            this.layoutControlItem2,
            this.layoutControlItem3,
            this.emptySpaceItem2,
            this.emptySpaceItem3});
            this.Root.Name = "Root";
            this.Root.Padding = new DevExpress.XtraLayout.Utils.Padding(0, 0, 0, 0);
            this.Root.Size = new System.Drawing.Size(993, 36);
            this.Root.TextVisible = false;
            // 
            // layoutControlItem1
            // 
            this.layoutControlItem1.Control = this.tbMinutes;
            this.layoutControlItem1.Location = new System.Drawing.Point(248, 0);
            this.layoutControlItem1.Name = "layoutControlItem1";
            this.layoutControlItem1.Size = new System.Drawing.Size(248, 24);
            resources.ApplyResources(this.layoutControlItem1, "layoutControlItem1");
            this.layoutControlItem1.TextLocation = DevExpress.Utils.Locations.Top;
            this.layoutControlItem1.TextSize = new System.Drawing.Size(8, 13);
            // 
            // layoutControlItem2
            // 
            this.layoutControlItem2.Control = this.tbSeconds;
            this.layoutControlItem2.Location = new System.Drawing.Point(496, 0);
            this.layoutControlItem2.Name = "layoutControlItem2";
            this.layoutControlItem2.Size = new System.Drawing.Size(248, 24);
            resources.ApplyResources(this.layoutControlItem2, "layoutControlItem2");
            this.layoutControlItem2.TextLocation = DevExpress.Utils.Locations.Top;
            this.layoutControlItem2.TextSize = new System.Drawing.Size(8, 13);
            // 
            // layoutControlItem3
            // 
            this.layoutControlItem3.Control = this.label1;
            this.layoutControlItem3.Location = new System.Drawing.Point(0, 0);
            this.layoutControlItem3.Name = "layoutControlItem3";
            this.layoutControlItem3.Size = new System.Drawing.Size(248, 24);
            this.layoutControlItem3.TextSize = new System.Drawing.Size(0, 0);
            this.layoutControlItem3.TextVisible = false;
            // 
            // emptySpaceItem2
            // 
            this.emptySpaceItem2.AllowHotTrack = false;
            this.emptySpaceItem2.Location = new System.Drawing.Point(0, 24);
            this.emptySpaceItem2.Name = "emptySpaceItem2";
            this.emptySpaceItem2.Size = new System.Drawing.Size(993, 12);
            this.emptySpaceItem2.TextSize = new System.Drawing.Size(0, 0);
            // 
            // emptySpaceItem3
            // 
            this.emptySpaceItem3.AllowHotTrack = false;
            this.emptySpaceItem3.Location = new System.Drawing.Point(744, 0);
            this.emptySpaceItem3.Name = "emptySpaceItem3";
            this.emptySpaceItem3.Size = new System.Drawing.Size(249, 24);
            this.emptySpaceItem3.TextSize = new System.Drawing.Size(0, 0);
            // 
            // gcEventIntervals
            // 
            resources.ApplyResources(this.gcEventIntervals, "gcEventIntervals");
            gridLevelNode1.RelationName = "Level1";
            this.gcEventIntervals.LevelTree.Nodes.AddRange(new DevExpress.XtraGrid.GridLevelNode[] {
            gridLevelNode1});
            this.gcEventIntervals.LookAndFeel.SkinName = "Visual Studio 2013 Light";
            this.gcEventIntervals.LookAndFeel.UseDefaultLookAndFeel = false;
            this.gcEventIntervals.MainView = this.gvEvents;
            this.gcEventIntervals.Name = "gcEventIntervals";
            this.gcEventIntervals.ViewCollection.AddRange(new DevExpress.XtraGrid.Views.Base.BaseView[] {
            this.gvEvents});
            // 
            // gvEvents
            // 
            this.gvEvents.Columns.AddRange(new DevExpress.XtraGrid.Columns.GridColumn[] {
            this.gcEventType,
            this.gcEventNumber});
            this.gvEvents.GridControl = this.gcEventIntervals;
            this.gvEvents.Name = "gvEvents";
            this.gvEvents.OptionsCustomization.AllowQuickHideColumns = false;
            this.gvEvents.OptionsDetail.EnableMasterViewMode = false;
            this.gvEvents.OptionsSelection.MultiSelect = true;
            this.gvEvents.OptionsView.EnableAppearanceOddRow = true;
            this.gvEvents.OptionsView.ShowGroupedColumns = true;
            this.gvEvents.OptionsView.ShowGroupPanel = false;
            this.gvEvents.OptionsView.ShowIndicator = false;
            // 
            // gcEventType
            // 
            resources.ApplyResources(this.gcEventType, "gcEventType");
            this.gcEventType.FieldName = "EventType";
            this.gcEventType.Name = "gcEventType";
            this.gcEventType.OptionsColumn.ReadOnly = true;
            // 
            // gcEventNumber
            // 
            resources.ApplyResources(this.gcEventNumber, "gcEventNumber");
            this.gcEventNumber.FieldName = "NumberOfEvents";
            this.gcEventNumber.Name = "gcEventNumber";
            // 
            // buttonSave
            // 
            resources.ApplyResources(this.buttonSave, "buttonSave");
            this.buttonSave.Name = "buttonSave";
            this.buttonSave.StyleController = this.layoutControl2;
            this.buttonSave.Click += new System.EventHandler(this.buttonSave_Click);
            // 
            // layoutControl2
            // 
            resources.ApplyResources(this.layoutControl2, "layoutControl2");
            this.layoutControl2.Controls.Add(this.buttonSaveNew);
            this.layoutControl2.Controls.Add(this.cbItems);
            this.layoutControl2.Controls.Add(this.buttonCancel);
            this.layoutControl2.Controls.Add(this.buttonOk);
            this.layoutControl2.Controls.Add(this.buttonSave);
            this.layoutControl2.Controls.Add(this.buttonDelete);
            this.layoutControl2.Name = "layoutControl2";
            this.layoutControl2.OptionsCustomizationForm.DesignTimeCustomizationFormPositionAndSize = new System.Drawing.Rectangle(1352, 178, 650, 400);
            this.layoutControl2.Root = this.layoutControlGroup1;
            // 
            // buttonSaveNew
            // 
            resources.ApplyResources(this.buttonSaveNew, "buttonSaveNew");
            this.buttonSaveNew.Name = "buttonSaveNew";
            this.buttonSaveNew.StyleController = this.layoutControl2;
            this.buttonSaveNew.Click += new System.EventHandler(this.buttonSaveNew_Click);
            // 
            // cbItems
            // 
            resources.ApplyResources(this.cbItems, "cbItems");
            this.cbItems.Name = "cbItems";
            this.cbItems.Properties.AutoComplete = false;
            this.cbItems.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(((DevExpress.XtraEditors.Controls.ButtonPredefines)(resources.GetObject("cbItems.Properties.Buttons"))))});
            this.cbItems.Properties.TextEditStyle = DevExpress.XtraEditors.Controls.TextEditStyles.HideTextEditor;
            this.cbItems.StyleController = this.layoutControl2;
            this.cbItems.SelectedValueChanged += new System.EventHandler(this.cbItems_SelectedValueChanged);
            // 
            // buttonCancel
            // 
            resources.ApplyResources(this.buttonCancel, "buttonCancel");
            this.buttonCancel.Name = "buttonCancel";
            this.buttonCancel.StyleController = this.layoutControl2;
            this.buttonCancel.Click += new System.EventHandler(this.btnCancel_Click);
            // 
            // buttonOk
            // 
            resources.ApplyResources(this.buttonOk, "buttonOk");
            this.buttonOk.Name = "buttonOk";
            this.buttonOk.StyleController = this.layoutControl2;
            this.buttonOk.Click += new System.EventHandler(this.btnOk_Click);
            // 
            // buttonDelete
            // 
            resources.ApplyResources(this.buttonDelete, "buttonDelete");
            this.buttonDelete.Name = "buttonDelete";
            this.buttonDelete.StyleController = this.layoutControl2;
            this.buttonDelete.Click += new System.EventHandler(this.buttonDelete_Click);
            // 
            // layoutControlGroup1
            // 
            this.layoutControlGroup1.EnableIndentsWithoutBorders = DevExpress.Utils.DefaultBoolean.True;
            this.layoutControlGroup1.GroupBordersVisible = false;
            this.layoutControlGroup1.Items.AddRange(new DevExpress.XtraLayout.BaseLayoutItem[] {
            this.layoutControlItem5,
            this.layoutControlItem6,
            this.layoutControlItem7,
            this.layoutControlItem8,
            this.emptySpaceItem1,
            this.layoutControlItem4,
            this.layoutControlItem9});
            this.layoutControlGroup1.Name = "Root";
            this.layoutControlGroup1.Padding = new DevExpress.XtraLayout.Utils.Padding(0, 0, 0, 0);
            this.layoutControlGroup1.Size = new System.Drawing.Size(1011, 35);
            this.layoutControlGroup1.TextVisible = false;
            // 
            // layoutControlItem5
            // 
            this.layoutControlItem5.Control = this.buttonDelete;
            this.layoutControlItem5.Location = new System.Drawing.Point(483, 0);
            this.layoutControlItem5.MaxSize = new System.Drawing.Size(132, 26);
            this.layoutControlItem5.MinSize = new System.Drawing.Size(132, 26);
            this.layoutControlItem5.Name = "layoutControlItem5";
            this.layoutControlItem5.Size = new System.Drawing.Size(132, 35);
            this.layoutControlItem5.SizeConstraintsType = DevExpress.XtraLayout.SizeConstraintsType.Custom;
            this.layoutControlItem5.TextSize = new System.Drawing.Size(0, 0);
            this.layoutControlItem5.TextVisible = false;
            // 
            // layoutControlItem6
            // 
            this.layoutControlItem6.Control = this.buttonSave;
            this.layoutControlItem6.Location = new System.Drawing.Point(219, 0);
            this.layoutControlItem6.MaxSize = new System.Drawing.Size(132, 26);
            this.layoutControlItem6.MinSize = new System.Drawing.Size(132, 26);
            this.layoutControlItem6.Name = "layoutControlItem6";
            this.layoutControlItem6.Size = new System.Drawing.Size(132, 35);
            this.layoutControlItem6.SizeConstraintsType = DevExpress.XtraLayout.SizeConstraintsType.Custom;
            this.layoutControlItem6.TextSize = new System.Drawing.Size(0, 0);
            this.layoutControlItem6.TextVisible = false;
            // 
            // layoutControlItem7
            // 
            this.layoutControlItem7.Control = this.buttonOk;
            this.layoutControlItem7.Location = new System.Drawing.Point(722, 0);
            this.layoutControlItem7.MaxSize = new System.Drawing.Size(144, 26);
            this.layoutControlItem7.MinSize = new System.Drawing.Size(144, 26);
            this.layoutControlItem7.Name = "layoutControlItem7";
            this.layoutControlItem7.Size = new System.Drawing.Size(144, 35);
            this.layoutControlItem7.SizeConstraintsType = DevExpress.XtraLayout.SizeConstraintsType.Custom;
            this.layoutControlItem7.TextSize = new System.Drawing.Size(0, 0);
            this.layoutControlItem7.TextVisible = false;
            // 
            // layoutControlItem8
            // 
            this.layoutControlItem8.Control = this.buttonCancel;
            this.layoutControlItem8.Location = new System.Drawing.Point(866, 0);
            this.layoutControlItem8.MaxSize = new System.Drawing.Size(145, 26);
            this.layoutControlItem8.MinSize = new System.Drawing.Size(145, 26);
            this.layoutControlItem8.Name = "layoutControlItem8";
            this.layoutControlItem8.Size = new System.Drawing.Size(145, 35);
            this.layoutControlItem8.SizeConstraintsType = DevExpress.XtraLayout.SizeConstraintsType.Custom;
            this.layoutControlItem8.TextSize = new System.Drawing.Size(0, 0);
            this.layoutControlItem8.TextVisible = false;
            // 
            // emptySpaceItem1
            // 
            this.emptySpaceItem1.AllowHotTrack = false;
            this.emptySpaceItem1.Location = new System.Drawing.Point(615, 0);
            this.emptySpaceItem1.MinSize = new System.Drawing.Size(104, 24);
            this.emptySpaceItem1.Name = "emptySpaceItem1";
            this.emptySpaceItem1.Size = new System.Drawing.Size(107, 35);
            this.emptySpaceItem1.SizeConstraintsType = DevExpress.XtraLayout.SizeConstraintsType.Custom;
            this.emptySpaceItem1.TextSize = new System.Drawing.Size(0, 0);
            // 
            // layoutControlItem4
            // 
            this.layoutControlItem4.Control = this.cbItems;
            this.layoutControlItem4.Location = new System.Drawing.Point(0, 0);
            this.layoutControlItem4.MaxSize = new System.Drawing.Size(219, 24);
            this.layoutControlItem4.MinSize = new System.Drawing.Size(219, 24);
            this.layoutControlItem4.Name = "layoutControlItem4";
            this.layoutControlItem4.Size = new System.Drawing.Size(219, 35);
            this.layoutControlItem4.SizeConstraintsType = DevExpress.XtraLayout.SizeConstraintsType.Custom;
            this.layoutControlItem4.TextSize = new System.Drawing.Size(0, 0);
            this.layoutControlItem4.TextVisible = false;
            // 
            // layoutControlItem9
            // 
            this.layoutControlItem9.Control = this.buttonSaveNew;
            this.layoutControlItem9.Location = new System.Drawing.Point(351, 0);
            this.layoutControlItem9.MaxSize = new System.Drawing.Size(132, 26);
            this.layoutControlItem9.MinSize = new System.Drawing.Size(132, 26);
            this.layoutControlItem9.Name = "layoutControlItem9";
            this.layoutControlItem9.Size = new System.Drawing.Size(132, 35);
            this.layoutControlItem9.SizeConstraintsType = DevExpress.XtraLayout.SizeConstraintsType.Custom;
            this.layoutControlItem9.TextSize = new System.Drawing.Size(0, 0);
            this.layoutControlItem9.TextVisible = false;
            // 
            // VoltageQualityCriteriaForm
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.layoutControl2);
            this.Controls.Add(this.tabs);
            this.Name = "VoltageQualityCriteriaForm";
            this.ShowIcon = false;
            this.tabs.ResumeLayout(false);
            this.tabTimeInterval.ResumeLayout(false);
            this.tableLayoutPanel2.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.gcTimeSpecifiedIntervals)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.gvTimeSpecifiedIntervals)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.repositoryItemTimeSpanEdit1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.repositoryItemLookUpEdit1)).EndInit();
            this.flowLayoutPanel1.ResumeLayout(false);
            this.tabSomeIntervals.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.gcSomeIntervals)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.gvSpecifiedPercOfIntervals)).EndInit();
            this.tabAllIntervals.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.gcAllIntervals)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.gv100Intervals)).EndInit();
            this.tabVoltHarmIntervals.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.gcHarmIntervals)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.gvVoltageHarmonics)).EndInit();
            this.tabCurrHarmIntervals.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.gcCurrIntervals)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.gvCurrentHarmonics)).EndInit();
            this.tabEventsIntervals.ResumeLayout(false);
            this.tableLayoutPanel1.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.layoutControl1)).EndInit();
            this.layoutControl1.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.tbSeconds)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.tbMinutes)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.Root)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem2)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem3)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.emptySpaceItem2)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.emptySpaceItem3)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.gcEventIntervals)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.gvEvents)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControl2)).EndInit();
            this.layoutControl2.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.cbItems.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlGroup1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem5)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem6)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem7)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem8)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.emptySpaceItem1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem4)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem9)).EndInit();
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.TabControl tabs;
        private System.Windows.Forms.TabPage tabSomeIntervals;
        private System.Windows.Forms.TabPage tabAllIntervals;
        private System.Windows.Forms.TabPage tabVoltHarmIntervals;
        private System.Windows.Forms.TabPage tabEventsIntervals;
        private System.Windows.Forms.TabPage tabCurrHarmIntervals;
        private DevExpress.XtraGrid.MyGridControl gcSomeIntervals;
        private Elsalix.PowerView.Analyzer.ViewControls.MyGridView gvSpecifiedPercOfIntervals;
        private DevExpress.XtraGrid.MyGridControl gcEventIntervals;
        private Elsalix.PowerView.Analyzer.ViewControls.MyGridView gvEvents;
        private DevExpress.XtraGrid.Columns.GridColumn gcQuantity;
        private System.Windows.Forms.NumericUpDown tbSeconds;
        private System.Windows.Forms.NumericUpDown tbMinutes;
        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel1;
        private DevExpress.XtraLayout.LayoutControl layoutControl1;
        private System.Windows.Forms.Label label1;
        private DevExpress.XtraLayout.LayoutControlGroup Root;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItem1;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItem2;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItem3;
        private DevExpress.XtraLayout.EmptySpaceItem emptySpaceItem2;
        private DevExpress.XtraGrid.Columns.GridColumn gcPercentOfIntervalsToConsider;
        private DevExpress.XtraGrid.Columns.GridColumn gcMinThreshold;
        private DevExpress.XtraGrid.Columns.GridColumn gcMaxThreshold;
        private DevExpress.XtraGrid.Columns.GridColumn cgReferenceValue;
        private DevExpress.XtraGrid.MyGridControl gcAllIntervals;
        private Elsalix.PowerView.Analyzer.ViewControls.MyGridView gv100Intervals;
        private DevExpress.XtraGrid.Columns.GridColumn gridColumn2;
        private DevExpress.XtraGrid.Columns.GridColumn gridColumn3;
        private DevExpress.XtraGrid.Columns.GridColumn gridColumn4;
        private DevExpress.XtraGrid.Columns.GridColumn gridColumn5;
        private DevExpress.XtraGrid.Columns.GridColumn gridColumn6;
        private DevExpress.XtraGrid.MyGridControl gcHarmIntervals;
        private Elsalix.PowerView.Analyzer.ViewControls.MyGridView gvVoltageHarmonics;
        private DevExpress.XtraGrid.Columns.GridColumn gridColumn7;
        private DevExpress.XtraGrid.Columns.GridColumn gridColumn8;
        private DevExpress.XtraGrid.Columns.GridColumn gridColumn9;
        private DevExpress.XtraGrid.Columns.GridColumn gridColumn10;
        private DevExpress.XtraGrid.Columns.GridColumn gridColumn11;
        private DevExpress.XtraGrid.MyGridControl gcCurrIntervals;
        private Elsalix.PowerView.Analyzer.ViewControls.MyGridView gvCurrentHarmonics;
        private DevExpress.XtraGrid.Columns.GridColumn gridColumn12;
        private DevExpress.XtraGrid.Columns.GridColumn gridColumn13;
        private DevExpress.XtraGrid.Columns.GridColumn gridColumn14;
        private DevExpress.XtraGrid.Columns.GridColumn gridColumn15;
        private DevExpress.XtraGrid.Columns.GridColumn gridColumn16;
        private DevExpress.XtraGrid.Columns.GridColumn gcEventType;
        private DevExpress.XtraGrid.Columns.GridColumn gcEventNumber;
        private DevExpress.XtraLayout.EmptySpaceItem emptySpaceItem3;
        private System.Windows.Forms.TabPage tabTimeInterval;
        private DevExpress.XtraGrid.MyGridControl gcTimeSpecifiedIntervals;
        private Elsalix.PowerView.Analyzer.ViewControls.MyGridView gvTimeSpecifiedIntervals;
        private DevExpress.XtraGrid.Columns.GridColumn gridColumn1;
        private DevExpress.XtraGrid.Columns.GridColumn gridColumn17;
        private DevExpress.XtraGrid.Columns.GridColumn gridColumn21;
        private DevExpress.XtraGrid.Columns.GridColumn gridColumn22;
        private DevExpress.XtraGrid.Columns.GridColumn gridColumn18;
        private DevExpress.XtraGrid.Columns.GridColumn gridColumn19;
        private DevExpress.XtraGrid.Columns.GridColumn gridColumn20;
        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel2;
        private System.Windows.Forms.FlowLayoutPanel flowLayoutPanel1;
        private System.Windows.Forms.Button btnAddNew;
        private System.Windows.Forms.Button btnRemove;
        private DevExpress.XtraEditors.Repository.RepositoryItemTimeSpanEdit repositoryItemTimeSpanEdit1;
        private DevExpress.XtraGrid.Columns.GridColumn gcTariff;
        private DevExpress.XtraEditors.Repository.RepositoryItemLookUpEdit repositoryItemLookUpEdit1;
        private DevExpress.XtraEditors.SimpleButton buttonSave;
        private DevExpress.XtraEditors.SimpleButton buttonDelete;
        private DevExpress.XtraEditors.SimpleButton buttonCancel;
        private DevExpress.XtraEditors.SimpleButton buttonOk;
        private DevExpress.XtraLayout.LayoutControl layoutControl2;
        private DevExpress.XtraLayout.LayoutControlGroup layoutControlGroup1;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItem5;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItem6;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItem7;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItem8;
        private DevExpress.XtraLayout.EmptySpaceItem emptySpaceItem1;
        private DevExpress.XtraEditors.ComboBoxEdit cbItems;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItem4;
        private DevExpress.XtraEditors.SimpleButton buttonSaveNew;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItem9;
    }
}
