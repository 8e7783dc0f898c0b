/*
 * Data source style flags. Bits 0x1 to 0x4 are unused.
 */
using System;
using SysaVo.DravoTec.Wrapper.Attributes;

namespace SysaVo.DravoTec.Wrapper
{
	[Flags]
	[EnumRoot("DataSourceStyles")]
	public enum DataStyle
	{
		[EnumValue("None")]
		Default			= 0x00000000,
		NoMinMax		= 0x00000008,
		Transpose		= 0x00000010,
		UseBlobText		= 0x00000020,
		KeepSerLeg		= 0x00000040,
		KeepLegend		= 0x00000080,
		[EnumNoImplementation]
		AllocHidden		= 0x00000100,
		ReadXValues		= 0x00000200,
		[EnumValue("ReadYFromValues")]
		ReadIniValues	= 0x00000400,
		DatesAsLabels	= 0x00000800
	}
}
