// Lines drawn across the plot area at a value of an axis, with an optional text.
using System;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Drawing2D;
using DravoTec.WinForms.Internal;

namespace DravoTec.WinForms
{
	/// <summary>Which series a custom grid line highlights with it, and under which condition.</summary>
	[TypeConverter(typeof(ExpandableObjectConverter))]
	public sealed class CustomGridLineHighlight
	{
		/// <summary>The series highlighted with the line; -1 for all, -3 for none.</summary>
		[DefaultValue(-1)]
		public int Series { get; set; } = -1;

		[DefaultValue(HighlightCondition.None)]
		public HighlightCondition Condition { get; set; }
	}

	/// <summary>A line across the plot area at Value of its axis, with an optional text at one end.</summary>
	public class CustomGridLine : Line, IPersistable, IUIObject
	{
		private double value;
		private string text = string.Empty;
		private StringAlignment alignment = StringAlignment.Near;
		private StringAlignment lineAlignment = StringAlignment.Far;
		private bool showText = true;
		private bool showLine = true;
		private bool outsideText;
		private Color textColor = Color.Empty;
		private Link link;
		private readonly CustomGridLineHighlight highlight = new CustomGridLineHighlight();
		private Axis axis;

		public CustomGridLine() : base(ElementColor.AxisText)
		{
		}

		/// <summary>The axis the line belongs to; the line repaints through its chart.</summary>
		internal Axis Axis
		{
			get { return axis; }
			set { axis = value; SetAmbient(value == null ? null : value.Ambient); }
		}

		public double Value { get { return value; } set { this.value = value; Changed(); } }
		/// <summary>Where the text sits along the line.</summary>
		[DefaultValue(StringAlignment.Near)]
		public StringAlignment Alignment { get { return alignment; } set { alignment = value; Changed(); } }
		/// <summary>On which side of the line the text sits (Far: above a horizontal line, right of a vertical one).</summary>
		[DefaultValue(StringAlignment.Far)]
		public StringAlignment LineAlignment { get { return lineAlignment; } set { lineAlignment = value; Changed(); } }
		[DefaultValue(true)]
		public bool ShowText { get { return showText; } set { showText = value; Changed(); } }
		/// <summary>Whether the line itself is drawn (its text may be shown alone).</summary>
		[DefaultValue(true)]
		public bool ShowLine { get { return showLine; } set { showLine = value; Changed(); } }
		/// <summary>The text is written in the margin beside the plot area, at the end of the line.</summary>
		[DefaultValue(false)]
		public bool OutsideText { get { return outsideText; } set { outsideText = value; Changed(); } }
		/// <summary>The colour of the text; empty takes the line's colour.</summary>
		public Color TextColor { get { return textColor; } set { textColor = value; Changed(); } }
		public Link Link { get { return link ?? (link = new Link()); } }

