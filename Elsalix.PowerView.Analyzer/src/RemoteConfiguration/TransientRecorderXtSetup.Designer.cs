namespace Elsalix.PowerView.Analyzer.RemoteConfiguration
{
    using Elsalix.PowerView.Controls;

    partial class TransientRecorderXtSetup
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
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(TransientRecorderXtSetup));
            this.label9 = new System.Windows.Forms.Label();
            this.label6 = new System.Windows.Forms.Label();
            this.label5 = new System.Windows.Forms.Label();
            this.label7 = new System.Windows.Forms.Label();
            this.label3 = new System.Windows.Forms.Label();
            this.label8 = new System.Windows.Forms.Label();
            this.label2 = new System.Windows.Forms.Label();
            this.label4 = new System.Windows.Forms.Label();
            this.tableLayoutPanel2 = new System.Windows.Forms.TableLayoutPanel();
            this.flowLayoutPanel1 = new System.Windows.Forms.FlowLayoutPanel();
            this.numberOfRecordsPanel = new System.Windows.Forms.TableLayoutPanel();
            this.label1 = new System.Windows.Forms.Label();
            this.cbStoreMode = new System.Windows.Forms.ComboBox();
            this.nudTransientsCount = new System.Windows.Forms.NumericUpDown();
            this.bSetttings = new System.Windows.Forms.BindingSource(this.components);
            this.envCurrentN = new NumericWithDisable();
            this.transientSource = new System.Windows.Forms.BindingSource(this.components);
            this.lvlCurrentN = new NumericWithDisable();
            this.lvlVoltageN = new NumericWithDisable();
            this.envCurrent = new NumericWithDisable();
            this.lvlCurrent = new NumericWithDisable();
            this.envVoltage = new NumericWithDisable();
            this.lvlVoltage = new NumericWithDisable();
            this.tableLayoutPanel2.SuspendLayout();
            this.flowLayoutPanel1.SuspendLayout();
            this.numberOfRecordsPanel.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.nudTransientsCount)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.bSetttings)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.transientSource)).BeginInit();
            this.SuspendLayout();
            // 
            // label9
            // 
            resources.ApplyResources(this.label9, "label9");
            this.label9.Name = "label9";
            // 
            // label6
            // 
            resources.ApplyResources(this.label6, "label6");
            this.label6.Name = "label6";
            // 
            // label5
            // 
            resources.ApplyResources(this.label5, "label5");
            this.label5.Name = "label5";
            // 
            // label7
            // 
            resources.ApplyResources(this.label7, "label7");
            this.label7.Name = "label7";
            // 
            // label3
            // 
            resources.ApplyResources(this.label3, "label3");
            this.label3.Name = "label3";
            // 
            // label8
            // 
            resources.ApplyResources(this.label8, "label8");
            this.label8.Name = "label8";
            // 
            // label2
            // 
            resources.ApplyResources(this.label2, "label2");
            this.label2.Name = "label2";
            // 
            // label4
            // 
            resources.ApplyResources(this.label4, "label4");
            this.label4.Name = "label4";
            // 
            // tableLayoutPanel2
            // 
            resources.ApplyResources(this.tableLayoutPanel2, "tableLayoutPanel2");
            this.tableLayoutPanel2.Controls.Add(this.label4, 0, 0);
            this.tableLayoutPanel2.Controls.Add(this.envCurrentN, 2, 5);
            this.tableLayoutPanel2.Controls.Add(this.lvlCurrentN, 1, 5);
            this.tableLayoutPanel2.Controls.Add(this.label2, 1, 0);
            this.tableLayoutPanel2.Controls.Add(this.lvlVoltageN, 1, 4);
            this.tableLayoutPanel2.Controls.Add(this.label8, 0, 4);
            this.tableLayoutPanel2.Controls.Add(this.label3, 2, 0);
            this.tableLayoutPanel2.Controls.Add(this.envCurrent, 2, 2);
            this.tableLayoutPanel2.Controls.Add(this.label7, 0, 3);
            this.tableLayoutPanel2.Controls.Add(this.lvlCurrent, 1, 2);
            this.tableLayoutPanel2.Controls.Add(this.label5, 0, 1);
            this.tableLayoutPanel2.Controls.Add(this.envVoltage, 2, 1);
            this.tableLayoutPanel2.Controls.Add(this.label6, 0, 2);
            this.tableLayoutPanel2.Controls.Add(this.lvlVoltage, 1, 1);
            this.tableLayoutPanel2.Controls.Add(this.label9, 0, 5);
            this.tableLayoutPanel2.Name = "tableLayoutPanel2";
            // 
            // flowLayoutPanel1
            // 
            resources.ApplyResources(this.flowLayoutPanel1, "flowLayoutPanel1");
            this.flowLayoutPanel1.Controls.Add(this.tableLayoutPanel2);
            this.flowLayoutPanel1.Controls.Add(this.numberOfRecordsPanel);
            this.flowLayoutPanel1.Name = "flowLayoutPanel1";
            // 
            // numberOfRecordsPanel
            // 
            resources.ApplyResources(this.numberOfRecordsPanel, "numberOfRecordsPanel");
            this.numberOfRecordsPanel.Controls.Add(this.label1, 0, 0);
            this.numberOfRecordsPanel.Controls.Add(this.cbStoreMode, 1, 0);
            this.numberOfRecordsPanel.Controls.Add(this.nudTransientsCount, 2, 0);
            this.numberOfRecordsPanel.Name = "numberOfRecordsPanel";
            // 
            // label1
            // 
            resources.ApplyResources(this.label1, "label1");
            this.label1.Name = "label1";
            // 
            // cbStoreMode
            // 
            resources.ApplyResources(this.cbStoreMode, "cbStoreMode");
            this.cbStoreMode.DataBindings.Add(new System.Windows.Forms.Binding("SelectedValue", this.bSetttings, "Transients_StoreMode", true));
            this.cbStoreMode.DisplayMember = "Text";
            this.cbStoreMode.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbStoreMode.FormattingEnabled = true;
            this.cbStoreMode.Name = "cbStoreMode";
            this.cbStoreMode.ValueMember = "Value";
            // 
            // nudTransientsCount
            // 
            this.nudTransientsCount.DataBindings.Add(new System.Windows.Forms.Binding("Value", this.bSetttings, "Transients_MaxNum", true));
            resources.ApplyResources(this.nudTransientsCount, "nudTransientsCount");
            this.nudTransientsCount.Maximum = new decimal(new int[] {
            1500,
            0,
            0,
            0});
            this.nudTransientsCount.Minimum = new decimal(new int[] {
            200,
            0,
            0,
            0});
            this.nudTransientsCount.Name = "nudTransientsCount";
            this.nudTransientsCount.Value = new decimal(new int[] {
            200,
            0,
            0,
            0});
            // 
            // bSetttings
            // 
            this.bSetttings.AllowNew = false;
            this.bSetttings.DataSource = typeof(Elsalix.PowerView.V3.Common.Xml.ProjectUIF_PARAMS);
            // 
            // envCurrentN
            // 
            resources.ApplyResources(this.envCurrentN, "envCurrentN");
            this.envCurrentN.DataBindings.Add(new System.Windows.Forms.Binding("Value", this.transientSource, "Tra_EnvIN", true));
            this.envCurrentN.Name = "envCurrentN";
            // 
            // transientSource
            // 
            this.transientSource.DataSource = typeof(TransientSettingsBinding);
            // 
            // lvlCurrentN
            // 
            resources.ApplyResources(this.lvlCurrentN, "lvlCurrentN");
            this.lvlCurrentN.DataBindings.Add(new System.Windows.Forms.Binding("Value", this.transientSource, "Tra_LvlIN", true));
            this.lvlCurrentN.Name = "lvlCurrentN";
            // 
            // lvlVoltageN
            // 
            resources.ApplyResources(this.lvlVoltageN, "lvlVoltageN");
            this.lvlVoltageN.DataBindings.Add(new System.Windows.Forms.Binding("Value", this.transientSource, "Tra_LvlUN", true));
            this.lvlVoltageN.Name = "lvlVoltageN";
            // 
            // envCurrent
            // 
            resources.ApplyResources(this.envCurrent, "envCurrent");
            this.envCurrent.DataBindings.Add(new System.Windows.Forms.Binding("Value", this.transientSource, "Tra_EnvI", true));
            this.envCurrent.Name = "envCurrent";
            // 
            // lvlCurrent
            // 
            resources.ApplyResources(this.lvlCurrent, "lvlCurrent");
            this.lvlCurrent.DataBindings.Add(new System.Windows.Forms.Binding("Value", this.transientSource, "Tra_LvlI", true));
            this.lvlCurrent.Name = "lvlCurrent";
            // 
            // envVoltage
            // 
            resources.ApplyResources(this.envVoltage, "envVoltage");
            this.envVoltage.DataBindings.Add(new System.Windows.Forms.Binding("Value", this.transientSource, "Tra_EnvU", true));
            this.envVoltage.Name = "envVoltage";
            // 
            // lvlVoltage
            // 
            resources.ApplyResources(this.lvlVoltage, "lvlVoltage");
            this.lvlVoltage.DataBindings.Add(new System.Windows.Forms.Binding("Value", this.transientSource, "Tra_LvlU", true));
            this.lvlVoltage.Name = "lvlVoltage";
            // 
            // TransientRecorderXtSetup
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.flowLayoutPanel1);
            this.Name = "TransientRecorderXtSetup";
            this.tableLayoutPanel2.ResumeLayout(false);
            this.tableLayoutPanel2.PerformLayout();
            this.flowLayoutPanel1.ResumeLayout(false);
            this.flowLayoutPanel1.PerformLayout();
            this.numberOfRecordsPanel.ResumeLayout(false);
            this.numberOfRecordsPanel.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.nudTransientsCount)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.bSetttings)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.transientSource)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion

        private System.Windows.Forms.Label label9;
        private NumericWithDisable lvlVoltage;
        private System.Windows.Forms.Label label6;
        private NumericWithDisable envVoltage;
        private System.Windows.Forms.Label label5;
        private System.Windows.Forms.Label label7;
        private NumericWithDisable envCurrent;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.Label label8;
        private System.Windows.Forms.Label label2;
        private NumericWithDisable envCurrentN;
        private System.Windows.Forms.Label label4;
        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel2;
        private NumericWithDisable lvlCurrentN;
        private NumericWithDisable lvlVoltageN;
        private NumericWithDisable lvlCurrent;
        private System.Windows.Forms.FlowLayoutPanel flowLayoutPanel1;
        private System.Windows.Forms.TableLayoutPanel numberOfRecordsPanel;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.ComboBox cbStoreMode;
        private System.Windows.Forms.NumericUpDown nudTransientsCount;
        public System.Windows.Forms.BindingSource bSetttings;
        private System.Windows.Forms.BindingSource transientSource;
    }
}
