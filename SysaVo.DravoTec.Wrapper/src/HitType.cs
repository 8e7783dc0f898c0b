/*
 * Classifies what a hit test landed on, each member pairing its own value with an EnumValue number
 * and sometimes another name.
 */
namespace SysaVo.DravoTec.Wrapper {
	using SysaVo.DravoTec.Wrapper.Attributes;

    public enum HitType { // : int 
	    /// <summary>
	    /// Own values run from 0 to 15 and each EnumValue number is the own value plus one, e.g.
	    /// Zoom at 0xA maps to 11.
	    /// </summary>
	    [EnumValue(1)]Background 		= 0x00000000,
	    [EnumValue(2)]InsideArea 		= 0x00000001,
	    [EnumValue(3)]Between 		= 0x00000002,
	    [EnumValue(4)]Point 			= 0x00000003,
	    [EnumValue(5)]Axis 			= 0x00000004,
	    [EnumValue(6)]Title 			= 0x00000005,
        [EnumValue("CustomGridLine",7)] ConstantLine = 0x00000006,
        /// <summary>
        /// This is the one exception: Stripe's own value is 7, but its EnumValue is 16, the same
        /// number AxisSection carries below.
        /// </summary>
        [EnumValue("AxisSection",16)] Stripe = 0x00000007,
	    [EnumValue(9)]Drag 			= 0x00000008,
        [EnumValue("Crosshair",10)] CrossHair = 0x00000009,
	    [EnumValue(11)]Zoom 			= 0x0000000A,
	    [EnumValue(12)]Scroll		 	= 0x0000000B,
	    [EnumValue(13)]LegendBox	 	= 0x0000000C,
	    [EnumValue("DataGrid",14)] DataEditor	 	= 0x0000000D,
	    [EnumValue(15)]Other			= 0x0000000E,
	    [EnumValue(16)]AxisSection		= 0x0000000F,

    }

}