		[DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
		public CustomGridLineHighlight Highlight { get { return highlight; } }

		public string Text
		{
			get { return text; }
			set { text = value ?? string.Empty; Changed(); }
		}

		private void Changed()
		{
			if (Ambient != null)
				Ambient.InvalidateComponents(RepaintFlags.Axes | RepaintFlags.Paint);
		}

		/// <summary>Draws the line, and its text when shown, across the plot rectangle.</summary>
		internal void Paint(MarkerPainter painter, Axis axis)
		{
			ScaleInfoBase scaleInfo = painter.m_scaleInfo;
			Rectangle plot = painter.m_rcChart;
			int pixel = axis.ValueToPixel(scaleInfo, value);
			bool horizontalAxis = axis.IsHorizontal(scaleInfo);
			Point from = horizontalAxis ? new Point(pixel, plot.Top) : new Point(plot.Left, pixel);
			Point to = horizontalAxis ? new Point(pixel, plot.Bottom) : new Point(plot.Right, pixel);
			Color lineColor = Color;
			if (lineColor.IsEmpty)
				lineColor = axis.TextColor;
			if (lineColor.IsEmpty)
				lineColor = Color.Black;
			painter.m_gx.CurrentObject = this;
			if (showLine)
			{
				using (Pen pen = CreatePen(lineColor))
					painter.m_gx.DrawLine(pen, from, to);
			}
			if (showText && text.Length != 0)
			{
				Font font = ((IAmbientDisplay)painter.m_chart).AmbientFont;
				using (SolidBrush brush = new SolidBrush(textColor.IsEmpty ? lineColor : textColor))
				using (StringFormat format = new StringFormat())
				{
					format.Alignment = alignment;
					Rectangle band;
					if (outsideText)
					{
						// In the margin at the far end of the line.
						format.LineAlignment = StringAlignment.Center;
						band = horizontalAxis
							? new Rectangle(pixel - plot.Width / 2, plot.Top - font.Height - 1, plot.Width, font.Height)
							: new Rectangle(plot.Right + 2, pixel - font.Height / 2, painter.m_scaleInfo.m_rcControl.right - plot.Right, font.Height);
						if (horizontalAxis)
							format.Alignment = StringAlignment.Center;
					}
					else
					{
						format.LineAlignment = StringAlignment.Far;
						bool before = lineAlignment == StringAlignment.Far;
						band = horizontalAxis
							? new Rectangle(before ? pixel + 2 : plot.Left, plot.Top, before ? plot.Right - pixel - 2 : pixel - plot.Left - 2, plot.Height)
							: new Rectangle(plot.Left, before ? pixel - font.Height - 1 : pixel + 1, plot.Width, font.Height);
					}
					painter.m_gx.DrawString(text, font, brush, band, format);
				}
			}
			painter.m_gx.CurrentObject = null;
		}

		/// <summary>True when the point x, y is on the line (within 2 pixels).</summary>
		internal bool HitTest(MarkerPainter painter, Axis axis, int x, int y)
		{
			int pixel = axis.ValueToPixel(painter.m_scaleInfo, value);
			int pos = axis.IsHorizontal(painter.m_scaleInfo) ? x : y;
			return painter.m_rcChart.Contains(x, y) && Math.Abs(pos - pixel) <= Math.Max(2, Width);
		}

		void IPersistable.Serialize(bool saving, IPersistBase persist)
		{
			persist.Serialize("Value", ref value, 0.0);
			Serialize(persist);
			persist.Serialize("Text", ref text);
			if (text == null)
				text = string.Empty;
			alignment = (StringAlignment)persist.Serialize("Alignment", alignment, StringAlignment.Near);
			lineAlignment = (StringAlignment)persist.Serialize("LineAlignment", lineAlignment, StringAlignment.Far);
			persist.Serialize("ShowText", ref showText, true);
			persist.Serialize("ShowLine", ref showLine, true);
			persist.Serialize("OutsideText", ref outsideText, false);
			persist.Serialize("TextColor", ref textColor);
		}

		HitType IHitTestElement.HitType { get { return HitType.Axis; } }
		object IHitTestElement.ContextData { get { return this; } }
		int IUIObject.GetCommandMenu() { return 0; }
		void IUIObject.OnCommandEvent(object sender, CommandsEventArgs e, ref bool handled) { }
		string IUIObject.GetString(UIString which) { return which == UIString.Text || which == UIString.ToolTip ? text : null; }
		object IUIObject.GetValue(UIValue which) { return which == UIValue.Value ? value : which == UIValue.Link ? link : null; }
		bool IUIObject.MouseTrack(int x, int y) { return false; }
	}

	/// <summary>The custom grid lines of one axis.</summary>
	public sealed class CustomGridLineCollection : RequiresAmbientCollection, IRequiresAmbient
	{
		private Axis axis;

		public CustomGridLineCollection() : this(null, null)
		{
		}

		internal CustomGridLineCollection(IAmbient ambient, Axis axis) : base(ambient, false, RepaintFlags.Axes | RepaintFlags.Paint)
		{
			this.axis = axis;
		}

		void IRequiresAmbient.SetAmbient(IAmbient ambient)
		{
			SetAmbient(ambient);
		}

		internal Axis Axis
		{
			get { return axis; }
			set
			{
				axis = value;
				foreach (CustomGridLine line in this)
					line.Axis = value;
			}
		}

		protected override object NewItem()
		{
			return new CustomGridLine();
		}

		protected override void PrepareItemBeforeAdding(object item, int index)
		{
			base.PrepareItemBeforeAdding(item, index);
			((CustomGridLine)item).Axis = axis;
		}

		public new CustomGridLine this[int index]
		{
			get { return (CustomGridLine)base[index]; }
		}

		public void Add(CustomGridLine line)
		{
			base.Add(line);
		}

		/// <summary>Lines take no room of their own in the margins; texts sit inside the plot area.</summary>
		internal void Paint(ScaleInfoBase scaleInfo, Axis axis, RepaintFlags flags, ref Rectangle rect, IGraphicsEx gx)
		{
		}

		/// <summary>The line under the painter's detection point, or null.</summary>
		internal IUIObject HitTestLines(MarkerPainter painter, Axis axis, bool before)
		{
			foreach (CustomGridLine line in this)
			{
				if (line.HitTest(painter, axis, painter.m_xDetect, painter.m_yDetect))
					return line;
			}
			return null;
		}

		/// <summary>Paints the lines.</summary>
		internal void PaintLines(MarkerPainter painter, Axis axis, bool before)
		{
			foreach (CustomGridLine line in this)
				line.Paint(painter, axis);
		}
	}
}
