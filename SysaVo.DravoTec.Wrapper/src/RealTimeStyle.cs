/*
 * Real-time style bits: Default is 0, tagged with the EnumValue name None, and LoopPos|NoWaitArrow
 * is 3.
 */
using SysaVo.DravoTec.Wrapper.Attributes;

namespace SysaVo.DravoTec.Wrapper
{
    [EnumRoot("RealTimeStyles")]
        public enum RealTimeStyle {					// realtime
		    [EnumValue("None")]Default 	= 0x00000000,
		    LoopPos 			= 0x00000001,
		    NoWaitArrow 		= 0x00000002,
	    };

}
