namespace Elsalix.PowerView.Analyzer
{
	partial class Table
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
            System.Windows.Forms.DataGridViewCellStyle AlternatingRowsDefaultCellStyle = new System.Windows.Forms.DataGridViewCellStyle();
            this.customGridView1 = new Elsalix.PowerView.Controls.CustomGridView();
            ((System.ComponentModel.ISupportInitialize)(this.customGridView1)).BeginInit();
            this.SuspendLayout();
            // 
            // customGridView1
            // 
            AlternatingRowsDefaultCellStyle.BackColor = System.Drawing.Color.LightGray;
            AlternatingRowsDefaultCellStyle.ForeColor = System.Drawing.Color.Black;
            this.customGridView1.AlternatingRowsDefaultCellStyle = AlternatingRowsDefaultCellStyle;
            this.customGridView1.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.customGridView1.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.customGridView1.ColumnHeadersRowSpan = 0;
            this.customGridView1.Location = new System.Drawing.Point(0, 0);
            this.customGridView1.Name = "customGridView1";
            this.customGridView1.RowHeadersVisible = false;
            this.customGridView1.Size = new System.Drawing.Size(527, 466);
            this.customGridView1.TabIndex = 0;
            this.customGridView1.VirtualModeRowHeaders = false;
            // 
            // Table
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.customGridView1);
            this.Name = "Table";
            this.Size = new System.Drawing.Size(527, 466);
            ((System.ComponentModel.ISupportInitialize)(this.customGridView1)).EndInit();
            this.ResumeLayout(false);

		}

		#region Dispose

		protected override void Dispose(bool disposing)
		{
			if (disposing && (components != null))
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		#endregion

		#endregion

		private Controls.CustomGridView customGridView1;
	}
}
