/*
 * Shadow kinds valued 0 to 2, matching Shadow's values and tagged with EnumRoot.
 */
using SysaVo.DravoTec.Wrapper.Attributes;

namespace SysaVo.DravoTec.Wrapper
{
	[EnumRoot()]
    public enum Shadows {
		    None = 0,
		    Fixed = 1,
		    Realistic = 2
	    };
    
}
