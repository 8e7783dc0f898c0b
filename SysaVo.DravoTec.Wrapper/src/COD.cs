/*
 * Flag values in which the low three bits hold counted codes (1 to 6) rather than independent
 * bits.
 */
using System;
using SysaVo.DravoTec.Wrapper.Attributes;

namespace SysaVo.DravoTec.Wrapper
{
	[EnumRoot]
	[Flags]
	public enum COD
	{
		Unchange			= 0x00000000,
		Values				= 0x00000001,
		Constants			= 0x00000002,
		/// <summary>
		/// Colors (3) equals Values|Constants and XValues (6) equals Constants|Stripes, so the low
		/// bits must be compared for equality, not with HasFlag.
		/// </summary>
		Colors				= 0x00000003,
		Stripes				= 0x00000004,
		IniValues			= 0x00000005,
		XValues				= 0x00000006,
		Titles				= 0x00000008,
		RealTime			= 0x00000010,
		/// <summary>
		/// 0x30 contains RealTime's 0x10. Unknown (-1) has every bit set.
		/// </summary>
		RealTimeScroll		= 0x00000030,
		InsertPoints		= 0x00000040,
		AddPoints			= 0x00000080,
		NoAlloc				= 0x00000100,
		AllocHidden			= 0x00000200,
		Remove				= 0x00000800,
		NoInvalidate		= 0x00001000,
		ScrollLegend		= 0x00002000,
		Unknown				= -1
	}
}
