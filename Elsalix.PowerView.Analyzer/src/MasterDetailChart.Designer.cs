namespace Elsalix.PowerView.Analyzer
{
    partial class MasterDetailChart
    {
        private System.ComponentModel.IContainer components = null;

        private System.Windows.Forms.SplitContainer _splitter;
        private ChartPanel _chartMaster;
        private System.Windows.Forms.TabControl _tabsContainer;
        private System.Windows.Forms.ToolTip toolTip1;
        private ViewControls.ChartNavigation chartNavigation1;

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this._splitter = new System.Windows.Forms.SplitContainer();
            this._tabsContainer = new System.Windows.Forms.TabControl();
            this.toolTip1 = new System.Windows.Forms.ToolTip(this.components);
            this.chartNavigation1 = new Elsalix.PowerView.Analyzer.ViewControls.ChartNavigation();
            this._chartMaster = new ChartPanel();
            ((System.ComponentModel.ISupportInitialize)(this._splitter)).BeginInit();
            this._splitter.Panel1.SuspendLayout();
            this._splitter.Panel2.SuspendLayout();
            this._splitter.SuspendLayout();
            this.SuspendLayout();
            // 
            // _splitter
            // 
            this._splitter.Dock = System.Windows.Forms.DockStyle.Fill;
            this._splitter.Location = new System.Drawing.Point(0, 0);
            this._splitter.Name = "_splitter";
            this._splitter.Orientation = System.Windows.Forms.Orientation.Horizontal;
            // 
            // _splitter.Panel1
            // 
            this._splitter.Panel1.Controls.Add(this.chartNavigation1);
            this._splitter.Panel1.Controls.Add(this._chartMaster);
            // 
            // _splitter.Panel2
            // 
            this._splitter.Panel2.Controls.Add(this._tabsContainer);
            this._splitter.Size = new System.Drawing.Size(616, 473);
            this._splitter.SplitterDistance = 182;
            this._splitter.TabIndex = 0;
            // 
            // _tabsContainer
            // 
            this._tabsContainer.Dock = System.Windows.Forms.DockStyle.Fill;
            this._tabsContainer.Location = new System.Drawing.Point(0, 0);
            this._tabsContainer.Name = "_tabsContainer";
            this._tabsContainer.SelectedIndex = 0;
            this._tabsContainer.Size = new System.Drawing.Size(616, 287);
            this._tabsContainer.TabIndex = 0;
            // 
            // chartNavigation1
            // 
            this.chartNavigation1.AutoSize = true;
            this.chartNavigation1.BackColor = System.Drawing.Color.FromArgb(248, 248, 248);
            this.chartNavigation1.Location = new System.Drawing.Point(1, 1);
            this.chartNavigation1.Name = "chartNavigation1";
            this.chartNavigation1.Size = new System.Drawing.Size(126, 23);
            this.chartNavigation1.TabIndex = 1;
            // 
            // _chartMaster
            // 
            this._chartMaster.BackColor = System.Drawing.SystemColors.Control;
            this._chartMaster.Dock = System.Windows.Forms.DockStyle.Fill;
            this._chartMaster.Location = new System.Drawing.Point(0, 0);
            this._chartMaster.Name = "_chartMaster";
            this._chartMaster.Size = new System.Drawing.Size(616, 182);
            this._chartMaster.TabIndex = 0;
            // 
            // MasterDetailChart
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this._splitter);
            this.Name = "MasterDetailChart";
            this.Size = new System.Drawing.Size(616, 473);
            this._splitter.Panel1.ResumeLayout(false);
            this._splitter.Panel1.PerformLayout();
            this._splitter.Panel2.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this._splitter)).EndInit();
            this._splitter.ResumeLayout(false);
            this.ResumeLayout(false);

        }
    }
}
