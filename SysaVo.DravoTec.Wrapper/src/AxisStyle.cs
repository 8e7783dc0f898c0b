/*
 * Bit flags for axis display options, where each member is one bit and callers combine them with
 * |. Some members carry attributes that name another value or mark no implementation.
 */
using System;
using SysaVo.DravoTec.Wrapper.Attributes;

namespace SysaVo.DravoTec.Wrapper
{
	[Flags]
	[EnumRoot("AxisStyles")]
	public enum AxisStyle
	{
		HideText        = 0x0001,
		Notify          = 0x0002,
		Show2Levels     = 0x0004,
		SingleLine      = 0x0008,
		BreakZero       = 0x0020,
		Hide            = 0x0040,
		NotClipped      = 0x0080,
		[EnumNoImplementation]
		Interlaced      = 0x0100,
		Centered        = 0x0200,
		RotateText      = 0x0400,
		LongTick        = 0x0800,
		AutoScale       = 0x1000,
		ForceZero       = 0x2000,
		ShowEnds        = 0x4000,
		NoRoundStep     = 0x8000,
		IgnoreLabels    = 0x10000,
		GridFront		= 0x20000,
		Inverted		= 0x40000,
		DetectArea		= 0x80000,
		ShowIntermediateLogLabels	= 0x100000,
		AutoMinorStep	= 0x200000,
		AutoFirstLabel	= 0x400000,
		AutoCenter		= 0x800000,
		/// <summary>
		/// Default = 0xE03828 =
		/// SingleLine|BreakZero|LongTick|AutoScale|ForceZero|AutoMinorStep|AutoFirstLabel|AutoCenter.
		/// FixRightAligned, declared after it, is not included, and bit 0x0010 is never used.
		/// </summary>
		[EnumValue(250099752)]
		Default			= 0xE03828,
		FixRightAligned = 0x1000000,
	}
}
