// Event data classes and delegates of the chart control, written from the code that raises and handles them.
using System;
using System.Drawing;
using System.Windows.Forms;
using DravoTec.WinForms.Internal;
using DravoTec.WinForms.Internal.Highlight;

namespace DravoTec.WinForms
{
	public delegate void AxisEventHandler(object sender, AxisEventArgs e);
	public delegate void AxisLabelEventHandler(object sender, AxisLabelEventArgs e);
	public delegate void PointLabelEventHandler(object sender, PointLabelEventArgs e);
	public delegate void ChangedByUserEventHandler(object sender, ChangedByUserEventArgs e);
	public delegate void CommandUIEventHandler(object sender, CommandUIEventArgs e);
	public delegate void ConditionalAttributesEventHandler(object sender, ConditionalAttributesEventArgs e);
	public delegate void CustomPaintEventHandler(object sender, CustomPaintEventArgs e);
	public delegate void GetTipEventHandler(object sender, GetTipEventArgs e);
	public delegate void HitTestEventHandler(object sender, HitTestEventArgs e);
	public delegate void PaintMarkerEventHandler(object sender, PaintMarkerEventArgs e);
	public delegate void ProcessUrlEventHandler(object sender, ProcessUrlEventArgs e);
	public delegate void UserZoomingEventHandler(object sender, UserZoomingEventArgs e);
	public delegate void HighlightingEventHandler(object sender, HighlightingEventArgs e);
	public delegate void DrawItemCmdEventHandler(object sender, DrawItemCmdEventArgs e);
	public delegate void MeasureItemCmdEventHandler(object sender, MeasureItemCmdEventArgs e);
	public delegate void RenderItemCmdEventHandler(object sender, RenderItemCmdEventArgs e);

	/// <summary>Data of the UserScroll event: the axis that was scrolled.</summary>
	public class AxisEventArgs : EventArgs
	{
		private readonly Axis axis;
		public AxisEventArgs(Axis axis) { this.axis = axis; }
		public Axis Axis { get { return axis; } }
		/// <summary>The axis as the object impacted by the change.</summary>
		public object Impact { get { return axis; } }
	}

	/// <summary>Base of the label events: the text may be replaced or the label suppressed.</summary>
	public abstract class LabelEventArgs : EventArgs
	{
		private string text;
		private bool textChanged;
		protected LabelEventArgs(string text) { this.text = text; }
		public string Text { get { return text; } set { text = value; textChanged = true; } }
		public bool TextChanged { get { return textChanged; } }
		public bool Handled { get; set; }
	}

	/// <summary>Data of the GetAxisLabel event.</summary>
	public class AxisLabelEventArgs : LabelEventArgs
	{
		private readonly Axis axis;
		public AxisLabelEventArgs(Axis axis, string text) : base(text) { this.axis = axis; }
		public Axis Axis { get { return axis; } }
	}

	/// <summary>Data of the GetPointLabel event.</summary>
	public class PointLabelEventArgs : LabelEventArgs
	{
		private readonly int series, point;
		private readonly Axis axis;
		public PointLabelEventArgs(string text, int series, int point, Axis axis) : base(text)
		{
			this.series = series; this.point = point; this.axis = axis;
		}
		public int Series { get { return series; } }
		public int Point { get { return point; } }
		public Axis Axis { get { return axis; } }
	}

	/// <summary>Data of the ChangedByUser event.</summary>
	public class ChangedByUserEventArgs : EventArgs
	{
	}

	/// <summary>Data of the ProcessUrl event: the object whose link was clicked.</summary>
	public class ProcessUrlEventArgs : EventArgs
	{
		private readonly object item;
		public ProcessUrlEventArgs(object item) { this.item = item; }
		public object Object { get { return item; } }
		public bool Handled { get; set; }

		private Link Link { get { IUIObject ui = item as IUIObject; return ui == null ? null : ui.GetValue(UIValue.Link) as Link; } }
		private int Index(UIValue which) { IUIObject ui = item as IUIObject; object value = ui == null ? null : ui.GetValue(which); return value is int ? (int)value : -1; }

		/// <summary>The address of the link of the object clicked.</summary>
		public string Url { get { Link link = Link; IUIObject ui = item as IUIObject; return link != null ? link.Url : ui == null ? null : ui.GetString(UIString.URL); } }
		/// <summary>The frame or window the address opens in.</summary>
		public string Target { get { Link link = Link; return link == null ? null : link.Target; } }
		public int Series { get { return Index(UIValue.SeriesIndex); } }
		public int Point { get { return Index(UIValue.PointIndex); } }
		public HitType HitType { get { IHitTestElement element = item as IHitTestElement; return element == null ? HitType.None : element.HitType; } }
	}

	/// <summary>Data of the conditional-attributes check for one point.</summary>
	public class ConditionalAttributesEventArgs : EventArgs
	{
		public ConditionalAttributesEventArgs(int series, int point) { Series = series; Point = point; }
		public int Series { get; set; }
		public int Point { get; set; }
		/// <summary>The index of the conditional attributes that apply, -1 for none.</summary>
		public int Attributes { get; set; } = -1;
	}

