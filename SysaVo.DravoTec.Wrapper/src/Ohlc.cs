/*
 * Close is 2 here but 1 in Hlc, so values of the two enums are not interchangeable.
 */
using SysaVo.DravoTec.Wrapper.Attributes;

namespace SysaVo.DravoTec.Wrapper
{
    [EnumRoot()]
		public enum Ohlc {
		    Low = 0x00000000,
		    Open = 0x00000001,
		    Close = 0x00000002,
		    High = 0x00000003
	    };
}
