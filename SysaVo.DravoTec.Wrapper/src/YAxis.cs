/*
 * Selects the main or the secondary Y axis, implicitly valued 0 and 1.
 */
namespace SysaVo.DravoTec.Wrapper {
    using SysaVo.DravoTec.Wrapper.Attributes;

	    [EnumRoot()]
            public enum YAxis
	    {
		    Main,
		    Secondary		
	    };
}
