/*
 * Grid choices; Horz and Vert take the implicit values 1 and 2.
 */
using SysaVo.DravoTec.Wrapper.Attributes;

namespace SysaVo.DravoTec.Wrapper
{
	[EnumRoot]
	public enum ChartGrid
	{
		None = 0,
		Horz,
		Vert
	}
}
