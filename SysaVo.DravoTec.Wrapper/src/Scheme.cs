/*
 * Fill schemes valued 0 to 3, tagged EnumRoot FillMode; BWPattern carries the EnumValue name
 * Monochrome.
 */
namespace SysaVo.DravoTec.Wrapper {
    using SysaVo.DravoTec.Wrapper.Attributes;

    [EnumRoot("FillMode")]
	public enum Scheme {
		    Solid = 0x00000000,
		    [EnumValue("Monochrome")]BWPattern = 0x00000001,
		    Pattern = 0x00000002,
		    Gradient = 0x00000003
	    };

}
