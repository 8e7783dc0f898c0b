/*
 * Dock positions whose high byte is 1 for Top and Bottom and 2 for Left and Right. Their EnumValue
 * numbers equal the DockArea values.
 */
using SysaVo.DravoTec.Wrapper.Attributes;

namespace SysaVo.DravoTec.Wrapper
{
	[EnumRoot("DockArea")]
	public enum Docked
	{
		[EnumValue(1)]
		Top		= 0x0100,
		[EnumValue(3)]
		Bottom	= 0x0102,
		[EnumValue(0)]
		Left	= 0x0201,
		[EnumValue(2)]
		Right	= 0x0203
	}
}
