/*
 * Bit flags describing how a command behaves and is shown.
 */
using System;
using SysaVo.DravoTec.Wrapper.Attributes;

namespace SysaVo.DravoTec.Wrapper
{
	[Flags]
	[EnumRoot("CommandStyles")]
	public enum CommandStyle
	{
		TwoState		= 0x0001,
		Group			= 0x0002,
		Head			= 0x0004,
		/// <summary>
		/// GroupHead = 0x6 = Group|Head.
		/// </summary>
		GroupHead		= 0x0006,
		Selector		= 0x0008,
		PreferImage		= 0x0010,
		OwnerDraw		= 0x0020,
		ChildImage		= 0x0040,
		VirtualList		= 0x0080,
		SmartList		= 0x0100,
		ShowTextOnly	= 0x0200,
		SelectorChild	= 0x0400,
		Transposed		= 0x0800
	}
}
