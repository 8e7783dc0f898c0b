/*
 * Flags that select which parts of a chart a file contains. Some members are combinations of
 * others.
 */
using System;
using SysaVo.DravoTec.Wrapper.Attributes;

namespace SysaVo.DravoTec.Wrapper
{
	[Flags]
	[EnumRoot("FileContents")]
	public enum FileMask
	{
		General     = 0x00000001,
		Fonts       = 0x00000002,
		Scale       = 0x00000004,
		Titles      = 0x00000008,
		Multi       = 0x00000010,
		Colors      = 0x00000020,
		[EnumValue(1075)]
		Template    = 0x00000023,
		Labels      = 0x00000040,
		SizeData    = 0x00000080,
		[EnumValue(128)]
		Data		= 0x00000100,
		Elements    = 0x00000200,
		Tools       = 0x00000400,
		Extensions  = 0x00000800,
		PrinterInfo = 0x00001000,
		Pictures    = 0x00002000,
		License     = 0x00004000,
		Internet    = 0x000008000,
		/// <summary>
		/// All = 0xFFFF covers every bit up to Internet, but not DataBind or ReuseExtensions.
		/// </summary>
		All			= 0x0000FFFF,
		DataBind	= 0x00010000,
		ReuseExtensions = 0x00020000
	}
}
