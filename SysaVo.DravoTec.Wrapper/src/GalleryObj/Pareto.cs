using SysaVo.DravoTec.Wrapper.Internal;
using FX = DravoTec.WinForms.Galleries;

namespace SysaVo.DravoTec.Wrapper.GalleryObj
{
	/// <summary>
	/// Thin wrapper over the DravoTec Pareto gallery.
	/// </summary>
	public sealed class Pareto:BaseGallery<FX.Pareto>
	{
		public Pareto(FX.Pareto pareto):base(pareto)
		{
		}

		public Pareto():this(new FX.Pareto())
		{
		}
	}
}
