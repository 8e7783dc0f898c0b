namespace Elsalix.PowerView.Reporting.Energy
{
    partial class EnergyForm
    {
        #region Fields

        private System.ComponentModel.IContainer components = null;

        private EnergyReportMain energyReportMain1;

        #endregion Fields

        #region Methods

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
            this.energyReportMain1 = new global::Elsalix.PowerView.Reporting.Energy.EnergyReportMain();
            this.SuspendLayout();
            // 
            // energyReportMain1
            // 
            this.energyReportMain1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.energyReportMain1.Location = new System.Drawing.Point(0, 0);
            this.energyReportMain1.Name = "energyReportMain1";
            this.energyReportMain1.Settings = new Elsalix.PowerView.Reporting.Energy.EnergyReportSettings
            {
                Client = null,
                ClientLogo = null,
                Company = null,
                CompanyLogo = null,
                IncludeEnergyDemandReport = true
            };
            this.energyReportMain1.Size = new System.Drawing.Size(1391, 777);
            this.energyReportMain1.TabIndex = 0;
            this.energyReportMain1.ViewModel = null;
            // 
            // EnergyForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(1391, 777);
            this.Controls.Add(this.energyReportMain1);
            this.Name = "EnergyForm";
            this.ShowIcon = false;
            this.Text = "Energy Report";
            this.FormClosed += new System.Windows.Forms.FormClosedEventHandler(this.EnergyForm_FormClosed);
            this.ResumeLayout(false);

        }

        #endregion Methods
    }
}
