/*
 * Stacking modes with explicit values 0 to 2, so No is the zero default.
 */
using SysaVo.DravoTec.Wrapper.Attributes;

namespace SysaVo.DravoTec.Wrapper
{
    public enum Stacked {
		    No = 0,
		    Normal = 1,
		    Stacked100 = 2
	    };
}
