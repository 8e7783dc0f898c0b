/*
 * Wraps a DravoTec Curve gallery through BaseGallery, either adopting an existing one or creating
 * a fresh one, and adds only the Native switch.
 */
using SysaVo.DravoTec.Wrapper.Internal;
using FX = DravoTec.WinForms.Galleries;

namespace SysaVo.DravoTec.Wrapper.GalleryObj
{
	public sealed class Curve:BaseGallery<FX.Curve>
	{
		public Curve(FX.Curve curve):base(curve)
		{ }

		public Curve():this(new FX.Curve())
		{ }

		#region PropertyImplementation
		/// <summary>
		/// Forwarded unchanged to the DravoTec Curve gallery.
		/// </summary>
		public bool Native
		{
			get
			{
				return m_object.Native;
			}
			set
			{
				m_object.Native = value;
			}
		}
		#endregion
	}
}
