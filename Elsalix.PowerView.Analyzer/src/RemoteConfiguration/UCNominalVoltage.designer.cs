namespace Elsalix.PowerView.Analyzer.RemoteConfiguration
{
    partial class UCNominalVoltage
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        #region Component Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(UCNominalVoltage));
            this.txtNominalVoltage = new System.Windows.Forms.TextBox();
            this.bsSettings = new System.Windows.Forms.BindingSource(this.components);
            this.cbDeltaStar = new System.Windows.Forms.ComboBox();
            this.gbNominalVoltage = new System.Windows.Forms.GroupBox();
            this.lblUnitV = new System.Windows.Forms.Label();
            this.infoSerial = new System.Windows.Forms.PictureBox();
            this.toolTip1 = new System.Windows.Forms.ToolTip(this.components);
            this.gbPotentialTransformer = new System.Windows.Forms.GroupBox();
            this.panel1 = new System.Windows.Forms.Panel();
            this.pbDeltaStar = new System.Windows.Forms.PictureBox();
            this.errorProvider1 = new System.Windows.Forms.ErrorProvider(this.components);
            ((System.ComponentModel.ISupportInitialize)(this.bsSettings)).BeginInit();
            this.gbNominalVoltage.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.infoSerial)).BeginInit();
            this.gbPotentialTransformer.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pbDeltaStar)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.errorProvider1)).BeginInit();
            this.SuspendLayout();
            // 
            // txtNominalVoltage
            // 
            this.txtNominalVoltage.DataBindings.Add(new System.Windows.Forms.Binding("Text", this.bsSettings, "NOMINAL_VOLTAGE", true));
            resources.ApplyResources(this.txtNominalVoltage, "txtNominalVoltage");
            this.txtNominalVoltage.Name = "txtNominalVoltage";
            this.txtNominalVoltage.Validating += new System.ComponentModel.CancelEventHandler(this.txtNominalVoltage_Validating);
            this.txtNominalVoltage.Validated += new System.EventHandler(this.txtNominalVoltage_Validated);
            // 
            // bsSettings
            // 
            this.bsSettings.AllowNew = false;
            this.bsSettings.DataSource = typeof(Elsalix.PowerView.V3.Common.Xml.ProjectUIF_PARAMS);
            // 
            // cbDeltaStar
            // 
            this.cbDeltaStar.DataBindings.Add(new System.Windows.Forms.Binding("SelectedValue", this.bsSettings, "TRIKOT_STAR_FACTOR_ID", true));
            this.cbDeltaStar.DisplayMember = "Text";
            this.cbDeltaStar.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            resources.ApplyResources(this.cbDeltaStar, "cbDeltaStar");
            this.cbDeltaStar.Name = "cbDeltaStar";
            this.cbDeltaStar.ValueMember = "Value";
            // 
            // gbNominalVoltage
            // 
            resources.ApplyResources(this.gbNominalVoltage, "gbNominalVoltage");
            this.gbNominalVoltage.Controls.Add(this.lblUnitV);
            this.gbNominalVoltage.Controls.Add(this.infoSerial);
            this.gbNominalVoltage.Controls.Add(this.txtNominalVoltage);
            this.gbNominalVoltage.Name = "gbNominalVoltage";
            this.gbNominalVoltage.TabStop = false;
            // 
            // lblUnitV
            // 
            resources.ApplyResources(this.lblUnitV, "lblUnitV");
            this.lblUnitV.Name = "lblUnitV";
            // 
            // infoSerial
            //
            this.infoSerial.Image = global::Elsalix.PowerView.Analyzer.Properties.Resources.Help;
            resources.ApplyResources(this.infoSerial, "infoSerial");
            this.infoSerial.Name = "infoSerial";
            this.infoSerial.TabStop = false;
            this.toolTip1.SetToolTip(this.infoSerial, resources.GetString("infoSerial.ToolTip"));
            // 
            // gbPotentialTransformer
            // 
            resources.ApplyResources(this.gbPotentialTransformer, "gbPotentialTransformer");
            this.gbPotentialTransformer.Controls.Add(this.panel1);
            this.gbPotentialTransformer.Controls.Add(this.pbDeltaStar);
            this.gbPotentialTransformer.Controls.Add(this.cbDeltaStar);
            this.gbPotentialTransformer.Name = "gbPotentialTransformer";
            this.gbPotentialTransformer.TabStop = false;
            // 
            // panel1
            // 
            resources.ApplyResources(this.panel1, "panel1");
            this.panel1.Name = "panel1";
            // 
            // pbDeltaStar
            // 
            this.pbDeltaStar.Image = global::Elsalix.PowerView.Analyzer.Properties.Resources.zvezdatrikotnik;
            resources.ApplyResources(this.pbDeltaStar, "pbDeltaStar");
            this.pbDeltaStar.Name = "pbDeltaStar";
            this.pbDeltaStar.TabStop = false;
            // 
            // errorProvider1
            // 
            this.errorProvider1.ContainerControl = this;
            // 
            // UCNominalVoltage
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.Controls.Add(this.gbPotentialTransformer);
            this.Controls.Add(this.gbNominalVoltage);
            this.Name = "UCNominalVoltage";
            ((System.ComponentModel.ISupportInitialize)(this.bsSettings)).EndInit();
            this.gbNominalVoltage.ResumeLayout(false);
            this.gbNominalVoltage.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.infoSerial)).EndInit();
            this.gbPotentialTransformer.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.pbDeltaStar)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.errorProvider1)).EndInit();
            this.ResumeLayout(false);

        }

        #endregion

        public System.Windows.Forms.TextBox txtNominalVoltage;
        private System.Windows.Forms.ComboBox cbDeltaStar;
        private System.Windows.Forms.GroupBox gbNominalVoltage;
        private System.Windows.Forms.PictureBox infoSerial;
        private System.Windows.Forms.ToolTip toolTip1;
        public System.Windows.Forms.BindingSource bsSettings;
        private System.Windows.Forms.GroupBox gbPotentialTransformer;
        private System.Windows.Forms.ErrorProvider errorProvider1;
        private System.Windows.Forms.Label lblUnitV;
        private System.Windows.Forms.PictureBox pbDeltaStar;
        public System.Windows.Forms.Panel panel1;
    }
}
