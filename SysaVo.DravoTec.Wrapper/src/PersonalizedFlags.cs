/*
 * Personalization option bits: None is 0, and AutoLoad, AutoSave, EnableRestore and ServerSide
 * together make 0xF.
 */
using System;
using SysaVo.DravoTec.Wrapper.Attributes;

namespace SysaVo.DravoTec.Wrapper
{
    [EnumRoot]
    [Flags()]
    public enum PersonalizedFlags { // : int
		    None = 0x00000000,
    	
		    AutoLoad = 0x00000001,
		    AutoSave = 0x00000002,
		    EnableRestore = 0x00000004,
		    ServerSide = 0x00000008
	    };
}
