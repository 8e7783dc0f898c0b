/*
 * Paint style flags: Normal is 0 with the EnumValue name None, and the others are single bits
 * combined with OR, e.g. Print|Background is 6.
 */
namespace SysaVo.DravoTec.Wrapper {
    using System;
    using SysaVo.DravoTec.Wrapper.Attributes;

    [EnumRoot("PaintStyles")]
    [Flags()]
	public enum PaintFlags { // : int 
	    [EnumValue("None")]Normal		= 0x00000000,
	    Print 			= 0x00000002, 		// bool
	    Background		= 0x00000004, 		// bool
	    Border			= 0x00000080,		// bool
	    Metafile		= 0x00000800 		// bool
    };

}
