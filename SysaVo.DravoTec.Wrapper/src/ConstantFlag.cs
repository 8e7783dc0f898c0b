/*
 * Flags for constant lines. Default is 0, meaning no bits are set, and bit 0x4 is unused.
 */
using System;
using SysaVo.DravoTec.Wrapper.Attributes;

namespace SysaVo.DravoTec.Wrapper
{
	[Flags]
	[EnumRoot]
	public enum ConstantFlag
	{
		Default			= 0x00000000,
        HideText        = 0x00000001,
        Hide            = 0x00000002,
		BackOnly		= 0x00000008,
		ColorText		= 0x00000010,
		HideLine		= 0x00000020,
		OutsideText		= 0x00000040,
		ShowValue		= 0x00000080
	}
}
