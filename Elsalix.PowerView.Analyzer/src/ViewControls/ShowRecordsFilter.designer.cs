namespace Elsalix.PowerView.Analyzer.ViewControls
{
	partial class ShowRecordsFilter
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
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ShowRecordsFilter));
			this.gbFilters = new System.Windows.Forms.GroupBox();
			this.tableLayoutPanel1 = new System.Windows.Forms.TableLayoutPanel();
			this.cbEmeter = new System.Windows.Forms.CheckBox();
			this.chbShowTransient = new System.Windows.Forms.CheckBox();
			this.cbInrush = new System.Windows.Forms.CheckBox();
			this.chbShowGeneral = new System.Windows.Forms.CheckBox();
			this.chbShowWaweform = new System.Windows.Forms.CheckBox();
			this.chbShowSnapshot = new System.Windows.Forms.CheckBox();
			this.gbFilters.SuspendLayout();
			this.tableLayoutPanel1.SuspendLayout();
			this.SuspendLayout();
			// 
			// gbFilters
			// 
			this.gbFilters.Controls.Add(this.tableLayoutPanel1);
			resources.ApplyResources(this.gbFilters, "gbFilters");
			this.gbFilters.Name = "gbFilters";
			this.gbFilters.TabStop = false;
			// 
			// tableLayoutPanel1
			// 
			resources.ApplyResources(this.tableLayoutPanel1, "tableLayoutPanel1");
			this.tableLayoutPanel1.Controls.Add(this.cbEmeter, 2, 1);
			this.tableLayoutPanel1.Controls.Add(this.chbShowTransient, 2, 0);
			this.tableLayoutPanel1.Controls.Add(this.cbInrush, 1, 1);
			this.tableLayoutPanel1.Controls.Add(this.chbShowGeneral, 0, 0);
			this.tableLayoutPanel1.Controls.Add(this.chbShowWaweform, 0, 1);
			this.tableLayoutPanel1.Controls.Add(this.chbShowSnapshot, 1, 0);
			this.tableLayoutPanel1.Name = "tableLayoutPanel1";
			// 
			// cbEmeter
			// 
			resources.ApplyResources(this.cbEmeter, "cbEmeter");
			this.cbEmeter.Checked = true;
			this.cbEmeter.CheckState = System.Windows.Forms.CheckState.Checked;
			this.cbEmeter.Name = "cbEmeter";
			this.cbEmeter.UseVisualStyleBackColor = true;
			this.cbEmeter.CheckedChanged += new System.EventHandler(this.chbshowRecord_CheckedChanged);
			// 
			// chbShowTransient
			// 
			resources.ApplyResources(this.chbShowTransient, "chbShowTransient");
			this.chbShowTransient.Checked = true;
			this.chbShowTransient.CheckState = System.Windows.Forms.CheckState.Checked;
			this.chbShowTransient.Name = "chbShowTransient";
			this.chbShowTransient.UseVisualStyleBackColor = true;
			this.chbShowTransient.CheckedChanged += new System.EventHandler(this.chbshowRecord_CheckedChanged);
			// 
			// cbInrush
			// 
			resources.ApplyResources(this.cbInrush, "cbInrush");
			this.cbInrush.Checked = true;
			this.cbInrush.CheckState = System.Windows.Forms.CheckState.Checked;
			this.cbInrush.Name = "cbInrush";
			this.cbInrush.UseVisualStyleBackColor = true;
			this.cbInrush.CheckedChanged += new System.EventHandler(this.chbshowRecord_CheckedChanged);
			// 
			// chbShowGeneral
			// 
			resources.ApplyResources(this.chbShowGeneral, "chbShowGeneral");
			this.chbShowGeneral.Checked = true;
			this.chbShowGeneral.CheckState = System.Windows.Forms.CheckState.Checked;
			this.chbShowGeneral.Name = "chbShowGeneral";
			this.chbShowGeneral.UseVisualStyleBackColor = true;
			this.chbShowGeneral.CheckedChanged += new System.EventHandler(this.chbshowRecord_CheckedChanged);
			// 
			// chbShowWaweform
			// 
			resources.ApplyResources(this.chbShowWaweform, "chbShowWaweform");
			this.chbShowWaweform.Checked = true;
			this.chbShowWaweform.CheckState = System.Windows.Forms.CheckState.Checked;
			this.chbShowWaweform.Name = "chbShowWaweform";
			this.chbShowWaweform.UseVisualStyleBackColor = true;
			this.chbShowWaweform.CheckedChanged += new System.EventHandler(this.chbshowRecord_CheckedChanged);
			// 
			// chbShowSnapshot
			// 
			resources.ApplyResources(this.chbShowSnapshot, "chbShowSnapshot");
			this.chbShowSnapshot.Checked = true;
			this.chbShowSnapshot.CheckState = System.Windows.Forms.CheckState.Checked;
			this.chbShowSnapshot.Name = "chbShowSnapshot";
			this.chbShowSnapshot.UseVisualStyleBackColor = true;
			this.chbShowSnapshot.CheckedChanged += new System.EventHandler(this.chbshowRecord_CheckedChanged);
			// 
			// ShowRecordsFilter
			// 
			resources.ApplyResources(this, "$this");
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.Controls.Add(this.gbFilters);
			this.Name = "ShowRecordsFilter";
			this.gbFilters.ResumeLayout(false);
			this.tableLayoutPanel1.ResumeLayout(false);
			this.tableLayoutPanel1.PerformLayout();
			this.ResumeLayout(false);

		}

		#endregion

		public System.Windows.Forms.GroupBox gbFilters;
		private System.Windows.Forms.TableLayoutPanel tableLayoutPanel1;
		public System.Windows.Forms.CheckBox chbShowSnapshot;
		public System.Windows.Forms.CheckBox chbShowTransient;
		public System.Windows.Forms.CheckBox chbShowWaweform;
		public System.Windows.Forms.CheckBox chbShowGeneral;
		public System.Windows.Forms.CheckBox cbEmeter;
		public System.Windows.Forms.CheckBox cbInrush;
	}
}
