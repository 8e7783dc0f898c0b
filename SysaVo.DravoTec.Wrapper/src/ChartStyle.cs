/*
 * Flags for chart features that the user may change. The EnumRoot attribute names AllowChanges and
 * ChartStyleImplementation. Most members carry an EnumValue holding a number, or a name and a
 * number, in a range separate from their own bits. Other members are marked EnumNoImplementation
 * or EnumNewImplementation instead.
 */
using System;
using SysaVo.DravoTec.Wrapper.Attributes;
using SysaVo.DravoTec.Wrapper.Internal;

namespace SysaVo.DravoTec.Wrapper
{
	[Flags]
	[EnumRoot("AllowChanges", typeof(ChartStyleImplementation))]
	public enum ChartStyle
	{
		[EnumNewImplementation]
		Tips				=			0x00000001,
		[EnumNoImplementation]
		MenusOnDemand		=			0x00000002,
		/// <summary>
		/// The 1 here is the bit that separates the Default and All attribute numbers below.
		/// </summary>
		[EnumValue(1)]
		AllowDrag			=			0x00000004,
		[EnumNewImplementation]
		Scrollbars			=			0x00000008,

		[EnumValue("AxisStep", 0x00000002)]
		ChangeStep			=			0x00000100,
		[EnumValue("GlobalGallery", 0x00000004)]
		Gallery				=			0x00000400,
		[EnumValue("SeriesGallery", 0x00000008)]
		Multitype			=			0x00000800,
		[EnumValue("View3D", 0x00000010)]
		Change3D			=			0x00002000,
		[EnumValue("AxisScale", 0x00000020)]
		Scale				=			0x00020000,
		[EnumValue(0x00000040)]
		Titles				=			0x00040000,
		[EnumValue(0x00000080)]
		Fonts				=			0x00080000,
		[EnumNewImplementation]
		Editable			=			0x00100000,
		[EnumNoImplementation]
		FileExport			=			0x00200000,
		[EnumNoImplementation]
		FileImport			=			0x00400000,
		[EnumNewImplementation]
		Scrollable			=			0x00800000,
		[EnumValue("Print", 0x00000100)]
		Printable			=			0x01000000,
		[EnumValue("Rotate", 0x00000200)]
		Change3DView		=			0x02000000,
		[EnumNoImplementation]
		Grid				=			0x04000000,
		[EnumValue("ResizePanes", 0x00001000)]
		Resizeable			=			0x08000000,
		[EnumValue("LogarithmicScale", 0x00000800)]
		Logscale			=			0x10000000,
		[EnumValue("Clipboard", 0x00000400)]
		Copy				=			0x20000000,
		[EnumNoImplementation]
		Closeable			=			0x40000000,

		/// <summary>
		/// Default = 0x7F7FFFFB is All without AllowDrag (0x4) and Scrollable (0x00800000). Its
		/// attribute value 0xFFE likewise equals 0xFFF without AllowDrag's EnumValue 1.
		/// </summary>
		[EnumValue(0x00000FFE)]
		Default				=			0x7F7FFFFB,
		/// <summary>
		/// 0x7FFFFFFF sets every bit below the sign bit, including bits that have no named member.
		/// </summary>
		[EnumValue(0x00000FFF)]
		All					=			0x7FFFFFFF,
	}
}
