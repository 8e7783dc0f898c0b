#region Using Directives

using DevExpress.XtraEditors;
using System.Drawing;

#endregion

namespace Elsalix.PowerView.Controls
{
    public class ReportGeneratorButton : SimpleButton
    {
        #region UI 

        private System.ComponentModel.IContainer components;

        private readonly Image _generating = Resources.Spinning;

        private readonly Image _ready = Resources.GenerateReport;

        private readonly string _readyString = Resources.GenerateReportText;

        private readonly string _generatingString = Resources.GeneratingReportText;

        public ReportGeneratorButton()
        {
            this.InitializeComponent();

            this.Image = this._ready;
            this.Height = 38;
            this.Text = this._readyString;
        }
        protected override void OnPaint(System.Windows.Forms.PaintEventArgs pe)
        {
            base.OnPaint(pe);
        }

        protected override void OnEnabledChanged(System.EventArgs e)
        {
            base.OnEnabledChanged(e);

            if (this.Enabled)
            {
                this.Image = this._ready; 
                this.Text = this._readyString; 
            }
            else
            {
                this.Image = this._generating;
                this.Text = this._generatingString;
            }
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && this.components != null)
            {
                this.components.Dispose();
            }

            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.SuspendLayout();
            this.ResumeLayout(false);
        }

        #endregion
    }
}
