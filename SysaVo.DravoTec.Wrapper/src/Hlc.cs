/*
 * Names the Low, Close and High components, with values 0 to 2.
 */
using SysaVo.DravoTec.Wrapper.Attributes;

namespace SysaVo.DravoTec.Wrapper
{
	[EnumRoot()]
		public enum Hlc {
		    Low = 0x00000000,
		    Close = 0x00000001,
		    High = 0x00000002
	    };

}
