namespace Elsalix.PowerView.Analyzer.ViewControls
{
    partial class EmeterViewer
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

        #region Component Designer generated code

        private void InitializeComponent()
        {
            this.gcMeter = new DevExpress.XtraGrid.MyGridControl();
            this.gvMeter = new MyGridViewBase();
            this.gridColumn1 = new DevExpress.XtraGrid.Columns.GridColumn();
            ((System.ComponentModel.ISupportInitialize)(this.gcMeter)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.gvMeter)).BeginInit();
            this.SuspendLayout();
            // 
            // gcMeter
            // 
            this.gcMeter.Dock = System.Windows.Forms.DockStyle.Fill;
            this.gcMeter.Location = new System.Drawing.Point(0, 0);
            this.gcMeter.LookAndFeel.SkinName = "Visual Studio 2013 Light";
            this.gcMeter.LookAndFeel.UseDefaultLookAndFeel = false;
            this.gcMeter.MainView = this.gvMeter;
            this.gcMeter.Name = "gcMeter";
            this.gcMeter.Size = new System.Drawing.Size(860, 634);
            this.gcMeter.TabIndex = 0;
            this.gcMeter.ViewCollection.AddRange(new DevExpress.XtraGrid.Views.Base.BaseView[] {
            this.gvMeter});
            // 
            // gvMeter
            // 
            this.gvMeter.Columns.AddRange(new DevExpress.XtraGrid.Columns.GridColumn[] {
            this.gridColumn1});
            this.gvMeter.GridControl = this.gcMeter;
            this.gvMeter.Name = "gvMeter";
            this.gvMeter.OptionsBehavior.Editable = false;
            this.gvMeter.OptionsBehavior.ReadOnly = true;
            this.gvMeter.OptionsCustomization.AllowQuickHideColumns = false;
            this.gvMeter.OptionsDetail.EnableMasterViewMode = false;
            this.gvMeter.OptionsSelection.MultiSelect = true;
            this.gvMeter.OptionsView.EnableAppearanceOddRow = true;
            this.gvMeter.OptionsView.ShowFooter = true;
            this.gvMeter.OptionsView.ShowGroupedColumns = true;
            this.gvMeter.OptionsView.ShowGroupPanel = false;
            this.gvMeter.OptionsView.ShowIndicator = false;
            this.gvMeter.CustomDrawFooterCell += new DevExpress.XtraGrid.Views.Grid.FooterCellCustomDrawEventHandler(this.gvMeter_CustomDrawFooterCell);
            // 
            // gridColumn1
            // 
            this.gridColumn1.Caption = "gridColumn1";
            this.gridColumn1.Name = "gridColumn1";
            this.gridColumn1.Visible = true;
            this.gridColumn1.VisibleIndex = 0;
            // 
            // EmeterViewer
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.gcMeter);
            this.Name = "EmeterViewer";
            this.Size = new System.Drawing.Size(860, 634);
            ((System.ComponentModel.ISupportInitialize)(this.gcMeter)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.gvMeter)).EndInit();
            this.ResumeLayout(false);

        }

        #endregion

        private DevExpress.XtraGrid.MyGridControl gcMeter;
        private MyGridViewBase gvMeter;
        private DevExpress.XtraGrid.Columns.GridColumn gridColumn1;
    }
}
