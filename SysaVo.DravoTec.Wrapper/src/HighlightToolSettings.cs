/*
 * Wraps DravoTec legend highlight attributes, exposing only Enabled, which is read and written
 * directly on the wrapped object; HighlightGridSettings builds on it.
 */
using SysaVo.DravoTec.Wrapper.Internal;
using FX = DravoTec.WinForms;

namespace SysaVo.DravoTec.Wrapper
{
	public class HighlightToolSettings:WrapperObject<FX.HighlightLegendAttributes>
	{
		public HighlightToolSettings(FX.HighlightLegendAttributes legendAttributes): base (legendAttributes)
		{
		}

		#region PropertyImplementation
		public bool Enabled
		{
			get
			{
				return this.m_object.Enabled;
			}
			set
			{
				this.m_object.Enabled = value;
			}
		}
		#endregion
	}
}
