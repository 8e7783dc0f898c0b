/*
 * Defines two flag sets, ChartType and ChartTypeEx. Both name ChartStyles in EnumRoot, but each
 * names its own implementation type. Each member carries either an EnumValue number or an
 * EnumNoImplementation/EnumNewImplementation mark, apart from two ChartTypeEx members that carry
 * no attribute. Some members share a bit, so they are aliases of each other.
 */
using System;
using SysaVo.DravoTec.Wrapper.Attributes;
using SysaVo.DravoTec.Wrapper.Internal;

namespace SysaVo.DravoTec.Wrapper
{
	[Flags]
	[EnumRoot("ChartStyles", typeof(ChartTypeImplementation))]
	public enum ChartType
	{
		[EnumNewImplementation]
		ColorLine			=				0x00000001,
		[EnumValue(0x00000020)]
		PaintMarker			=				0x00000002,
		[EnumNewImplementation]
		Show3D				=				0x00000100,
		[EnumNewImplementation]
		Horz				=				0x00000200,
		[EnumNewImplementation]
		Tool				=				0x00000400,
		[EnumNoImplementation]
		Palette				=				0x00000800,
		[EnumNewImplementation]
		Legend				=				0x00001000,
		[EnumNewImplementation]
		HideSeries			=				0x00002000,
		[EnumNewImplementation]
		UserLegend			=				0x00004000,
		[EnumNewImplementation]
		EachBar				=				0x00010000,
		[EnumNewImplementation]
		Cluster				=				0x00020000,
		[EnumNewImplementation]
		Editor				=				0x00040000,
		/// <summary>
		/// ShowData has the same value as Editor (0x00040000), so setting either one sets both, and
		/// ToString may report either name.
		/// </summary>
		[EnumNewImplementation]
		ShowData			=				0x00040000,
		[EnumNoImplementation]
		DlgGray				=				0x00080000,
		/// <summary>
		/// Default = 0x00080001 = DlgGray|ColorLine. Its attribute number, 0x001E4002, is also used
		/// by ChartTypeEx.Default.
		/// </summary>
		[EnumValue(0x001E4002)]
		Default				=				0x00080001,
		[EnumNoImplementation]
		Pattern				=				0x00100000,
		[EnumNewImplementation]
		ShowValues			=				0x00200000,
		/// <summary>
		/// Shares 0x00200000 with ShowValues, so the two are the same flag.
		/// </summary>
		[EnumNewImplementation]
		PointLabels			=				0x00200000,
		[EnumNewImplementation]
		Menu				=				0x00400000,
		[EnumNewImplementation]
		InternalBorder		=				0x02000000,
		[EnumNewImplementation]
		NoBorders			=				0x04000000,
		[EnumNoImplementation]
		PieValues			=				0x08000000,
		[EnumValue(0x00000001)]
		TrackMouse			=				0x10000000,
		[EnumValue(0x00000004)]
		EvenSpacing			=				0x20000000,
		[EnumNewImplementation]
		SerLegend			=				0x40000000,
		/// <summary>
		/// 0x705F5F00 combines every bit from Show3D to SerLegend except HideSeries, ShowValues,
		/// InternalBorder, NoBorders and PieValues, and it omits ColorLine and PaintMarker.
		/// </summary>
		[EnumNoImplementation]
		Global				=				0x705F5F00

	}

	[Flags]
	[EnumRoot("ChartStyles", typeof(ChartTypeExImplementation))]
	public enum ChartTypeEx
	{
		/// <summary>
		/// DoubleBuffer and NoLegInvalidate carry no attribute.
		/// </summary>
		DoubleBuffer		=				0x00000002,
		NoLegInvalidate		=				0x00000008,
		[EnumNoImplementation]
		ActMinMax			=				0x00000010,
		[EnumNoImplementation]
		NoTitleShadow		=				0x00000020,
		[EnumNoImplementation]
		CreateLegends		=				0x00000040,
		[EnumNewImplementation]
		NoCross				=				0x00000080,
		[EnumValue(64)]
		OnlyChart			=				0x00000200,
		[EnumNewImplementation]
		Plain2DAxis			=				0x00000400,
		/// <summary>
		/// The attribute spells the name SideBySide with a capital B, unlike the member name.
		/// </summary>
		[EnumValue("SideBySide", 256)]
		SidebySide			=				0x00000800,
		[EnumValue(512)]
		Monochrome			=				0x00001000,
		[EnumNoImplementation]
		UsePalette			=				0x00002000,
		/// <summary>
		/// Default = 0x2082 = UsePalette|NoCross|DoubleBuffer, and it carries the same attribute
		/// number as ChartType.Default.
		/// </summary>
		[EnumValue(0x001E4002)]
		Default				=				0x00002082,
		[EnumNoImplementation]
		GetTipDrag			=				0x00004000,
		[EnumNoImplementation]
		MergePalette		=				0x00008000,
		[EnumNoImplementation]
		RandomFixed			=				0x00010000
	}
}
