/*
 * Title option bits: all but HiddenByBorder (0x8000) sit in the low byte, e.g. Hidden|FixInverted
 * is 0x12.
 */
using System;
using SysaVo.DravoTec.Wrapper.Attributes;

namespace SysaVo.DravoTec.Wrapper
{

	[EnumRoot()]
        [Flags()]
		public enum TitleFlag {
		    DrawingArea 		= 0x00000001,
		    Hidden 				= 0x00000002,
		    ExcludeFromBorder 	= 0x00000004,
		    NoChangeDockArea 	= 0x00000008,
		    FixInverted 		= 0x00000010,
		    HiddenByBorder 		= 0x00008000
	    };

}
