using SysaVo.DravoTec.Wrapper.Attributes;
using SysaVo.DravoTec.Wrapper.Base;

namespace SysaVo.DravoTec.Wrapper.Borders
{
	/// <summary></summary>
	public class DefaultBackground : SysaVo.DravoTec.Wrapper.Internal.BaseBackAdornment<global::DravoTec.WinForms.Adornments.SolidBackground>
	{
        #region Ctors
		/// <summary></summary>
		public DefaultBackground(global::DravoTec.WinForms.Adornments.SolidBackground background): base(background)
		{}
		/// <summary></summary>
		public DefaultBackground(): this(new global::DravoTec.WinForms.Adornments.SolidBackground())
		{}
		#endregion
        #region Ctors
		/// <summary></summary>
		public DefaultBackground(System.Drawing.Color color) : this(new global::DravoTec.WinForms.Adornments.SolidBackground(color))
		{}
		#endregion
	}
}
