using SysaVo.DravoTec.Wrapper.Internal;
using FX = DravoTec.WinForms.Galleries;

namespace SysaVo.DravoTec.Wrapper.GalleryObj
{
	/// <summary>
	/// Thin wrapper over the DravoTec Scatter gallery.
	/// </summary>
	public sealed class Scatter:BaseGallery<FX.Scatter>
	{
		public Scatter(FX.Scatter scatter):base(scatter)
		{
		}

		public Scatter():this(new FX.Scatter())
		{
		}
	}
}
