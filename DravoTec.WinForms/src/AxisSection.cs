// The base shared by axes and axis sections (text colour, font style, grids, visibility), and the axis section.
using System;
using System.ComponentModel;
using System.Drawing;
using DravoTec.WinForms.Internal;
using DravoTec.WinForms.Internal.Highlight;

namespace DravoTec.WinForms
{
	/// <summary>
	/// What an axis and a section of it have in common: the ambient they repaint, the text colour
	/// and style of their labels, their grid lines, back colour, text and visibility.
	/// </summary>
	[TypeConverter(typeof(ExpandableObjectConverter))]
	public abstract class AxisSectionBase : LabelItem
	{
		private IAmbient ambient;
		private Color textColor = Color.Empty;
		private Color backColor = Color.Empty;
		private FontStyle fontStyle = FontStyle.Regular;
		private string text = string.Empty;
		private bool visible = true;
		private Grids grids;
		private int repaintDisable;
		private Link link;

		/// <summary>The link the section's text leads to.</summary>
		public Link Link
		{
			get { return link ?? (link = new Link()); }
		}

		internal IAmbient Ambient
		{
			get { return ambient; }
		}

		protected void SetAmbient(IAmbient ambient)
		{
			this.ambient = ambient;
			if (grids != null)
				((IRequiresAmbient)grids).SetAmbient(ambient);
		}

		/// <summary>While not zero, changes do not repaint the chart.</summary>
		internal int RepaintDisable
		{
			get { return repaintDisable; }
			set { repaintDisable = value; }
		}

		protected void Repaint(RepaintFlags flags)
		{
			if (ambient != null && repaintDisable == 0)
				ambient.InvalidateComponents(flags);
		}

		protected void Repaint()
		{
			Repaint(RepaintFlags.Paint);
		}

		public Color TextColor
		{
			get { return textColor; }
			set { textColor = value; Repaint(RepaintFlags.Paint); }
		}

		public Color BackColor
		{
			get { return backColor; }
			set { backColor = value; Repaint(RepaintFlags.Paint); }
		}

		[DefaultValue(FontStyle.Regular)]
		public FontStyle FontStyle
		{
			get { return fontStyle; }
			set { fontStyle = value; Repaint(RepaintFlags.Axes | RepaintFlags.Paint); }
		}

		public override string Text
		{
			get { return text; }
			set
			{
				NotifyTextChanged(value ?? string.Empty);
				text = value ?? string.Empty;
				Repaint(RepaintFlags.Legend | RepaintFlags.Paint);
			}
		}

		[DefaultValue(true)]
		public virtual bool Visible
		{
			get { return visible; }
			set { visible = value; Repaint(RepaintFlags.Axes | RepaintFlags.Layout | RepaintFlags.Paint); }
		}

		[DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
		public Grids Grids
		{
			get
			{
				if (grids == null)
					grids = new Grids(ambient);
				return grids;
			}
		}

		/// <summary>Handles the commands axes and sections share: text colour and back colour from the palette.</summary>
		protected void HandleCommand(object sender, CommandsEventArgs args)
		{
			switch ((CommandId)args.nID)
			{
				case CommandId.TextColor:
					if (ambient != null)
						TextColor = ambient.GetPaletteColor(args.nID2);
					break;
				case CommandId.Color:
					if (ambient != null)
						BackColor = ambient.GetPaletteColor(args.nID2);
					break;
				default:
					args.bContinue = true;
					break;
			}
		}

		/// <summary>Reads or writes what the base holds.</summary>
		protected void SerializeSectionBase(IPersistBase persist)
		{
			persist.Serialize("TextColor", ref textColor);
			persist.Serialize("BackColor", ref backColor);
			fontStyle = (FontStyle)persist.Serialize("FontStyle", fontStyle, FontStyle.Regular);
			persist.Serialize("Text", ref text);
			if (text == null)
				text = string.Empty;
			persist.Serialize("Visible", ref visible, true);
			grids = (Grids)persist.Serialize("Grids", grids, "Grids", ObjFlags.None);
		}
	}

	/// <summary>A range of an axis, From to To, drawn with its own back colour, text and grids.</summary>
	public class AxisSection : AxisSectionBase, IPersistable, IUIObject, ILegendBoxItem
	{
		private double from;
		private double to;
		private Axis axis;
		private int series = -1;
		private int point = -1;
		internal IUIObject FallBackUIObject;

