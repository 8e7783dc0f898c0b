/*
 * Drawing state flags for a command item: the low bits run from 0x01 to 0x20, then ComboBoxEdit is
 * 0x1000 and Toolbar is 0x2000.
 */
using System;
using SysaVo.DravoTec.Wrapper.Attributes;

namespace SysaVo.DravoTec.Wrapper
{
	[Flags]
	public enum DrawItemCmdState
	{
		Selected			=	0x0001,
		Grayed				=	0x0002,
		Disabled			=	0x0004,
		Checked				=	0x0008,
		Focus				=	0x0010,
		Default				=	0x0020,
		ComboBoxEdit		=	0x1000,
		Toolbar				=	0x2000,
	}
}
