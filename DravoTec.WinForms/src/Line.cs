/*
 * Holds a line's width, color, dash style and end caps, and turns them into a GDI+ Pen through
 * CreatePen. The color is kept as an AmbientColor, so reading it resolves against the attached
 * ambient. Each property setter asks that ambient to repaint, but only once one has been attached
 * through IRequiresAmbient.SetAmbient. Serialize reads or writes every field against its default.
 * The virtual DefaultStyle sets both the persisted default style and whether Style is worth
 * serializing.
 */
using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.ComponentModel;
using DravoTec.WinForms.Internal;

namespace DravoTec.WinForms
{
	/// <summary>
	/// Properties that specify the line.
	/// </summary>
	[TypeConverter(typeof(ExpandableObjectConverter))]
	public class Line : MarshalByRefObject, IPersistable, IRequiresAmbient
	{
		// members and constructors ----------------------------------------------------
		IAmbient m_ambient;
		int m_width;
		AmbientColor m_color;
		DashStyle m_style;
		LineCap m_startCap;
		LineCap m_endCap;

		public Line() { }

		/// <include file='Include.xml' path='//Fx[@name="Line"]/Line[@name="constructor"]/*'/>
		public Line(ElementColor elementColor)
			: this(null, elementColor) { }

		/// <summary>
		/// A new line starts one unit wide, and its color is an AmbientColor built from the given
		/// ElementColor, so it can follow the ambient until a color is set.
		/// </summary>
		internal Line(IAmbient ambient, ElementColor elementColor)
		{
			m_ambient = ambient;
			m_width = 1;
			m_color = new AmbientColor(elementColor);
		}

		void IPersistable.Serialize(bool loading, IPersistBase pers)
		{
			Serialize(pers);
		}

		// protected members -----------------------------------------------------------
		protected void Serialize(IPersistBase pers)
		{
			// The defaults given here must match the initial values: width 1 as in the
			// constructor, flat caps, and DefaultStyle. A subclass that overrides DefaultStyle
			// therefore changes both what is omitted on save and what is restored on load.
			pers.Serialize("Width", ref m_width, 1);
			m_color.Serialize("Color", pers);
			m_style = (DashStyle) pers.Serialize("Style", m_style, DefaultStyle);
			m_startCap = (LineCap) pers.Serialize("StartCap", m_startCap, LineCap.Flat);
			m_endCap = (LineCap) pers.Serialize("EndCap", m_endCap, LineCap.Flat);
		}

		void IRequiresAmbient.SetAmbient(IAmbient ambient)
		{
			SetAmbient(ambient);
		}

		protected void SetAmbient(IAmbient ambient)
		{
			m_ambient = ambient;
		}

		protected IAmbient Ambient
		{
			get { return m_ambient; }
		}

		protected void Repaint()
		{
			// Without an ambient the change is stored but nothing repaints. An ambient that is not
			// also an IAmbientDisplay makes the cast throw an InvalidCastException.
			if (m_ambient != null)
				((IAmbientDisplay) m_ambient).Repaint();
		}

		[EditorBrowsable(EditorBrowsableState.Never)]
		public Pen CreatePen(Color color)
		{
			Pen pen;
			// A non-empty color argument overrides the line's own color. Color.Empty falls back to
			// m_color, resolved against the ambient. Each call builds a new Pen that the caller
			// must dispose.
			if (! color.IsEmpty)
				pen = new Pen(color, m_width);
			else
			{
				color = m_color.Get(m_ambient);
				pen = new Pen(color, m_width);
			}
			// DashStyle.Custom is never copied onto the pen, so the pen keeps its default solid
			// dash in that case.
			if (m_style != DashStyle.Custom)
				pen.DashStyle = m_style;
			pen.StartCap = m_startCap;
			pen.EndCap = m_endCap;
			return pen;
		}


		virtual protected DashStyle DefaultStyle
		{
			get { return DashStyle.Solid; }
		}

		// public members - non [browsable] --------------------------------------------
		public override string ToString()
		{
			return "Line attributes";
		}

		// public members  - [browsable] ------------------------------------------------
		/// <summary>
		/// Specifies the color of the line.
		/// </summary>
		[NotifyParentProperty(true), EldevexDescription("Line.Color")]
		public Color Color
		{
			get 
			{ 
				return m_color.Get(m_ambient); 
			}
			set 
			{
				m_color.Set(value);
				Repaint();	
			}
		}
		
		/// <summary>
		/// Specifies the width of the line.
		/// </summary>
		[DefaultValue(1), NotifyParentProperty(true), EldevexDescription("Line.Width")]
		public int Width
		{
			get {return m_width;}
			set 
			{ 
				m_width = value;
				Repaint();	
			}
		}

		/// <summary>
		/// Specifies the style of the line.
		/// </summary>
		[NotifyParentProperty(true), EldevexDescription("Line.Style")]
		public DashStyle Style
		{		
			get { return m_style; }
			set 
			{ 
				m_style = value;
				Repaint();	
			}
		}

		/// <summary>
		/// Specifies the start cap of the line.
		/// </summary>
		[NotifyParentProperty(true), EldevexDescription("Line.StartCap"), DefaultValue(LineCap.Flat)]
		public LineCap StartCap
		{
			get { return m_startCap; }
			set 
			{ 
				m_startCap = value;
				Repaint();	
			}
		}

		/// <summary>
		/// Specifies the end cap of the line.
		/// </summary>
		[NotifyParentProperty(true), EldevexDescription("Line.EndCap"), DefaultValue(LineCap.Flat)]
		public LineCap EndCap
		{
			get { return m_endCap; }
			set 
			{ 
				m_endCap = value;
				Repaint();	
			}
		}

		[EditorBrowsable(EditorBrowsableState.Never)]
		public bool ShouldSerializeColor()
		{
			// The color is persisted only when it was set explicitly, not while it is still taken
			// from the ambient.
			return ! m_color.IsFromAmbient;
		}

		[EditorBrowsable(EditorBrowsableState.Never)]
		public bool ShouldSerializeStyle()
		{
			return Style != DefaultStyle;
		}

	
	}
}
