using SysaVo.DravoTec.Wrapper.Internal;
using FX = DravoTec.WinForms.Galleries;

namespace SysaVo.DravoTec.Wrapper.GalleryObj
{
	/// <summary>
	/// Thin wrapper over the DravoTec Area gallery with no extra settings.
	/// </summary>
	public sealed class Area:BaseGallery<FX.Area>
	{
		public Area(FX.Area area):base(area)
		{ }

		public Area():this(new FX.Area())
		{ }
	}
}
