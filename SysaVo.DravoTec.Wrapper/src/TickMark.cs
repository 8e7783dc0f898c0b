/*
 * Tick mark placements valued 0 to 3, so None is the zero default.
 */
using SysaVo.DravoTec.Wrapper.Attributes;

namespace SysaVo.DravoTec.Wrapper
{
    public enum TickMark 
	    {
		    None = 0,
		    Outside = 1,
		    Inside = 2,
		    Cross = 3
	    };
}
