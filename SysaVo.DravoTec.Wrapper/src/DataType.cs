/*
 * Field usage codes from 0 to 7, plus NotUsed at -2. KeyLegend, IniValue, Series and Point carry
 * other names through EnumValue.
 */
using SysaVo.DravoTec.Wrapper.Attributes;

namespace SysaVo.DravoTec.Wrapper
{
	[EnumRoot("FieldUsage")]
	public enum DataType
	{
		Default    = 0,
		Label      = 1,
		Value      = 2,
		XValue	   = 3,
		[EnumValue("KeyLabel")]
		KeyLegend  = 4,
		[EnumValue("FromValue")]
		IniValue   = 5,
		[EnumValue("SeriesIndex")]
		Series     = 6,
		[EnumValue("PointIndex")]
		Point      = 7,
		NotUsed    = -2
	}
}
