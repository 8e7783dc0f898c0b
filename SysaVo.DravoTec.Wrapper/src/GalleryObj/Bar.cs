using SysaVo.DravoTec.Wrapper.Internal;
using FX = DravoTec.WinForms.Galleries;

namespace SysaVo.DravoTec.Wrapper.GalleryObj
{
	/// <summary>
	/// Thin wrapper over the DravoTec Bar gallery with no extra settings.
	/// </summary>
	public sealed class Bar:BaseGallery<FX.Bar>
	{
		public Bar(FX.Bar bar):base(bar)
		{
		}

		public Bar():this(new FX.Bar())
		{
		}
	}
}
