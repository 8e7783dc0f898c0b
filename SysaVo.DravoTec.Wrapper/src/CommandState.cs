/*
 * Command state bits from 0x01 to 0x20. The enum lacks Flags, so ToString prints combined values
 * as numbers.
 */
using SysaVo.DravoTec.Wrapper.Attributes;

namespace SysaVo.DravoTec.Wrapper
{
	[EnumRoot]
	public enum CommandState
	{
		Checked             = 0x0001,
		Disabled            = 0x0002,
		MenuTitle           = 0x0004,
		Dirty               = 0x0008,
		SelectorList        = 0x0010,
		DirtyList           = 0x0020
	}
}
