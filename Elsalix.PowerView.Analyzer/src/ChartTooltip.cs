/*
 * Shows a text label above a bar chart, with a close button in the top right corner. Clicking the
 * button raises CloseRequest and nothing more, so the control stays open unless a handler closes
 * it. The designer code builds the chart, label and button. The constructor then wraps that chart
 * in a private ChartData subclass whose only change is a dummy context menu.
 */
using System;
using System.ComponentModel;
using System.Diagnostics;
using System.Drawing;
using System.Windows.Forms;

using DravoTec.WinForms;
using DravoTec.WinForms.Adornments;
using Elsalix.PowerView.Analyzer.ViewSnapshots;
using Elsalix.PowerView.Analyzer.Views;

namespace Elsalix.PowerView.Analyzer
{
    /// <summary>
    /// Shows text and a bar chart. The close button only raises CloseRequest, and the owner decides
    /// how to close.
    /// </summary>
    class ChartTooltip: UserControl
    {

        /// <summary>
        /// Set in the constructor after InitializeComponent, because it wraps _chart, which is
        /// still null before that call.
        /// </summary>
        private readonly ChartData _chartData;
        private IContainer components;
        private Chart _chart;
        private Label _label;
        private Button closeButton;

        public ChartData ChartData {  get { return _chartData; } }
        public string TipText {set{_label.Text = value;} get{return _label.Text;}}

        public ChartTooltip()
        {
            Font = SystemFonts.MessageBoxFont;
            AutoScaleMode = AutoScaleMode.None;
            InitializeComponent();


            BorderStyle = BorderStyle.FixedSingle;
            ForeColor = Color.Black;
            // Redraws the whole control on every resize, so the FixedSingle border is painted
            // again at the new size.
            SetStyle(ControlStyles.ResizeRedraw, true);

            // Uses a dummy snapshot source named "ChartTooltip", so this chart data is not tied to
            // a saved view.
            _chartData = new TooltipChartData(new DummyViewSnapshotSource("ChartTooltip"), _chart);
            
        }

        private void closeButton_Click(object sender, EventArgs e)
        {
            OnCloseRequest(e);
        }

        [Description("Raised when CloseRequest.")]
        public event EventHandler CloseRequest;


        [DebuggerStepThrough]
        protected virtual void OnCloseRequest(EventArgs e)
        {
            // The local copy makes the null check and the call use the same delegate, even if a
            // handler unsubscribes in between.
            var handler = CloseRequest;
            if (handler != null) handler(this, e);
        }

        /// <summary>
        /// Child components are released only on an explicit Dispose, and only if a components
        /// container was created.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this._chart = new Chart();
            this._label = new Label();
            this.closeButton = new Button();
            ((ISupportInitialize)(this._chart)).BeginInit();
            this.SuspendLayout();
            // 
            // _chart
            // 
            this._chart.AllSeries.Gallery = Gallery.Bar;
            this._chart.AllSeries.Volume = ((short)(90));
            this._chart.Anchor = ((AnchorStyles)((((AnchorStyles.Top | AnchorStyles.Bottom)
                        | AnchorStyles.Left)
                        | AnchorStyles.Right)));
            this._chart.Border = new SimpleBorder(SimpleBorderType.Color, Color.FromArgb(215, 225, 243));
            this._chart.LegendBox.Visible = false;
            this._chart.Location = new Point(0, 47);
            this._chart.Margin = new Padding(0, 3, 3, 3);
            this._chart.Name = "_chart";
            this._chart.Size = new Size(624, 362);
            this._chart.TabIndex = 0;
            // 
            // _label
            // 
            this._label.AutoSize = true;
            this._label.Location = new Point(15, 11);
            this._label.Name = "_label";
            this._label.Size = new Size(22, 39);
            this._label.TabIndex = 1;
            this._label.Text = "Tip\r\nTip\r\nTip";
            // 
            // closeButton
            // 
            this.closeButton.BackColor = Color.Transparent;
            this.closeButton.BackgroundImage = global::Elsalix.PowerView.Analyzer.Properties.Resources.DeleteHS;
            this.closeButton.BackgroundImageLayout = ImageLayout.Center;
            this.closeButton.FlatStyle = FlatStyle.Flat;
            this.closeButton.Font = new Font("Microsoft Sans Serif", 8.25F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(0)));
            this.closeButton.ForeColor = Color.Snow;
            this.closeButton.Location = new Point(583, 11);
            this.closeButton.Name = "closeButton";
            this.closeButton.Size = new Size(29, 30);
            this.closeButton.TabIndex = 2;
            this.closeButton.UseVisualStyleBackColor = false;
            this.closeButton.Click += new EventHandler(this.closeButton_Click);
            // 
            // ChartTooltip
            // 
            this.AutoScaleDimensions = new SizeF(6F, 13F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.BackColor = Color.FromArgb(215, 225, 243);
            this.Controls.Add(this.closeButton);
            this.Controls.Add(this._label);
            this.Controls.Add(this._chart);
            this.Name = "ChartTooltip";
            this.Size = new Size(624, 409);
            ((ISupportInitialize)(this._chart)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        private class TooltipChartData : ChartData
        {
            /// <summary>
            /// ChartProperties is built over the same chart passed to the base, so both work on one
            /// Chart instance.
            /// </summary>
            public TooltipChartData(IViewSnapshotSource viewName, Chart chart)
                : base(viewName, chart, new ChartProperties(chart), true)
            {
            }

            /// <summary>
            /// Gives the tooltip chart the dummy menu instead of the standard chart context menu.
            /// </summary>
            protected override IChartContextMenu CreateChartContextMenu()
            {
                return new DummyChartContextMenu();
            }
        }
    }
}
