// Attributes of a series or point, stored per AttributeCode; what is not set is read from the chart's attributes.
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Drawing2D;
using DravoTec.WinForms.Internal;

namespace DravoTec.WinForms
{
	/// <summary>
	/// The visual attributes of a series, a point or a condition. Only the attributes that were set
	/// are stored; the others are read from the fallback, the chart's resolved attributes for the
	/// same series and point.
	/// </summary>
	[TypeConverter(typeof(ExpandableObjectConverter))]
	public class PointAttributes : LabelItem, IPersistable, IUIObject
	{
		private readonly Dictionary<AttributeCode, object> values = new Dictionary<AttributeCode, object>();
		private IAmbient ambient;
		private int series = -1;
		private int point = -1;

		/// <summary>Any object the program keeps with the attributes; the chart does not use or save it.</summary>
		[Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public object Tag { get; set; }

		public PointAttributes()
		{
		}

		protected internal PointAttributes(IAmbient ambient)
		{
			this.ambient = ambient;
		}

		internal IAmbient Ambient
		{
			get { return ambient; }
		}

		protected void SetAmbient(IAmbient ambient)
		{
			this.ambient = ambient;
		}

		/// <summary>The chart's attributes of all series, read where this object sets nothing.</summary>
		internal AttributesBase FallBackAttributes
		{
			get { return ambient == null ? new AttributesBase() : ambient.GlobalAttributes; }
		}

		[Browsable(false), EditorBrowsable(EditorBrowsableState.Never)]
		public int Series
		{
			get { return series; }
			set { series = value; }
		}

		[Browsable(false), EditorBrowsable(EditorBrowsableState.Never)]
		public int Point
		{
			get { return point; }
			set { point = value; }
		}

		/// <summary>The value set on this object, or with fallback the value that applies to it.</summary>
		protected internal virtual object GetAttribute(AttributeCode attributeCode, bool fallback)
		{
			object value;
			if (values.TryGetValue(attributeCode, out value))
				return value;
			return fallback ? GetAttributeFromFallback(attributeCode, series, point, this) : null;
		}

		protected object GetAttributeFromFallback(AttributeCode attributeCode, int series, int point, PointAttributes requester)
		{
			IContainerX container = ambient as IContainerX;
			AttributesBase resolved = null;
			if (requester is GlobalAttributes)
				resolved = ((GlobalAttributes)requester).Attributes;
			else if (container != null)
				resolved = container.GetAttributesBase(series, point, null);
			if (resolved == null)
				resolved = new AttributesBase();
			return resolved.GetAttribute(attributeCode);
		}

		/// <summary>Stores a value; returns false when the value was already set.</summary>
		protected internal virtual bool SetAttribute(AttributeCode attributeCode, object attributeValue)
		{
			object old;
			if (values.TryGetValue(attributeCode, out old) && Equals(old, attributeValue))
				return false;
			values[attributeCode] = attributeValue;
			// The chart then paints its series with their own values of this attribute.
			if (ambient != null)
				ambient.GlobalAttributes.multiMask |= AttributesBase.AttributeCodeToMultiFlag(attributeCode);
			return true;
		}

		protected internal virtual bool RemoveAttribute(AttributeCode attributeCode)
		{
			return values.Remove(attributeCode);
		}

		internal bool IsAttributeSet(AttributeCode attributeCode)
		{
			return values.ContainsKey(attributeCode);
		}

		internal IEnumerable<AttributeCode> SetAttributes()
		{
			return new List<AttributeCode>(values.Keys);
		}

		/// <summary>Tells the chart that the user changed these attributes.</summary>
		internal void ChangedByUser()
		{
			if (ambient != null)
				ambient.AfterUserChange();
		}

		/// <summary>Writes the values set here into the resolved attributes.</summary>
		public virtual bool Apply(AttributesBase attributes)
		{
			bool applied = false;
			foreach (KeyValuePair<AttributeCode, object> pair in values)
			{
				if (pair.Value == null)
					continue;
				attributes.SetAttribute(pair.Key, pair.Value);
				applied = true;
			}
			return applied;
		}

		protected void Repaint(RepaintFlags flags)
		{
			RequestRepaint(flags);
		}

		protected void RequestRepaint(RepaintFlags flags)
		{
			if (ambient != null)
				ambient.InvalidateComponents(flags);
		}

		protected void UpdateChart(RepaintFlags flags)
		{
			RequestRepaint(flags);
		}

		protected virtual void Dispose()
		{
			values.Clear();
		}

		/// <summary>Reads or writes the attributes set on this object.</summary>
		protected void SerializeAttributes(bool saving, IPersistBase persist)
		{
			AttributesBase defaults = new AttributesBase();
			foreach (AttributeCode code in Enum.GetValues(typeof(AttributeCode)))
			{
				if (code == AttributeCode.Tag || code == AttributeCode.DelayedMultiMask || code == AttributeCode.Link
					|| code == AttributeCode.AxisX || code == AttributeCode.AxisY || code == AttributeCode.Picture)
					continue;
				string name = code.ToString();
				object current;
				values.TryGetValue(code, out current);
				// A binary stream is read in order, so a flag tells whether the value follows.
				bool set = current != null;
				persist.Serialize(name + "Set", ref set, false);
				if (!set)
				{
					values.Remove(code);
					continue;
				}
				object value = SerializeValue(persist, name, current, defaults.GetAttribute(code), code == AttributeCode.PointLabels_Format);
				if (!saving)
					values[code] = value;
			}
		}

		/// <summary>
		/// Saves or reads one attribute through the persister's overload of its type; a text
		/// format leaves out a value equal to the default, which reads back as that default.
		/// </summary>
		static object SerializeValue(IPersistBase persist, string name, object value, object defaultValue, bool isText)
		{
			object v = value ?? defaultValue;
			if (v is Enum)
				return persist.Serialize(name, (Enum)v, (Enum)defaultValue);
			if (v is short)
			{
				short n = (short)v;
				persist.Serialize(name, ref n, (short)defaultValue);
				return n;
			}
			if (v is bool)
			{
				bool b = (bool)v;
				persist.Serialize(name, ref b, (bool)defaultValue);
				return b;
			}
			if (v is Color)
			{
				Color color = (Color)v;
				persist.Serialize(name, ref color);
				return color;
			}
			if (v is Point)
			{
				Point pt = (Point)v;
				persist.Serialize(name, ref pt);
				return pt;
			}
			if (v is string || isText)
			{
				string text = (string)v;
				persist.Serialize(name, ref text);
				return text;
			}
			Font font = (Font)v;
			persist.Serialize(name, ref font);
			return font;
		}

		private T Get<T>(AttributeCode code)
		{
			object value = GetAttribute(code, true);
			return value == null ? default(T) : (T)value;
		}

		private void Set(AttributeCode code, object value, RepaintFlags flags)
		{
			if (SetAttribute(code, value))
				RequestRepaint(flags);
		}

		public virtual Color Color
		{
			get { return Get<Color>(AttributeCode.Color); }
			set { Set(AttributeCode.Color, value, RepaintFlags.Legend | RepaintFlags.Paint); }
		}

		public virtual Color AlternateColor
		{
			get { return Get<Color>(AttributeCode.AlternateColor); }
			set { Set(AttributeCode.AlternateColor, value, RepaintFlags.Paint); }
		}

		public virtual HatchStyle Pattern
		{
			get { return Get<HatchStyle>(AttributeCode.Pattern); }
			set { Set(AttributeCode.Pattern, (short)value, RepaintFlags.Paint); }
		}

		public virtual FillMode FillMode
		{
			get { return Get<FillMode>(AttributeCode.FillMode); }
			set { Set(AttributeCode.FillMode, value, RepaintFlags.Paint); }
		}

		public virtual AxisX AxisX
		{
			get { return Get<AxisX>(AttributeCode.AxisX); }
			set { Set(AttributeCode.AxisX, value, RepaintFlags.Recalculate | RepaintFlags.Paint); }
		}

		public virtual AxisY AxisY
		{
			get { return Get<AxisY>(AttributeCode.AxisY); }
			set { Set(AttributeCode.AxisY, value, RepaintFlags.Axes | RepaintFlags.Recalculate | RepaintFlags.Paint); }
		}

		/// <summary>The pane of the series' Y axis.</summary>
		public virtual Pane Pane
		{
			get
			{
				AxisY axisY = AxisY;
				return axisY == null ? null : axisY.GetPane();
			}
			set
			{
				if (value != null)
					AxisY = value.AxisY;
			}
		}

		public virtual bool Visible
		{
			get { object v = GetAttribute(AttributeCode.Visible, true); return v == null || (bool)v; }
			set { Set(AttributeCode.Visible, value, RepaintFlags.Axes | RepaintFlags.Legend | RepaintFlags.Recalculate | RepaintFlags.Paint); }
		}

		public override string Text
		{
			get { return Get<string>(AttributeCode.Text) ?? string.Empty; }
			set
			{
				NotifyTextChanged(value);
				Set(AttributeCode.Text, value, RepaintFlags.Legend | RepaintFlags.Paint);
			}
		}

		public virtual MarkerShape MarkerShape
		{
			get { return Get<MarkerShape>(AttributeCode.MarkerShape); }
			set { Set(AttributeCode.MarkerShape, value, RepaintFlags.Legend | RepaintFlags.Paint); }
		}

		public virtual short MarkerSize
		{
			get { return Get<short>(AttributeCode.MarkerSize); }
			set { Set(AttributeCode.MarkerSize, value, RepaintFlags.Paint); }
		}

		public virtual BarShape BarShape
		{
			get { return Get<BarShape>(AttributeCode.BarShape); }
			set { Set(AttributeCode.BarShape, value, RepaintFlags.Paint); }
		}

		public virtual short Volume
		{
			get { return Get<short>(AttributeCode.Volume); }
			set { Set(AttributeCode.Volume, value, RepaintFlags.Paint); }
		}

		public virtual Image Picture
		{
			get { return Get<Image>(AttributeCode.Picture); }
			set { Set(AttributeCode.Picture, value, RepaintFlags.Paint); }
		}

		public virtual Font MarkerFont
		{
			get { return Get<Font>(AttributeCode.MarkerFont); }
			set { Set(AttributeCode.MarkerFont, value, RepaintFlags.Paint); }
		}

		public virtual short SeparateSlice
		{
			get { return Get<short>(AttributeCode.SeparateSlice); }
			set { Set(AttributeCode.SeparateSlice, value, RepaintFlags.Paint); }
		}

		public virtual Link Link
		{
			get { return Get<Link>(AttributeCode.Link); }
			set { Set(AttributeCode.Link, value, RepaintFlags.Paint); }
		}

		[DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
		public PointLabelAttributes PointLabels
		{
			get { return new PointLabelAttributes(this); }
		}

		[DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
		public LineAttributes Line
		{
			get { return new LineAttributes(this, false); }
		}

		[DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
		public LineAttributes Border
		{
			get { return new LineAttributes(this, true); }
		}

		void IPersistable.Serialize(bool saving, IPersistBase persist)
		{
			SerializeAttributes(saving, persist);
		}

		/// <summary>The value of an attribute as it applies to series and point, asked for by requester.</summary>
		internal object GetAttributeFor(AttributeCode code, int series, int point, object requester)
		{
			return GetAttributeFromFallback(code, series, point, this);
		}

		HitType IHitTestElement.HitType { get { return point >= 0 ? HitType.Point : HitType.Series; } }
		object IHitTestElement.ContextData { get { return this; } }
		int IUIObject.GetCommandMenu() { return 0; }
		void IUIObject.OnCommandEvent(object sender, CommandsEventArgs e, ref bool handled) { }
		string IUIObject.GetString(UIString which) { return which == UIString.Text || which == UIString.ToolTip ? Text : null; }
		bool IUIObject.MouseTrack(int x, int y) { return false; }

		object IUIObject.GetValue(UIValue which)
		{
			switch (which)
			{
				case UIValue.SeriesIndex: return series;
				case UIValue.PointIndex: return point;
				case UIValue.Color: return Color;
				case UIValue.Link: return Link;
				default: return null;
			}
		}

		internal object GetValue(AttributeCode code) { return GetAttribute(code, true); }
		internal void SetValue(AttributeCode code, object value, RepaintFlags flags) { Set(code, value, flags); }

		public virtual bool ShouldSerializeBarShape() { return IsAttributeSet(AttributeCode.BarShape); }
		public virtual bool ShouldSerializeMarkerShape() { return IsAttributeSet(AttributeCode.MarkerShape); }
		public virtual bool ShouldSerializeMarkerSize() { return IsAttributeSet(AttributeCode.MarkerSize); }
		public virtual bool ShouldSerializePattern() { return IsAttributeSet(AttributeCode.Pattern); }
		public virtual bool ShouldSerializeFillMode() { return IsAttributeSet(AttributeCode.FillMode); }
		public virtual bool ShouldSerializeVolume() { return IsAttributeSet(AttributeCode.Volume); }
		public virtual bool ShouldSerializeAlternateColor() { return IsAttributeSet(AttributeCode.AlternateColor); }
		public virtual bool ShouldSerializeColor() { return IsAttributeSet(AttributeCode.Color); }
	}

	/// <summary>The point-label attributes of a PointAttributes.</summary>
	[TypeConverter(typeof(ExpandableObjectConverter))]
	public sealed class PointLabelAttributes
	{
		private readonly PointAttributes owner;
		internal PointLabelAttributes(PointAttributes owner) { this.owner = owner; }
		private const RepaintFlags LabelRepaint = RepaintFlags.UpdateLabelsLayout | RepaintFlags.Paint;

		public bool Visible
		{
			get { object v = owner.GetValue(AttributeCode.PointLabels_Visible); return v != null && (bool)v; }
			set { owner.SetValue(AttributeCode.PointLabels_Visible, value, LabelRepaint); }
		}
		public short Angle
		{
			get { object v = owner.GetValue(AttributeCode.PointLabels_Angle); return v == null ? (short)0 : (short)v; }
			set { owner.SetValue(AttributeCode.PointLabels_Angle, value, LabelRepaint); }
		}
		public StringAlignment Alignment
		{
			get { return (StringAlignment)owner.GetValue(AttributeCode.PointLabels_Alignment); }
			set { owner.SetValue(AttributeCode.PointLabels_Alignment, value, LabelRepaint); }
		}
		public StringAlignment LineAlignment
		{
			get { return (StringAlignment)owner.GetValue(AttributeCode.PointLabels_LineAlignment); }
			set { owner.SetValue(AttributeCode.PointLabels_LineAlignment, value, LabelRepaint); }
		}
		public Font Font
		{
			get { return owner.GetValue(AttributeCode.PointLabels_Font) as Font; }
			set { owner.SetValue(AttributeCode.PointLabels_Font, value, LabelRepaint); }
		}
		public Color TextColor
		{
			get { object v = owner.GetValue(AttributeCode.PointLabels_TextColor); return v == null ? Color.Empty : (Color)v; }
			set { owner.SetValue(AttributeCode.PointLabels_TextColor, value, LabelRepaint); }
		}
		public Color BackColor
		{
			get { object v = owner.GetValue(AttributeCode.PointLabels_BackColor); return v == null ? Color.Empty : (Color)v; }
			set { owner.SetValue(AttributeCode.PointLabels_BackColor, value, LabelRepaint); }
		}
		public Color BorderColor
		{
			get { object v = owner.GetValue(AttributeCode.PointLabels_BorderColor); return v == null ? Color.Empty : (Color)v; }
			set { owner.SetValue(AttributeCode.PointLabels_BorderColor, value, LabelRepaint); }
		}
		public string Format
		{
			get { return owner.GetValue(AttributeCode.PointLabels_Format) as string; }
			set { owner.SetValue(AttributeCode.PointLabels_Format, value, LabelRepaint); }
		}
		public Point Offset
		{
			get { object v = owner.GetValue(AttributeCode.PointLabels_Offset); return v == null ? Point.Empty : (Point)v; }
			set { owner.SetValue(AttributeCode.PointLabels_Offset, value, LabelRepaint); }
		}
	}

	/// <summary>The line or border attributes of a PointAttributes.</summary>
	[TypeConverter(typeof(ExpandableObjectConverter))]
	public sealed class LineAttributes
	{
		private readonly PointAttributes owner;
		private readonly bool border;
		internal LineAttributes(PointAttributes owner, bool border) { this.owner = owner; this.border = border; }

		public short Width
		{
			get { object v = owner.GetValue(border ? AttributeCode.Border_Width : AttributeCode.Line_Width); return v == null ? (short)1 : (short)v; }
			set { owner.SetValue(border ? AttributeCode.Border_Width : AttributeCode.Line_Width, value, RepaintFlags.Paint); }
		}
		public DashStyle Style
		{
			get { object v = owner.GetValue(border ? AttributeCode.Border_Style : AttributeCode.Line_Style); return v == null ? DashStyle.Solid : (DashStyle)v; }
			set { owner.SetValue(border ? AttributeCode.Border_Style : AttributeCode.Line_Style, value, RepaintFlags.Paint); }
		}
		public Color Color
		{
			get { object v = owner.GetValue(AttributeCode.Border_Color); return v == null ? Color.Empty : (Color)v; }
			set { owner.SetValue(AttributeCode.Border_Color, value, RepaintFlags.Paint); }
		}
		public bool Visible
		{
			get { object v = owner.GetValue(AttributeCode.Border_Visible); return v == null || (bool)v; }
			set { owner.SetValue(AttributeCode.Border_Visible, value, RepaintFlags.Paint); }
		}
		public BorderEffect Effect
		{
			get { object v = owner.GetValue(AttributeCode.Border_Effect); return v == null ? BorderEffect.Dark : (BorderEffect)v; }
			set { owner.SetValue(AttributeCode.Border_Effect, value, RepaintFlags.Paint); }
		}
		public LineCap StartCap
		{
			get { object v = owner.GetValue(AttributeCode.Line_StartCap); return v == null ? LineCap.Flat : (LineCap)v; }
			set { owner.SetValue(AttributeCode.Line_StartCap, value, RepaintFlags.Paint); }
		}
		public bool BetweenSegments
		{
			get { object v = owner.GetValue(AttributeCode.Border_BetweenSegments); return v != null && (bool)v; }
			set { owner.SetValue(AttributeCode.Border_BetweenSegments, value, RepaintFlags.Paint); }
		}
		public bool UseForLines
		{
			get { object v = owner.GetValue(AttributeCode.Border_UseForLines); return v != null && (bool)v; }
			set { owner.SetValue(AttributeCode.Border_UseForLines, value, RepaintFlags.Paint); }
		}
		public LineCap EndCap
		{
			get { object v = owner.GetValue(AttributeCode.Line_EndCap); return v == null ? LineCap.Flat : (LineCap)v; }
			set { owner.SetValue(AttributeCode.Line_EndCap, value, RepaintFlags.Paint); }
		}
	}
}
