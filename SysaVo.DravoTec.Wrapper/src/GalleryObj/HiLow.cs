/*
 * Wraps the DravoTec HighLow gallery through BaseGallery under the shorter HiLow name, creating
 * one when none is passed and exposing a single boolean setting.
 */
using SysaVo.DravoTec.Wrapper.Internal;
using FX = DravoTec.WinForms.Galleries;

namespace SysaVo.DravoTec.Wrapper.GalleryObj
{
	public sealed class HiLow:BaseGallery<FX.HighLow>
	{
		public HiLow(FX.HighLow hiLow):base(hiLow)
		{ }
		
		public HiLow():this(new FX.HighLow())
		{ }

		#region PropertyImplementation
		/// <summary>
		/// Maps to HighLowClose4Series on the DravoTec HighLow gallery.
		/// </summary>
		public bool HiLowClose4Series
		{
			get
			{
				return m_object.HighLowClose4Series;
			}
			set
			{
				m_object.HighLowClose4Series = value;
			}
		}
		#endregion
	}
}
