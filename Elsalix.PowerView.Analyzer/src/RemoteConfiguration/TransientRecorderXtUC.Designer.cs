namespace Elsalix.PowerView.Analyzer.RemoteConfiguration
{
    partial class TransientRecorderXtUC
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(TransientRecorderXtUC));
            tableLayoutPanel1 = new System.Windows.Forms.TableLayoutPanel();
            flowLayoutPanel2 = new System.Windows.Forms.FlowLayoutPanel();
            btnStartRecorder = new System.Windows.Forms.Button();
            btnTrigger = new System.Windows.Forms.Button();
            btnStop = new System.Windows.Forms.Button();
            groupBox1 = new System.Windows.Forms.GroupBox();
            transRecSetup = new TransientRecorderXtSetup();
            tableLayoutPanel1.SuspendLayout();
            flowLayoutPanel2.SuspendLayout();
            groupBox1.SuspendLayout();
            SuspendLayout();
            // 
            // tableLayoutPanel1
            // 
            resources.ApplyResources(tableLayoutPanel1, "tableLayoutPanel1");
            tableLayoutPanel1.Controls.Add(flowLayoutPanel2, 0, 1);
            tableLayoutPanel1.Controls.Add(groupBox1, 0, 0);
            tableLayoutPanel1.Name = "tableLayoutPanel1";
            // 
            // flowLayoutPanel2
            // 
            flowLayoutPanel2.Controls.Add(btnStartRecorder);
            flowLayoutPanel2.Controls.Add(btnTrigger);
            flowLayoutPanel2.Controls.Add(btnStop);
            resources.ApplyResources(flowLayoutPanel2, "flowLayoutPanel2");
            flowLayoutPanel2.Name = "flowLayoutPanel2";
            // 
            // btnStartRecorder
            // 
            resources.ApplyResources(btnStartRecorder, "btnStartRecorder");
            btnStartRecorder.Image = Properties.Resources.record_32;
            btnStartRecorder.Name = "btnStartRecorder";
            btnStartRecorder.UseVisualStyleBackColor = true;
            btnStartRecorder.Click += btnStartRecorder_Click;
            // 
            // btnTrigger
            // 
            resources.ApplyResources(btnTrigger, "btnTrigger");
            btnTrigger.Image = Properties.Resources.trigger_32;
            btnTrigger.Name = "btnTrigger";
            btnTrigger.UseVisualStyleBackColor = true;
            btnTrigger.Click += btnTrigger_Click;
            // 
            // btnStop
            // 
            resources.ApplyResources(btnStop, "btnStop");
            btnStop.Image = Properties.Resources.stop_32;
            btnStop.Name = "btnStop";
            btnStop.UseVisualStyleBackColor = true;
            btnStop.Click += btnStop_Click;
            // 
            // groupBox1
            // 
            resources.ApplyResources(groupBox1, "groupBox1");
            groupBox1.Controls.Add(transRecSetup);
            groupBox1.Name = "groupBox1";
            groupBox1.TabStop = false;
            // 
            // transRecSetup
            // 
            resources.ApplyResources(transRecSetup, "transRecSetup");
            transRecSetup.Name = "transRecSetup";
            // 
            // TransientRecorderXtUC
            // 
            resources.ApplyResources(this, "$this");
            AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            Controls.Add(tableLayoutPanel1);
            Name = "TransientRecorderXtUC";
            tableLayoutPanel1.ResumeLayout(false);
            tableLayoutPanel1.PerformLayout();
            flowLayoutPanel2.ResumeLayout(false);
            groupBox1.ResumeLayout(false);
            groupBox1.PerformLayout();
            ResumeLayout(false);
        }

        #endregion

        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel1;
        private System.Windows.Forms.FlowLayoutPanel flowLayoutPanel2;
        private System.Windows.Forms.Button btnStartRecorder;
        private System.Windows.Forms.Button btnTrigger;
        private System.Windows.Forms.Button btnStop;
        private System.Windows.Forms.GroupBox groupBox1;
        private TransientRecorderXtSetup transRecSetup;

    }
}
