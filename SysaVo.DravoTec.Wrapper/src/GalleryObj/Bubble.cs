using SysaVo.DravoTec.Wrapper.Internal;
using FX = DravoTec.WinForms.Galleries;

namespace SysaVo.DravoTec.Wrapper.GalleryObj
{
	/// <summary>
	/// Summary description for Bubble.
	/// </summary>
	public sealed class Bubble:BaseGallery<FX.Bubble>
	{
		public Bubble(FX.Bubble bubble):base(bubble)
		{}

		public Bubble():this(new FX.Bubble())
		{}

		#region PropertyImplementation
		/// <summary>
		/// Kept only for compatibility; the getter always returns true and the setter discards the
		/// value.
		/// </summary>
		public bool ShowMarkers
		{
			get
			{
				return true; //this has no meaning in .Net and always returns the same value
			}
			set
			{
				//this has no meaning in .Net
			}
		}
		#endregion
	}
}