		/// <summary>Set when the last hit test found this section.</summary>
		internal bool detected;

		public AxisSection()
		{
		}

		public AxisSection(double from, double to, Color backColor)
		{
			this.from = from;
			this.to = to;
			BackColor = backColor;
		}

		internal Axis Axis
		{
			get { return axis; }
			set
			{
				axis = value;
				if (value != null)
					SetAmbient(value.Ambient);
			}
		}

		public double From
		{
			get { return from; }
			set { from = value; Repaint(RepaintFlags.Axes | RepaintFlags.Paint); }
		}

		public double To
		{
			get { return to; }
			set { to = value; Repaint(RepaintFlags.Axes | RepaintFlags.Paint); }
		}

		/// <summary>The series highlighted with the section, -1 for none.</summary>
		[DefaultValue(-1)]
		public int Series
		{
			get { return series; }
			set { series = value; }
		}

		[DefaultValue(-1)]
		public int Point
		{
			get { return point; }
			set { point = value; }
		}

		/// <summary>The highlight states of the section band and of its text.</summary>
		internal void GetHighlightState(MarkerPainter painter, out HighlightState state, out HighlightState titleState)
		{
			state = titleState = HighlightState.Normal;
			if (painter.m_modeHighlight == HighlightModes.None || axis == null)
				return;
			AxisSectionTest test = new AxisSectionTest(axis, this);
			state = painter.m_highlightManager.GetState(HighlightType.AxisSection, test);
			titleState = painter.m_highlightManager.GetState(HighlightType.AxisSectionText, test);
		}

		/// <summary>Fills the section's band of the plot area with its back colour.</summary>
		internal void PaintBack(MarkerPainter painter, Axis axis, HighlightState highlight)
		{
			if (BackColor.IsEmpty || BackColor.A == 0)
				return;
			ScaleInfoBase scaleInfo = painter.m_scaleInfo;
			int p1 = axis.ValueToPixel(scaleInfo, from);
			int p2 = axis.ValueToPixel(scaleInfo, to);
			Rectangle plot = painter.m_rcChart;
			Rectangle band = axis.IsHorizontal(scaleInfo)
				? Rectangle.FromLTRB(Math.Min(p1, p2), plot.Top, Math.Max(p1, p2), plot.Bottom)
				: Rectangle.FromLTRB(plot.Left, Math.Min(p1, p2), plot.Right, Math.Max(p1, p2));
			band.Intersect(plot);
			Color color = painter.GetHighlightedColor(BackColor, highlight);
			using (SolidBrush brush = new SolidBrush(color))
			{
				painter.m_gx.CurrentObject = this;
				painter.m_gx.FillRectangle(brush, band);
				painter.m_gx.CurrentObject = null;
			}
		}

		void IPersistable.Serialize(bool saving, IPersistBase persist)
		{
			SerializeSectionBase(persist);
			persist.Serialize("From", ref from, 0.0);
			persist.Serialize("To", ref to, 0.0);
			persist.Serialize("Series", ref series, -1);
			persist.Serialize("Point", ref point, -1);
		}

		HitType IHitTestElement.HitType { get { return HitType.Axis; } }
		object IHitTestElement.ContextData { get { return this; } }
		int IUIObject.GetCommandMenu() { return FallBackUIObject != null ? FallBackUIObject.GetCommandMenu() : 0; }

		void IUIObject.OnCommandEvent(object sender, CommandsEventArgs e, ref bool handled)
		{
			if (FallBackUIObject != null)
				FallBackUIObject.OnCommandEvent(sender, e, ref handled);
		}

		string IUIObject.GetString(UIString which)
		{
			switch (which)
			{
				case UIString.Text:
				case UIString.ToolTip:
					return Text;
				default:
					return FallBackUIObject != null ? FallBackUIObject.GetString(which) : null;
			}
		}

		object IUIObject.GetValue(UIValue which)
		{
			switch (which)
			{
				case UIValue.SeriesIndex: return series;
				case UIValue.PointIndex: return point;
				case UIValue.BackColor: return BackColor;
				default: return null;
			}
		}

		bool IUIObject.MouseTrack(int x, int y)
		{
			return false;
		}
	}
}
