using SysaVo.DravoTec.Wrapper.Internal;
using FX = DravoTec.WinForms.Galleries;

namespace SysaVo.DravoTec.Wrapper.GalleryObj
{
	/// <summary>
	/// Thin wrapper over the DravoTec Pyramid gallery.
	/// </summary>
	public sealed class Pyramid:BaseGallery<FX.Pyramid>
	{
		public Pyramid(FX.Pyramid pyramid):base(pyramid)
		{}

		public Pyramid():this(new FX.Pyramid())
		{}
	}
}
