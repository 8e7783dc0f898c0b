using SysaVo.DravoTec.Wrapper.Attributes;

namespace SysaVo.DravoTec.Wrapper
{
    /// <summary>
    /// Uses EnumRoot naming ContentLayout; Spread is zero.
    /// </summary>
    [EnumRoot("ContentLayout")]
        public enum ToolAlignment
	    {
		    Spread = 0,
		    Near = 1,
		    Center = 2,
		    Far = 3,
	    };

	    /// <summary>
	    /// Uses EnumRoot naming DockBorder.
	    /// </summary>
	    [EnumRoot("DockBorder")]
        public enum ToolBorder
	    {
		    None = 0,
		    External = 1,
		    Internal = 2		// don't use, use Shadow if want internal border
	    };
}
