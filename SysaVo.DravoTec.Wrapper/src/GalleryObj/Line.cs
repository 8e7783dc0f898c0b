using SysaVo.DravoTec.Wrapper.Internal;
using FX = DravoTec.WinForms.Galleries;

namespace SysaVo.DravoTec.Wrapper.GalleryObj
{
	/// <summary>
	/// Thin wrapper over the DravoTec Line gallery.
	/// </summary>
	public sealed class Line:BaseGallery<FX.Line>
	{
		public Line(FX.Line line):base(line)
		{ }

		public Line():this(new FX.Line())
		{ }
	}
}
