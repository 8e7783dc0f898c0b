/*
 * A user control that splits horizontally, with a 3D clustered bar chart, a status header and a
 * progress bar on top and a data grid below. SetResultInfoStatus switches between a calculating
 * state and a result state. A null result shows only the progress bar and header, and a non-null
 * result shows the chart and grid. When the chart raises a tip, the hovered point goes through the
 * injected chart-to-table relation to get a grid column. The cell at row = series index and that
 * column is then selected. SetChartToTableRelation must be called before the chart raises tips.
 * Event handlers are attached in the constructor and detached in Dispose.
 */
using DravoTec.WinForms;
using System;
using System.Diagnostics.CodeAnalysis;
using System.Drawing;
using System.Windows.Forms;

namespace Elsalix.PowerView.Analyzer
{
	public class VoltageQualityChartWithDataGrid : UserControl
	{
		#region Nested types

		/// <summary>
		/// Wraps a starting column index, and the implicit conversion lets a relation simply return
		/// an Int32.
		/// </summary>
		public class ColumnRange
		{
			private readonly Int32 _from;

			public Int32 From { get { return _from; } }

			public ColumnRange(Int32 column)
			{
				_from = column;
			}

			public static implicit operator ColumnRange(Int32 i)
			{
				return new ColumnRange(i);
			}
		}

		/// <summary>
		/// Maps a chart point index to the grid column that holds the same value.
		/// </summary>
		public interface IChartToTableRelation
		{
			ColumnRange GetTableIndex(Int32 chartIndex);
		}

		#endregion

		private IChartToTableRelation _chartToTableRelation;

		public VoltageQualityChartWithDataGrid()
		{
			InitializeComponent();

			_chart.Gallery = Gallery.Bar;
			_chart.View3D.Enabled = true;
			_chart.View3D.Cluster = true;

			AttachHandlers();
		}

		private void AttachHandlers()
		{
			if (_chart != null)
			{
				_chart.GetTip += _chart_GetTip;
			}
			if (_dataGridView != null)
			{
				_dataGridView.CellFormatting += _dataGridView_CellFormatting;
			}
		}

		private void DetachHandlers()
		{
			if (_chart != null)
			{
				_chart.GetTip -= _chart_GetTip;
			}
			if (_dataGridView != null)
			{
				_dataGridView.CellFormatting -= _dataGridView_CellFormatting;
			}
		}

		private void _dataGridView_CellFormatting(object sender, DataGridViewCellFormattingEventArgs e)
		{
			// The header row 0 is light steel blue and every other row is light green.
			e.CellStyle.BackColor = e.RowIndex == 0 ? Color.LightSteelBlue : Color.LightGreen;
		}

		private void _chart_GetTip(object sender, GetTipEventArgs e)
		{
			// Negative point or series indices are ignored before any mapping or selection
			// happens.
			if (e.Point < 0 || e.Series < 0)
				return;

			Int32 pointIndex = _chartToTableRelation.GetTableIndex(e.Point).From;
			Int32 seriesIndex = e.Series;

			_dataGridView.ClearSelection();
			// Example: series 1 and point 3 mapped to column 4 select row 1, cell 4, but only if
			// that row has at least five cells.
			if (seriesIndex >= 0 && seriesIndex < _dataGridView.Rows.Count && pointIndex < _dataGridView.Rows[seriesIndex].Cells.Count)
			{
				_dataGridView.Rows[seriesIndex].Cells[pointIndex].Selected = true;
				// Making the cell current also brings it into view in the grid.
				_dataGridView.CurrentCell = _dataGridView.Rows[seriesIndex].Cells[pointIndex];
			}
		}

		public Chart AxChart
		{
			get
			{
				return _chart;
			}
		}

		public Controls.CustomGridView DataGridView
		{
			get
			{
				return _dataGridView;
			}
		}

		public void SetChartToTableRelation(IChartToTableRelation chartToTableRelation)
		{
			_chartToTableRelation = chartToTableRelation;
		}

		public void SetResultInfoStatus(VoltageQualityResultInfo.ResultInfo resultInfo)
		{
			SuspendLayout();

			_voltageQualityResultInfo.SetStatus(resultInfo);
			_chart.Visible = resultInfo != null;
			_dataGridView.Visible = resultInfo != null;
			// The progress bar shows only while no result is set, which is the calculating state.
			_progressBar.Visible = resultInfo == null;
			_progressBar.Style = ProgressBarStyle.Marquee;
			_progressBar.MarqueeAnimationSpeed = 100;

			ResumeLayout();
		}

		public void SetSplitterPosition(Double percent)
		{
			// Only fractions strictly between 0 and 1 are applied. For example, a height of 726
			// and 0.75 gives 544.5, which is truncated to a splitter distance of 544.
			if (_splitContainer.Height > 0 && !Double.IsNaN(percent) && !Double.IsInfinity(percent) && percent > 0 && percent < 1)
			{
				_splitContainer.SplitterDistance = (Int32)(_splitContainer.Height * percent);
			}
		}

		#region Designer