	/// <summary>Data of the PrePaint and PostPaint events.</summary>
	public class CustomPaintEventArgs : EventArgs
	{
		private readonly Graphics graphics;
		private readonly Rectangle bounds;
		public CustomPaintEventArgs(Graphics graphics, int width, int height)
		{
			this.graphics = graphics; this.bounds = new Rectangle(0, 0, width, height);
		}
		public Graphics Graphics { get { return graphics; } }
		public Rectangle Bounds { get { return bounds; } }
		public int Width { get { return bounds.Width; } }
		public int Height { get { return bounds.Height; } }
		public bool Handled { get; set; }
	}

	/// <summary>Data of the PaintMarker event.</summary>
	public class PaintMarkerEventArgs : EventArgs
	{
		public PaintMarkerEventArgs(Graphics graphics, int series, int point, Point location)
		{
			Graphics = graphics; Series = series; Point = point; Location = location;
		}
		public Graphics Graphics { get; private set; }
		public int Series { get; private set; }
		public int Point { get; private set; }
		public Point Location { get; private set; }
		public bool Handled { get; set; }
		/// <summary>Where the marker is painted (Location).</summary>
		public Point Position { get { return Location; } }
	}

	/// <summary>Data of the UserZooming event: the rectangle the user dragged.</summary>
	public class UserZoomingEventArgs : EventArgs
	{
		public UserZoomingEventArgs(int x0, int y0, int x1, int y1) { X0 = x0; Y0 = y0; X1 = x1; Y1 = y1; }
		public int X0 { get; private set; }
		public int Y0 { get; private set; }
		public int X1 { get; private set; }
		public int Y1 { get; private set; }
		public bool Handled { get; set; }
	}

	/// <summary>Mouse data with the chart element found under the mouse.</summary>
	public class HitTestEventArgs : EventArgs
	{
		private readonly MouseEventArgs mouse;
		private readonly object sender;
		private IHitTestElement element;

		public HitTestEventArgs(IHitTestElement hitElement) : this(new MouseEventArgs(MouseButtons.None, 0, 0, 0, 0), null, hitElement)
		{
		}

		public HitTestEventArgs(MouseEventArgs e, object sender, IHitTestElement hitElement)
		{
			this.mouse = e ?? new MouseEventArgs(MouseButtons.None, 0, 0, 0, 0);
			this.sender = sender;
			this.element = hitElement;
			Series = -1;
			Point = -1;
			IUIObject ui = hitElement as IUIObject;
			if (ui != null)
			{
				object series = ui.GetValue(UIValue.SeriesIndex), point = ui.GetValue(UIValue.PointIndex);
				if (series is int) Series = (int)series;
				if (point is int) Point = (int)point;
			}
			// A legend item names its series through the index it was hit at.
			SeriesPointIndex index = hitElement == null ? null : hitElement.ContextData as SeriesPointIndex;
			if (Series == -1 && index != null)
				Series = index.series;
		}

		public MouseButtons Button { get { return mouse.Button; } }
		public int Clicks { get { return mouse.Clicks; } }
		public int X { get { return mouse.X; } }
		public int Y { get { return mouse.Y; } }
		public int Delta { get { return mouse.Delta; } }
		public Point Location { get { return mouse.Location; } }
		public object Sender { get { return sender; } }
		/// <summary>The element hit; a handler may replace it.</summary>
		public object Object { get { return element; } set { element = value as IHitTestElement; } }
		public HitType HitType { get { return element == null ? HitType.None : element.HitType; } }
		public int Series { get; set; }
		public int Point { get; set; }
		public bool Handled { get; set; }
		/// <summary>The value of the object hit (a point's or a grid line's), NaN when it has none.</summary>
		public double Value
		{
			get
			{
				IUIObject ui = element as IUIObject;
				object value = ui == null ? null : ui.GetValue(UIValue.Value);
				return value is double ? (double)value : double.NaN;
			}
		}
	}

	/// <summary>Data of the GetTip event: the tip text shown for an object.</summary>
	public class GetTipEventArgs : EventArgs
	{
		private readonly object item;
		public GetTipEventArgs(object item, string text) { this.item = item; Text = text; }
		public object Object { get { return item; } }
		public string Text { get; set; }
		public HitType HitType { get { IHitTestElement e = item as IHitTestElement; return e == null ? HitType.None : e.HitType; } }
		public int Series { get { IUIObject u = item as IUIObject; object v = u == null ? null : u.GetValue(UIValue.SeriesIndex); return v is int ? (int)v : -1; } }
		public int Point { get { IUIObject u = item as IUIObject; object v = u == null ? null : u.GetValue(UIValue.PointIndex); return v is int ? (int)v : -1; } }
	}

	/// <summary>Data of the UserCommand and UpdateUserCommand events.</summary>
	public class CommandUIEventArgs : EventArgs
	{
		private readonly int command, subCommand;
		private readonly IHitTestElement element;
		public CommandUIEventArgs(int command, IHitTestElement element) : this(command, -1, element) { }
		public CommandUIEventArgs(int command, int subCommand, IHitTestElement element)
		{
			this.command = command; this.subCommand = subCommand; this.element = element;
		}
		public int CommandId { get { return command; } }
		public int SubCommandId { get { return subCommand; } }
		public object Object { get { return element; } }
		public HitType HitType { get { return element == null ? HitType.None : element.HitType; } }
		public bool Handled { get; set; }
	}
}
