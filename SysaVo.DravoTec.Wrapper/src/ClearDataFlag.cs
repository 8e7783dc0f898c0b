/*
 * Flags that choose which kinds of chart content to clear. Some members are unions of others.
 */
using System;
using SysaVo.DravoTec.Wrapper.Attributes;

namespace SysaVo.DravoTec.Wrapper
{
	[Flags]
	[EnumRoot]
	public enum ClearDataFlag
	{
		Values				= 0x00000001,
		XValues				= 0x00000002,
		IniValues			= 0x00000004,
		/// <summary>
		/// Data = 0x7 = Values|XValues|IniValues.
		/// </summary>
		Data				= 0x00000007,
		Stripes				= 0x00000008,
		ConstantLines		= 0x00000010,
		ColorsAndPatterns	= 0x00000020,
		PerSeriesAttributes	= 0x00000040,
		Labels				= 0x00000080,
		Titles				= 0x00000100,
		/// <summary>
		/// Strings = 0x180 = Labels|Titles.
		/// </summary>
		Strings				= 0x00000180,
		Tools				= 0x00000200,
		Extensions			= 0x00000400,
		Commands			= 0x00000800,
		Fonts				= 0x00001000,
		PerPointAttributes	= 0x00002000,
		/// <summary>
		/// AllData and Other are separate high bits, not unions of the lower members.
		/// </summary>
		AllData				= 0x04000000,
		Other				= 0x08000000
	}

}
