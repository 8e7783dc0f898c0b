/*
 * Wraps a library Line and passes colour, end caps, dash style and width straight through to it.
 * ConstantLine derives from this class, so these properties also act on custom grid lines.
 */
using System.Drawing;
using System.Drawing.Drawing2D;
using SysaVo.DravoTec.Wrapper.Internal;
namespace SysaVo.DravoTec.Wrapper
{
	/// <summary>
	/// Summary description for Line.
	/// </summary>
	public class Line: WrapperObject<global::DravoTec.WinForms.Line>
	{
		#region Ctor
		/// <summary>
		/// The line is handed to WrapperObject as is, with no check here.
		/// </summary>
		public Line(global::DravoTec.WinForms.Line line): base(line)
		{}
		#endregion

		#region Properties
		/// <summary></summary>
		public System.Drawing.Color Color
		{
			get { return m_object.Color; }
			set { m_object.Color = value; }
		}
		/// <summary></summary>
		public LineCap EndCap
		{
			get { return m_object.EndCap; }
			set { m_object.EndCap = value; }
		}
		/// <summary></summary>
		public LineCap StartCap
		{
			get { return m_object.StartCap; }
			set { m_object.StartCap = value; }
		}
		/// <summary></summary>
		public DashStyle Style
		{
			get { return m_object.Style; }
			set { m_object.Style = value; }
		}
		/// <summary></summary>
		public int Width
		{
			// Width is an int here, unlike the short LineWidth on PointAttributes.
			get { return m_object.Width; }
			set { m_object.Width = value; }
		}
		#endregion
	}
}