		[SuppressMessage("ReSharper", "InconsistentNaming")]
		protected override void Dispose(Boolean disposing)
		{
			// Handlers are removed first, so the chart and grid stop calling into this control
			// during disposal.
			DetachHandlers();

			if (disposing && (components != null))
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		#region Windows Form Designer generated code

		private void InitializeComponent()
		{
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle1 = new System.Windows.Forms.DataGridViewCellStyle();
            this._splitContainer = new System.Windows.Forms.SplitContainer();
            this._chart = new DravoTec.WinForms.Chart();
            this._progressBar = new System.Windows.Forms.ProgressBar();
            this._voltageQualityResultInfo = new Elsalix.PowerView.Analyzer.VoltageQualityResultInfo();
            this._dataGridView = new Elsalix.PowerView.Controls.CustomGridView();
            ((System.ComponentModel.ISupportInitialize)(this._splitContainer)).BeginInit();
            this._splitContainer.Panel1.SuspendLayout();
            this._splitContainer.Panel2.SuspendLayout();
            this._splitContainer.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this._chart)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this._dataGridView)).BeginInit();
            this.SuspendLayout();
            // 
            // _splitContainer
            // 
            this._splitContainer.Dock = System.Windows.Forms.DockStyle.Fill;
            this._splitContainer.FixedPanel = System.Windows.Forms.FixedPanel.Panel2;
            this._splitContainer.Location = new System.Drawing.Point(0, 0);
            this._splitContainer.Name = "_splitContainer";
            this._splitContainer.Orientation = System.Windows.Forms.Orientation.Horizontal;
            // 
            // _splitContainer.Panel1
            // 
            this._splitContainer.Panel1.Controls.Add(this._chart);
            this._splitContainer.Panel1.Controls.Add(this._progressBar);
            this._splitContainer.Panel1.Controls.Add(this._voltageQualityResultInfo);
            this._splitContainer.Panel1MinSize = 0;
            // 
            // _splitContainer.Panel2
            // 
            this._splitContainer.Panel2.Controls.Add(this._dataGridView);
            this._splitContainer.Panel2MinSize = 0;
            this._splitContainer.Size = new System.Drawing.Size(932, 726);
            this._splitContainer.SplitterDistance = 571;
            this._splitContainer.TabIndex = 4;
            // 
            // _chart
            // 
            this._chart.AllSeries.FillMode = DravoTec.WinForms.FillMode.Gradient;
            this._chart.AllSeries.Gallery = DravoTec.WinForms.Gallery.Bar;
            this._chart.AllSeries.MarkerShape = DravoTec.WinForms.MarkerShape.None;
            this._chart.Border = new DravoTec.WinForms.Adornments.SimpleBorder(DravoTec.WinForms.Adornments.SimpleBorderType.Color, System.Drawing.Color.FromArgb(((int)(((byte)(109)))), ((int)(((byte)(125)))), ((int)(((byte)(138))))));
            this._chart.Dock = System.Windows.Forms.DockStyle.Fill;
            this._chart.Highlight.Speed = DravoTec.WinForms.HighlightSpeed.Medium;
            this._chart.LegendBox.Visible = false;
            this._chart.Location = new System.Drawing.Point(0, 46);
            this._chart.Name = "_chart";
            this._chart.Size = new System.Drawing.Size(932, 525);
            this._chart.TabIndex = 4;
            this._chart.View3D.Cluster = true;
            this._chart.View3D.Enabled = true;
            this._chart.View3D.Rotated = true;
            // 
            // _progressBar
            // 
            this._progressBar.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this._progressBar.Location = new System.Drawing.Point(4, 43);
            this._progressBar.Name = "_progressBar";
            this._progressBar.Size = new System.Drawing.Size(922, 15);
            this._progressBar.Style = System.Windows.Forms.ProgressBarStyle.Marquee;
            this._progressBar.TabIndex = 5;
            this._progressBar.Visible = false;
            // 
            // _voltageQualityResultInfo
            // 
            this._voltageQualityResultInfo.BackColor = System.Drawing.SystemColors.Control;
            this._voltageQualityResultInfo.Dock = System.Windows.Forms.DockStyle.Top;
            this._voltageQualityResultInfo.Location = new System.Drawing.Point(0, 0);
            this._voltageQualityResultInfo.Name = "_voltageQualityResultInfo";
            this._voltageQualityResultInfo.Size = new System.Drawing.Size(932, 46);
            this._voltageQualityResultInfo.TabIndex = 8;
            this._voltageQualityResultInfo.Text = "voltageQualityResultInfo1";
            // 
            // _dataGridView
            // 
            dataGridViewCellStyle1.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(224)))), ((int)(((byte)(245)))), ((int)(((byte)(254)))));
            this._dataGridView.AlternatingRowsDefaultCellStyle = dataGridViewCellStyle1;
            this._dataGridView.BackgroundColor = System.Drawing.SystemColors.ControlLight;
            this._dataGridView.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this._dataGridView.ColumnHeadersRowSpan = 0;
            this._dataGridView.Dock = System.Windows.Forms.DockStyle.Fill;
            this._dataGridView.Location = new System.Drawing.Point(0, 0);
            this._dataGridView.Name = "_dataGridView";
            this._dataGridView.RowHeadersVisible = false;
            this._dataGridView.Size = new System.Drawing.Size(932, 151);
            this._dataGridView.TabIndex = 0;
            this._dataGridView.VirtualModeRowHeaders = false;
            // 
            // VoltageQualityChartWithDataGrid
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this._splitContainer);
            this.Name = "VoltageQualityChartWithDataGrid";
            this.Size = new System.Drawing.Size(932, 726);
            this._splitContainer.Panel1.ResumeLayout(false);
            this._splitContainer.Panel1.PerformLayout();
            this._splitContainer.Panel2.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this._splitContainer)).EndInit();
            this._splitContainer.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this._chart)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this._dataGridView)).EndInit();
            this.ResumeLayout(false);

        }

		#endregion

		private System.ComponentModel.IContainer components = null;
		private SplitContainer _splitContainer;
		private Chart _chart;
		private ProgressBar _progressBar;
		private Controls.CustomGridView _dataGridView;
		private VoltageQualityResultInfo _voltageQualityResultInfo;
		#endregion
	}
}
