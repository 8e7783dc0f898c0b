/*
 * Wraps a DravoTec Radar gallery through BaseGallery, either adopting an existing one or creating
 * a new one, and exposes FillArea and ShowLines as read-write pass-throughs to it.
 */
using SysaVo.DravoTec.Wrapper.Internal;
using FX = DravoTec.WinForms.Galleries;

namespace SysaVo.DravoTec.Wrapper.GalleryObj
{
	public sealed class Radar:BaseGallery<FX.Radar>
	{
		public Radar(FX.Radar radar):base(radar)
		{
		}

		public Radar():this(new FX.Radar())
		{
		}
		
		#region Property Implementation
		/// <summary>
		/// Both properties forward unchanged to the DravoTec Radar gallery.
		/// </summary>
		public bool FillArea
		{
			get
			{
				return this.m_object.FillArea;
			}
			set
			{
				this.m_object.FillArea = value;
			}
		}
		
		public bool ShowLines
		{
			get
			{
				return this.m_object.ShowLines;
			}
			set
			{
				this.m_object.ShowLines = value;
			}
		}
		#endregion
	}
}
