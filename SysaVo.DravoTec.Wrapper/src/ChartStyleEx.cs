/*
 * Extra chart style flags. NoSeparate, NoLastPage, Win95Top and ChildDestroy carry
 * EnumNoImplementation, and the last two carry the unrelated numbers 16384 and 32768.
 */
using SysaVo.DravoTec.Wrapper.Attributes;
using System;

namespace SysaVo.DravoTec.Wrapper
{
	[Flags]
	[EnumRoot("ChartStyles")]
	public enum ChartStyleEx
	{
		[EnumNoImplementation]
		NoSeparate		= 0x00000001,
		[EnumNoImplementation]
		NoLastPage		= 0x00000002,
		[EnumNoImplementation]
		Win95Top		= 0x00000004,
		[EnumNoImplementation]
		ChildDestroy	= 0x00000008,
		[EnumValue(16384)]
		ExportXValues	= 0x00000010,
		[EnumValue(32768)]
		FastLegends		= 0x00000020
	}
}
