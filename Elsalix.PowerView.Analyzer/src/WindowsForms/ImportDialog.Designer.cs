namespace Elsalix.PowerView.Analyzer.WindowsForms
{
    partial class ImportDialog
    {
        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ImportDialog));
            this.tableLayoutPanel1 = new System.Windows.Forms.TableLayoutPanel();
            this.downloadHeader1 = new ImportHeader();
            this.tableLayoutPanel2 = new System.Windows.Forms.TableLayoutPanel();
            this.btnImport = new System.Windows.Forms.Button();
            this.btnCancel = new System.Windows.Forms.Button();
            this.panel1 = new System.Windows.Forms.Panel();
            this.tableLayoutPanel3 = new System.Windows.Forms.TableLayoutPanel();
            this.gbGroup = new System.Windows.Forms.GroupBox();
            this.cbSelection = new System.Windows.Forms.CheckBox();
            this.checkBox1 = new System.Windows.Forms.CheckBox();
            this.panel2 = new System.Windows.Forms.Panel();
            this.gridControl1 = new DevExpress.XtraGrid.MyGridControl();
            this.gridView1 = new DevExpress.XtraGrid.Views.BandedGrid.AdvBandedGridView();
            this.gridBand7 = new DevExpress.XtraGrid.Views.BandedGrid.GridBand();
            this.gdId = new DevExpress.XtraGrid.Views.BandedGrid.BandedGridColumn();
            this.gridBand6 = new DevExpress.XtraGrid.Views.BandedGrid.GridBand();
            this.gdIcon = new DevExpress.XtraGrid.Views.BandedGrid.BandedGridColumn();
            this.repositoryItemPictureEdit1 = new DevExpress.XtraEditors.Repository.RepositoryItemPictureEdit();
            this.gridBand2 = new DevExpress.XtraGrid.Views.BandedGrid.GridBand();
            this.gdRecordTime = new DevExpress.XtraGrid.Views.BandedGrid.BandedGridColumn();
            this.gdFileName = new DevExpress.XtraGrid.Views.BandedGrid.BandedGridColumn();
            this.gridBand5 = new DevExpress.XtraGrid.Views.BandedGrid.GridBand();
            this.gdStartTime = new DevExpress.XtraGrid.Views.BandedGrid.BandedGridColumn();
            this.gdEndTime = new DevExpress.XtraGrid.Views.BandedGrid.BandedGridColumn();
            this.mainRecordBand = new DevExpress.XtraGrid.Views.BandedGrid.GridBand();
            this.gdFileSize = new DevExpress.XtraGrid.Views.BandedGrid.BandedGridColumn();
            this.gdDownloadLocation = new DevExpress.XtraGrid.Views.BandedGrid.BandedGridColumn();
            this.repositoryItemLookUpEdit1 = new DevExpress.XtraEditors.Repository.RepositoryItemLookUpEdit();
            this.gdSession = new DevExpress.XtraGrid.Views.BandedGrid.BandedGridColumn();
            this.gdRange = new DevExpress.XtraGrid.Views.BandedGrid.BandedGridColumn();
            this.gridBand3 = new DevExpress.XtraGrid.Views.BandedGrid.GridBand();
            this.gdProgress = new DevExpress.XtraGrid.Views.BandedGrid.BandedGridColumn();
            this.repositoryItemProgressBar1 = new DevExpress.XtraEditors.Repository.RepositoryItemProgressBar();
            this.gdStepInfo = new DevExpress.XtraGrid.Views.BandedGrid.BandedGridColumn();
            this.gridBand4 = new DevExpress.XtraGrid.Views.BandedGrid.GridBand();
            this.gdTimeRemaining = new DevExpress.XtraGrid.Views.BandedGrid.BandedGridColumn();
            this.repositoryItemPopupContainerEdit1 = new DevExpress.XtraEditors.Repository.RepositoryItemPopupContainerEdit();
            this.flowLayoutPanel1 = new System.Windows.Forms.FlowLayoutPanel();
            this.btnExpand = new DevExpress.XtraEditors.SimpleButton();
            this.btnCollapse = new DevExpress.XtraEditors.SimpleButton();
            this.lblProgress = new System.Windows.Forms.Label();
            this.tableLayoutPanel1.SuspendLayout();
            this.tableLayoutPanel2.SuspendLayout();
            this.panel1.SuspendLayout();
            this.tableLayoutPanel3.SuspendLayout();
            this.gbGroup.SuspendLayout();
            this.panel2.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.gridControl1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridView1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.repositoryItemPictureEdit1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.repositoryItemLookUpEdit1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.repositoryItemProgressBar1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.repositoryItemPopupContainerEdit1)).BeginInit();
            this.flowLayoutPanel1.SuspendLayout();
            this.SuspendLayout();
            // 
            // tableLayoutPanel1
            // 
            resources.ApplyResources(this.tableLayoutPanel1, "tableLayoutPanel1");
            this.tableLayoutPanel1.Controls.Add(this.downloadHeader1, 1, 1);
            this.tableLayoutPanel1.Controls.Add(this.tableLayoutPanel2, 2, 3);
            this.tableLayoutPanel1.Controls.Add(this.panel1, 1, 4);
            this.tableLayoutPanel1.Controls.Add(this.panel2, 1, 3);
            this.tableLayoutPanel1.Controls.Add(this.flowLayoutPanel1, 1, 2);
            this.tableLayoutPanel1.Name = "tableLayoutPanel1";
            // 
            // downloadHeader1
            // 
            resources.ApplyResources(this.downloadHeader1, "downloadHeader1");
            this.downloadHeader1.Name = "downloadHeader1";
            this.downloadHeader1.Path = null;
            // 
            // tableLayoutPanel2
            // 
            resources.ApplyResources(this.tableLayoutPanel2, "tableLayoutPanel2");
            this.tableLayoutPanel2.Controls.Add(this.btnImport, 1, 0);
            this.tableLayoutPanel2.Controls.Add(this.btnCancel, 1, 1);
            this.tableLayoutPanel2.Name = "tableLayoutPanel2";
            // 
            // btnImport
            // 
            resources.ApplyResources(this.btnImport, "btnImport");
            this.btnImport.Image = global::Elsalix.PowerView.Analyzer.Properties.Resources.download;
            this.btnImport.Name = "btnImport";
            this.btnImport.UseVisualStyleBackColor = true;
            this.btnImport.Click += new System.EventHandler(this.downloadBtn_Click);
            // 
            // btnCancel
            // 
            resources.ApplyResources(this.btnCancel, "btnCancel");
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.UseVisualStyleBackColor = true;
            this.btnCancel.Click += new System.EventHandler(this.button2_Click);
            // 
            // panel1
            // 
            this.panel1.Controls.Add(this.tableLayoutPanel3);
            resources.ApplyResources(this.panel1, "panel1");
            this.panel1.Name = "panel1";
            // 
            // tableLayoutPanel3
            // 
            resources.ApplyResources(this.tableLayoutPanel3, "tableLayoutPanel3");
            this.tableLayoutPanel3.Controls.Add(this.gbGroup, 0, 0);
            this.tableLayoutPanel3.Name = "tableLayoutPanel3";
            // 
            // gbGroup
            // 
            this.gbGroup.Controls.Add(this.cbSelection);
            this.gbGroup.Controls.Add(this.checkBox1);
            resources.ApplyResources(this.gbGroup, "gbGroup");
            this.gbGroup.Name = "gbGroup";
            this.gbGroup.TabStop = false;
            // 
            // cbSelection
            // 
            resources.ApplyResources(this.cbSelection, "cbSelection");
            this.cbSelection.Name = "cbSelection";
            this.cbSelection.ThreeState = true;
            this.cbSelection.UseVisualStyleBackColor = true;
            this.cbSelection.AutoCheck = false;
            this.cbSelection.Click += new System.EventHandler(this.cbSelection_Click);
            // 
            // checkBox1
            // 
            resources.ApplyResources(this.checkBox1, "checkBox1");
            this.checkBox1.Checked = true;
            this.checkBox1.CheckState = System.Windows.Forms.CheckState.Checked;
            this.checkBox1.Name = "checkBox1";
            this.checkBox1.UseVisualStyleBackColor = true;
            this.checkBox1.CheckedChanged += new System.EventHandler(this.checkBox1_CheckedChanged);
            // 
            // panel2
            // 
            this.panel2.Controls.Add(this.gridControl1);
            resources.ApplyResources(this.panel2, "panel2");
            this.panel2.Name = "panel2";
            // 
            // gridControl1
            // 
            resources.ApplyResources(this.gridControl1, "gridControl1");
            this.gridControl1.LookAndFeel.SkinName = "Visual Studio 2013 Light";
            this.gridControl1.LookAndFeel.UseDefaultLookAndFeel = false;
            this.gridControl1.MainView = this.gridView1;
            this.gridControl1.Name = "gridControl1";
            this.gridControl1.RepositoryItems.AddRange(new DevExpress.XtraEditors.Repository.RepositoryItem[] {
            this.repositoryItemProgressBar1,
            this.repositoryItemLookUpEdit1,
            this.repositoryItemPopupContainerEdit1,
            this.repositoryItemPictureEdit1});
            this.gridControl1.ViewCollection.AddRange(new DevExpress.XtraGrid.Views.Base.BaseView[] {
            this.gridView1});
            // 
            // gridView1
            // 
            this.gridView1.Bands.AddRange(new DevExpress.XtraGrid.Views.BandedGrid.GridBand[] {
            this.gridBand7,
            this.gridBand6,
            this.gridBand2,
            this.gridBand5,
            this.mainRecordBand,
            this.gridBand3,
            this.gridBand4});
            this.gridView1.Columns.AddRange(new DevExpress.XtraGrid.Views.BandedGrid.BandedGridColumn[] {
            this.gdIcon,
            this.gdFileName,
            this.gdTimeRemaining,
            this.gdDownloadLocation,
            this.gdStepInfo,
            this.gdId,
            this.gdRecordTime,
            this.gdStartTime,
            this.gdEndTime,
            this.gdProgress,
            this.gdFileSize,
            this.gdRange,
            this.gdSession});
            this.gridView1.GridControl = this.gridControl1;
            this.gridView1.Name = "gridView1";
            this.gridView1.OptionsBehavior.AutoExpandAllGroups = true;
            this.gridView1.OptionsCustomization.AllowFilter = false;
            this.gridView1.OptionsMenu.EnableColumnMenu = false;
            this.gridView1.OptionsMenu.EnableFooterMenu = false;
            this.gridView1.OptionsMenu.EnableGroupPanelMenu = false;
            this.gridView1.OptionsView.AnimationType = DevExpress.XtraGrid.Views.Base.GridAnimationType.AnimateAllContent;
            this.gridView1.OptionsView.ShowBands = false;
            this.gridView1.OptionsView.ShowButtonMode = DevExpress.XtraGrid.Views.Base.ShowButtonModeEnum.ShowAlways;
            this.gridView1.OptionsView.ShowGroupPanel = false;
            this.gridView1.OptionsView.ShowIndicator = false;
            this.gridView1.RowClick += new DevExpress.XtraGrid.Views.Grid.RowClickEventHandler(this.gridView1_RowClick);
            this.gridView1.CustomDrawGroupRow += new DevExpress.XtraGrid.Views.Base.RowObjectCustomDrawEventHandler(this.gridView1_CustomDrawGroupRow);
            this.gridView1.RowStyle += new DevExpress.XtraGrid.Views.Grid.RowStyleEventHandler(this.gridView1_RowStyle);
            this.gridView1.CustomRowCellEdit += new DevExpress.XtraGrid.Views.Grid.CustomRowCellEditEventHandler(this.gridView1_CustomRowCellEdit);
            this.gridView1.ShownEditor += new System.EventHandler(this.gridView1_ShownEditor);
            this.gridView1.KeyDown += new System.Windows.Forms.KeyEventHandler(this.gridView1_KeyDown);
            this.gridView1.KeyUp += new System.Windows.Forms.KeyEventHandler(this.gridView1_KeyUp);
            this.gridView1.MouseDown += new System.Windows.Forms.MouseEventHandler(this.gridView1_MouseDown);
            this.gridView1.MouseUp += new System.Windows.Forms.MouseEventHandler(this.gridView1_MouseUp);
            this.gridView1.MouseMove += new System.Windows.Forms.MouseEventHandler(this.gridView1_MouseMove);
            // 
            // gridBand7
            // 
            resources.ApplyResources(this.gridBand7, "gridBand7");
            this.gridBand7.Columns.Add(this.gdId);
            this.gridBand7.VisibleIndex = 0;
            // 
            // gdId
            // 
            resources.ApplyResources(this.gdId, "gdId");
            this.gdId.FieldName = "EntryNo";
            this.gdId.Name = "gdId";
            this.gdId.OptionsColumn.AllowEdit = false;
            this.gdId.RowCount = 2;
            // 
            // gridBand6
            // 
            resources.ApplyResources(this.gridBand6, "gridBand6");
            this.gridBand6.Columns.Add(this.gdIcon);
            this.gridBand6.VisibleIndex = 1;
            // 
            // gdIcon
            // 
            resources.ApplyResources(this.gdIcon, "gdIcon");
            this.gdIcon.ColumnEdit = this.repositoryItemPictureEdit1;
            this.gdIcon.FieldName = "Icon";
            this.gdIcon.Name = "gdIcon";
            this.gdIcon.OptionsColumn.AllowEdit = false;
            this.gdIcon.RowCount = 2;
            // 
            // repositoryItemPictureEdit1
            // 
            this.repositoryItemPictureEdit1.Name = "repositoryItemPictureEdit1";
            // 
            // gridBand2
            // 
            resources.ApplyResources(this.gridBand2, "gridBand2");
            this.gridBand2.Columns.Add(this.gdRecordTime);
            this.gridBand2.Columns.Add(this.gdFileName);
            this.gridBand2.VisibleIndex = 2;
            // 
            // gdRecordTime
            // 
            resources.ApplyResources(this.gdRecordTime, "gdRecordTime");
            this.gdRecordTime.FieldName = "RecordTypeString";
            this.gdRecordTime.Name = "gdRecordTime";
            this.gdRecordTime.OptionsColumn.AllowEdit = false;
            // 
            // gdFileName
            // 
            resources.ApplyResources(this.gdFileName, "gdFileName");
            this.gdFileName.FieldName = "Name";
            this.gdFileName.Name = "gdFileName";
            this.gdFileName.OptionsColumn.AllowEdit = false;
            this.gdFileName.RowIndex = 1;
            // 
            // gridBand5
            // 
            resources.ApplyResources(this.gridBand5, "gridBand5");
            this.gridBand5.Columns.Add(this.gdStartTime);
            this.gridBand5.Columns.Add(this.gdEndTime);
            this.gridBand5.VisibleIndex = 3;
            // 
            // gdStartTime
            // 
            resources.ApplyResources(this.gdStartTime, "gdStartTime");
            this.gdStartTime.DisplayFormat.FormatString = "G";
            this.gdStartTime.DisplayFormat.FormatType = DevExpress.Utils.FormatType.DateTime;
            this.gdStartTime.FieldName = "StartTime";
            this.gdStartTime.Name = "gdStartTime";
            this.gdStartTime.OptionsColumn.AllowEdit = false;
            // 
            // gdEndTime
            // 
            resources.ApplyResources(this.gdEndTime, "gdEndTime");
            this.gdEndTime.DisplayFormat.FormatString = "G";
            this.gdEndTime.DisplayFormat.FormatType = DevExpress.Utils.FormatType.DateTime;
            this.gdEndTime.FieldName = "EndTime";
            this.gdEndTime.Name = "gdEndTime";
            this.gdEndTime.OptionsColumn.AllowEdit = false;
            this.gdEndTime.RowIndex = 1;
            // 
            // mainRecordBand
            // 
            resources.ApplyResources(this.mainRecordBand, "mainRecordBand");
            this.mainRecordBand.Columns.Add(this.gdFileSize);
            this.mainRecordBand.Columns.Add(this.gdDownloadLocation);
            this.mainRecordBand.Columns.Add(this.gdSession);
            this.mainRecordBand.Columns.Add(this.gdRange);
            this.mainRecordBand.VisibleIndex = 4;
            // 
            // gdFileSize
            // 
            resources.ApplyResources(this.gdFileSize, "gdFileSize");
            this.gdFileSize.FieldName = "FileSize";
            this.gdFileSize.Name = "gdFileSize";
            this.gdFileSize.OptionsColumn.AllowEdit = false;
            // 
            // gdDownloadLocation
            // 
            resources.ApplyResources(this.gdDownloadLocation, "gdDownloadLocation");
            this.gdDownloadLocation.ColumnEdit = this.repositoryItemLookUpEdit1;
            this.gdDownloadLocation.FieldName = "SiteNode";
            this.gdDownloadLocation.Name = "gdDownloadLocation";
            // 
            // repositoryItemLookUpEdit1
            // 
            resources.ApplyResources(this.repositoryItemLookUpEdit1, "repositoryItemLookUpEdit1");
            this.repositoryItemLookUpEdit1.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(((DevExpress.XtraEditors.Controls.ButtonPredefines)(resources.GetObject("repositoryItemLookUpEdit1.Buttons"))))});
            this.repositoryItemLookUpEdit1.Name = "repositoryItemLookUpEdit1";
            this.repositoryItemLookUpEdit1.ShowFooter = false;
            this.repositoryItemLookUpEdit1.ShowHeader = false;
            this.repositoryItemLookUpEdit1.EditValueChanged += new System.EventHandler(this.repositoryItemLookUpEdit1_EditValueChanged);
            // 
            // gdSession
            // 
            resources.ApplyResources(this.gdSession, "gdSession");
            this.gdSession.FieldName = "Session";
            this.gdSession.Name = "gdSession";
            // 
            // gdRange
            // 
            resources.ApplyResources(this.gdRange, "gdRange");
            this.gdRange.FieldName = "Range";
            this.gdRange.Name = "gdRange";
            this.gdRange.RowIndex = 1;
            // 
            // gridBand3
            // 
            resources.ApplyResources(this.gridBand3, "gridBand3");
            this.gridBand3.Columns.Add(this.gdProgress);
            this.gridBand3.Columns.Add(this.gdStepInfo);
            this.gridBand3.VisibleIndex = -1;
            // 
            // gdProgress
            // 
            resources.ApplyResources(this.gdProgress, "gdProgress");
            this.gdProgress.ColumnEdit = this.repositoryItemProgressBar1;
            this.gdProgress.FieldName = "Progress";
            this.gdProgress.Name = "gdProgress";
            this.gdProgress.OptionsColumn.AllowEdit = false;
            // 
            // repositoryItemProgressBar1
            // 
            this.repositoryItemProgressBar1.Name = "repositoryItemProgressBar1";
            this.repositoryItemProgressBar1.ReadOnly = true;
            this.repositoryItemProgressBar1.ShowTitle = true;
            // 
            // gdStepInfo
            // 
            resources.ApplyResources(this.gdStepInfo, "gdStepInfo");
            this.gdStepInfo.FieldName = "StepInfo";
            this.gdStepInfo.Name = "gdStepInfo";
            this.gdStepInfo.OptionsColumn.AllowEdit = false;
            this.gdStepInfo.RowIndex = 1;
            // 
            // gridBand4
            // 
            resources.ApplyResources(this.gridBand4, "gridBand4");
            this.gridBand4.Columns.Add(this.gdTimeRemaining);
            this.gridBand4.VisibleIndex = -1;
            // 
            // gdTimeRemaining
            // 
            resources.ApplyResources(this.gdTimeRemaining, "gdTimeRemaining");
            this.gdTimeRemaining.FieldName = "ActualTimeRemaining";
            this.gdTimeRemaining.Name = "gdTimeRemaining";
            this.gdTimeRemaining.OptionsColumn.AllowEdit = false;
            // 
            // repositoryItemPopupContainerEdit1
            // 
            resources.ApplyResources(this.repositoryItemPopupContainerEdit1, "repositoryItemPopupContainerEdit1");
            this.repositoryItemPopupContainerEdit1.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(((DevExpress.XtraEditors.Controls.ButtonPredefines)(resources.GetObject("repositoryItemPopupContainerEdit1.Buttons"))))});
            this.repositoryItemPopupContainerEdit1.Name = "repositoryItemPopupContainerEdit1";
            this.repositoryItemPopupContainerEdit1.PopupSizeable = false;
            this.repositoryItemPopupContainerEdit1.ShowPopupCloseButton = false;
            this.repositoryItemPopupContainerEdit1.QueryPopUp += new System.ComponentModel.CancelEventHandler(this.repositoryItemPopupContainerEdit1_QueryPopUp);
            // 
            // flowLayoutPanel1
            // 
            this.flowLayoutPanel1.Controls.Add(this.btnExpand);
            this.flowLayoutPanel1.Controls.Add(this.btnCollapse);
            this.flowLayoutPanel1.Controls.Add(this.lblProgress);
            resources.ApplyResources(this.flowLayoutPanel1, "flowLayoutPanel1");
            this.flowLayoutPanel1.Name = "flowLayoutPanel1";
            // 
            // btnExpand
            // 
            this.btnExpand.Appearance.Font = ((System.Drawing.Font)(resources.GetObject("btnExpand.Appearance.Font")));
            this.btnExpand.Appearance.Options.UseFont = true;
            resources.ApplyResources(this.btnExpand, "btnExpand");
            this.btnExpand.LookAndFeel.SkinName = "Visual Studio 2013 Light";
            this.btnExpand.LookAndFeel.UseDefaultLookAndFeel = false;
            this.btnExpand.Name = "btnExpand";
            this.btnExpand.Click += new System.EventHandler(this.btnExpand_Click);
            // 
            // btnCollapse
            // 
            this.btnCollapse.Appearance.Font = ((System.Drawing.Font)(resources.GetObject("btnCollapse.Appearance.Font")));
            this.btnCollapse.Appearance.Options.UseFont = true;
            resources.ApplyResources(this.btnCollapse, "btnCollapse");
            this.btnCollapse.LookAndFeel.SkinName = "Visual Studio 2013 Light";
            this.btnCollapse.LookAndFeel.UseDefaultLookAndFeel = false;
            this.btnCollapse.Name = "btnCollapse";
            this.btnCollapse.Click += new System.EventHandler(this.btnCollapse_Click);
            // 
            // lblProgress
            // 
            resources.ApplyResources(this.lblProgress, "lblProgress");
            this.lblProgress.Name = "lblProgress";
            // 
            // ImportDialog
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.tableLayoutPanel1);
            this.Name = "ImportDialog";
            this.ShowIcon = false;
            this.tableLayoutPanel1.ResumeLayout(false);
            this.tableLayoutPanel2.ResumeLayout(false);
            this.panel1.ResumeLayout(false);
            this.tableLayoutPanel3.ResumeLayout(false);
            this.gbGroup.ResumeLayout(false);
            this.gbGroup.PerformLayout();
            this.panel2.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.gridControl1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridView1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.repositoryItemPictureEdit1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.repositoryItemLookUpEdit1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.repositoryItemProgressBar1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.repositoryItemPopupContainerEdit1)).EndInit();
            this.flowLayoutPanel1.ResumeLayout(false);
            this.flowLayoutPanel1.PerformLayout();
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel1;
        private DevExpress.XtraGrid.MyGridControl gridControl1;
        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel2;
        private System.Windows.Forms.Button btnImport;
        private DevExpress.XtraEditors.Repository.RepositoryItemProgressBar repositoryItemProgressBar1;
        private DevExpress.XtraGrid.Views.BandedGrid.AdvBandedGridView gridView1;
        private DevExpress.XtraGrid.Views.BandedGrid.BandedGridColumn gdId;
        private DevExpress.XtraGrid.Views.BandedGrid.BandedGridColumn gdRecordTime;
        private DevExpress.XtraGrid.Views.BandedGrid.BandedGridColumn gdFileName;
        private DevExpress.XtraGrid.Views.BandedGrid.BandedGridColumn gdStartTime;
        private DevExpress.XtraGrid.Views.BandedGrid.BandedGridColumn gdEndTime;
        private DevExpress.XtraGrid.Views.BandedGrid.BandedGridColumn gdDownloadLocation;
        private DevExpress.XtraGrid.Views.BandedGrid.BandedGridColumn gdFileSize;
        private DevExpress.XtraGrid.Views.BandedGrid.BandedGridColumn gdProgress;
        private DevExpress.XtraGrid.Views.BandedGrid.BandedGridColumn gdStepInfo;
        private DevExpress.XtraGrid.Views.BandedGrid.BandedGridColumn gdTimeRemaining;
        private System.Windows.Forms.Button btnCancel;
        private DevExpress.XtraEditors.Repository.RepositoryItemLookUpEdit repositoryItemLookUpEdit1;
        private ImportHeader downloadHeader1;
        private DevExpress.XtraGrid.Views.BandedGrid.BandedGridColumn gdRange;
        private DevExpress.XtraEditors.Repository.RepositoryItemPopupContainerEdit repositoryItemPopupContainerEdit1;
        private DevExpress.XtraGrid.Views.BandedGrid.BandedGridColumn gdSession;
        private System.Windows.Forms.Panel panel1;
        private System.Windows.Forms.CheckBox checkBox1;
        private System.Windows.Forms.Panel panel2;
        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel3;
        private DevExpress.XtraGrid.Views.BandedGrid.BandedGridColumn gdIcon;
        private DevExpress.XtraEditors.Repository.RepositoryItemPictureEdit repositoryItemPictureEdit1;
        private System.Windows.Forms.GroupBox gbGroup;
        private System.Windows.Forms.CheckBox cbSelection;
        private DevExpress.XtraGrid.Views.BandedGrid.GridBand gridBand7;
        private DevExpress.XtraGrid.Views.BandedGrid.GridBand gridBand6;
        private DevExpress.XtraGrid.Views.BandedGrid.GridBand gridBand2;
        private DevExpress.XtraGrid.Views.BandedGrid.GridBand gridBand5;
        private DevExpress.XtraGrid.Views.BandedGrid.GridBand mainRecordBand;
        private DevExpress.XtraGrid.Views.BandedGrid.GridBand gridBand3;
        private DevExpress.XtraGrid.Views.BandedGrid.GridBand gridBand4;
        private System.Windows.Forms.FlowLayoutPanel flowLayoutPanel1;
        private DevExpress.XtraEditors.SimpleButton btnExpand;
        private DevExpress.XtraEditors.SimpleButton btnCollapse;
        private System.Windows.Forms.Label lblProgress;
    }
}
