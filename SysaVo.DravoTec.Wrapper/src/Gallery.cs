/*
 * Chart gallery types numbered 1 to 20, with no zero member, so default(Gallery) is not a named
 * value. HiLowClose and OpenHiLowClose carry longer names through EnumValue.
 */
namespace SysaVo.DravoTec.Wrapper
{
	using SysaVo.DravoTec.Wrapper.Attributes;
	public enum Gallery
	{
		Lines       =   1,
		Bar         =   2,
		Area        =   3,
		Scatter     =   4,
		Pie         =   5,
		Curve       =   6,
		Pareto      =   7,
		Step        =   8,
		[EnumValue("HighLowClose")]
		HiLowClose  =   9,
		Surface     =  10,
		Radar       =  11,
		Cube        =  12,
		Doughnut    =  13,
		Pyramid     =  14,
		Bubble      =  15,
		[EnumValue("OpenHighLowClose")]
		OpenHiLowClose  = 16,
		Candlestick =	17,
		Contour     =   18,
		CurveArea   =	19,
		Gantt		=	20
	}
}
