/*
 * Maps the library PointAttributes onto the wrapper's property set. Point label settings go
 * through PointLabels, border and line settings through Border and Line, enum properties through
 * EnumConverter and the cylinder side count through Utils. Every constructor sets
 * Border.UseForLines to true on the object it wraps.
 */
using System.Drawing;
using System.Drawing.Drawing2D;
using SysaVo. DravoTec. Wrapper;
using SysaVo.DravoTec.Wrapper.Attributes;
using SysaVo.DravoTec.Wrapper.Internal;

namespace SysaVo. DravoTec. Wrapper
{
	/// <summary>
	/// Summary description for PointAttributes.
	/// </summary>
	public class PointAttributes: WrapperObject<global::DravoTec.WinForms.PointAttributes>
	{
		#region Ctor
		public PointAttributes(global::DravoTec.WinForms.PointAttributes pointAttributes): base(pointAttributes)
		{
			// This changes the passed object itself, including an existing one wrapped by
			// ConditionalAttributes or by a collection.
			pointAttributes.Border.UseForLines = true;
		}
		public PointAttributes(): this(new global::DravoTec.WinForms.PointAttributes())
		{}
		public PointAttributes(Chart chart): this(new global::DravoTec.WinForms.PointAttributes())
		{}
		#endregion

		#region PointLabel

		public LabelAlign PointLabelAlign
		{
			// Alignment is read and written on the PointLabels object through AlignmentConverter.
			get { return AlignmentConverter.GetPointLabelAlign(m_object.PointLabels); }
			set { AlignmentConverter.SetPointLabelAlign(m_object.PointLabels, value); }
		}

		public short PointLabelAngle
		{
			get { return m_object.PointLabels.Angle; }
			set { m_object.PointLabels.Angle = value; }
		}

		public System.Drawing.Color PointLabelColor
		{
			get { return m_object.PointLabels.TextColor; }
			set { m_object.PointLabels.TextColor = value; }
		}
    
		public System.Drawing.Font PointLabelFont
		{
			get { return m_object.PointLabels.Font; }
			set { m_object.PointLabels.Font = value; }
		}
    
		/// <summary>
		/// PointLabels holds the same flag as the ShowValues bit of TypeMask.
		/// </summary>
		public bool PointLabels
		{
			get { return m_object.PointLabels.Visible; }
			set { m_object.PointLabels.Visible = value; }
		}
#endregion
		#region Cahrt 7

		/// <summary></summary>
		public System.Drawing.Color AlternateColor
		{
			get { return m_object.AlternateColor; }
			set { m_object.AlternateColor = value; }
		}
		/// <summary></summary>
		public bool Border
		{
			// Border shows or hides the point's border.
			get { return m_object.Border.Visible; }
			set { m_object.Border.Visible = value; }
		}
		/// <summary></summary>
		public System.Drawing.Color BorderColor
		{
			get { return m_object.Border.Color; }
			set { m_object.Border.Color = value; }
		}
		/// <summary></summary>
		public BorderEffect BorderEffect
		{
			get { return EnumConverter<BorderEffect, global::DravoTec.WinForms.BorderEffect>.ConvertToWrapper(m_object.Border.Effect); }
			set { m_object.Border.Effect = EnumConverter<BorderEffect, global::DravoTec.WinForms.BorderEffect>.ConvertFromWrapper(value); }
		}
		/// <summary></summary>
		public System.Drawing.Color Color
		{
			get { return m_object.Color;}
			set { m_object.Color = value; }
		}
		public short CylSides
		{
			// The side count is stored as the library's bar shape and converted back by Utils on
			// each read.
			get { return Utils.GetCylSides(m_object.BarShape); }
			set { m_object.BarShape = Utils.ConvertCylSides(value); }
		}
		/// <summary></summary>
		public bool InternalBorder
		{
			// InternalBorder maps to the border's BetweenSegments flag.
			get { return m_object.Border.BetweenSegments; }
			set { m_object.Border.BetweenSegments = value; }
		}
		/// <summary></summary>
		public LineCap LineEndCap
		{
			// The end and start caps are set on m_object.Line, but LineStyle and LineWidth below
			// are set on Border.
			get { return m_object.Line.EndCap;	}
			set { m_object.Line.EndCap = value; }
		}
		/// <summary></summary>
		public LineCap LineStartCap
		{
			get { return m_object.Line.StartCap; }
			set { m_object.Line.StartCap = value; }
		}
		/// <summary></summary>
		public DashStyle LineStyle
		{
			// LineStyle writes the border's dash style, which is also used for lines because of
			// UseForLines.
			get { return m_object.Border.Style; }
			set { m_object.Border.Style = value; }
		}
		/// <summary></summary>
		public short LineWidth
		{
			// LineWidth writes the border's width.
			get { return m_object.Border.Width; }
			set { m_object.Border.Width = value; }
		}
		/// <summary></summary>
		public Link Link
		{
			// Each read returns a new wrapper over the live Link.
			get {return new Link(m_object.Link);}
		}
		/// <summary></summary>
		public MarkerShape MarkerShape
		{
			// MarkerShape is converted between the wrapper and library enums of the same name.
			get { return EnumConverter<MarkerShape, global::DravoTec.WinForms.MarkerShape>.ConvertToWrapper(m_object.MarkerShape); }
			set { m_object.MarkerShape = EnumConverter<MarkerShape, global::DravoTec.WinForms.MarkerShape>.ConvertFromWrapper(value); }
		}
		/// <summary></summary>
		public short MarkerSize
		{
			get { return m_object.MarkerSize; }
			set { m_object.MarkerSize = value; }
		}
		/// <summary></summary>
		public HatchStyle Pattern
		{
			get { return m_object.Pattern; }
			set { m_object.Pattern = value; }
		}
		/// <summary></summary>
		public Image Picture
		{
			get { return m_object.Picture; }
			set { m_object.Picture = value; }
		}
		/// <summary></summary>
		public Scheme Scheme
		{
			// Scheme is converted to and from the library's FillMode.
			get { return EnumConverter<Scheme, global::DravoTec.WinForms.FillMode>.ConvertToWrapper(m_object.FillMode); }
			set { m_object.FillMode = EnumConverter<Scheme, global::DravoTec.WinForms.FillMode>.ConvertFromWrapper(value); }
		}
		/// <summary></summary>
		public short SeparateSlice
		{
			// SeparateSlice is passed straight through.
			get { return m_object.SeparateSlice; }
			set { m_object.SeparateSlice = value; }
		}
		/// <summary></summary>
		public object Tag
		{
			// Tag holds any object passed through to the library.
			get { return m_object.Tag; }
			set { m_object.Tag = value; }
		}
		/// <summary></summary>
		public ChartType TypeMask
		{
			get {
				// Starts from Default, and only the ShowValues bit follows PointLabels.Visible;
				// other bits of an earlier value are lost. Setting ShowValues plus another flag
				// reads back as Default with ShowValues.
				ChartType c = ChartType.Default;
				if (m_object.PointLabels.Visible)
				{
					c |= ChartType.ShowValues;
				}
				else
				{
					c &= ~ChartType.ShowValues;
				}
				return c;
			}
			// Only the ShowValues bit is stored, as label visibility.
			set { m_object.PointLabels.Visible = ((value & ChartType.ShowValues) == ChartType.ShowValues); }
		}
		/// <summary></summary>
		public short Volume
		{
			// Volume is a short passed straight through.
			get { return m_object.Volume; }
			set { m_object.Volume = value; }
		}
	#endregion
	}
}
