/*
 * Shadow kinds valued 0 to 2, the same as Shadows but without EnumRoot.
 */
using SysaVo.DravoTec.Wrapper.Attributes;

namespace SysaVo.DravoTec.Wrapper
{
    public enum Shadow
	    {
            None = 0,
            Fixed = 1,
            Realistic = 2
	    };   
}
