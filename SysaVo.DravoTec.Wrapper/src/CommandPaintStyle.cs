/*
 * Two paint styles with the bit values 1 and 2; the enum does not have the Flags attribute.
 */
using SysaVo.DravoTec.Wrapper.Attributes;

namespace SysaVo.DravoTec.Wrapper
{
	[EnumRoot]
	public enum CommandPaintStyle
	{
		Faded   = 0x0001,
		Alpha   = 0x0002
	}
}
