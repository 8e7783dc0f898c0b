/*
 * Command identifiers from First (0x7300) to Last (0x74FF), followed by a reserved block from
 * 0x7500 to 0x75FF. Most members carry an EnumValue holding another number, and sometimes a
 * different name. Those numbers fall in the same 0x73xx range as the member values but follow
 * their own sequence, so the two kinds of number must never be compared with each other. Members
 * without an attribute keep their own value.
 */
using SysaVo.DravoTec.Wrapper.Attributes;

namespace SysaVo.DravoTec.Wrapper
{
	[EnumRoot("CommandId")]
	public enum CommandID
	{
		/// <summary>
		/// ImportFile and First share 0x7300, so First is an alias that marks the start of the
		/// range.
		/// </summary>
		ImportFile			= 0x7300,
		[EnumValue("FirstPredefined")]
		First				= 0x7300,
		ExportFile			= 0x7301,
		Print				= 0x7302,
		PrintDialog			= 0x7303,
		PageSetup			= 0x7304,
		Show3D				= 0x7305,
		Rotate				= 0x7306,
		Cluster				= 0x7307,
		Zoom				= 0x7308,
		Options				= 0x7309,
		EditTitle			= 0x730A,
		HelpSearch			= 0x730B,
		About				= 0x730C,
        /// <summary>
        /// Legend, SeriesLegend and UserLegend all carry the pair LegendBox/0x7310. That number
        /// equals ToolBar's own member value, which shows that the two number spaces overlap.
        /// </summary>
        [EnumValue("LegendBox",0x7310)]
        Legend				= 0x730D,
        [EnumValue("LegendBox", 0x7310)]
        SeriesLegend		= 0x730E,
        /// <summary>
        /// The attribute number 0x730D equals Legend's own member value.
        /// </summary>
        [EnumValue("DataGrid", 0x730D)]
        DataEditor			= 0x730F,
		/// <summary>
		/// From here the attribute number trails the member value by 2, e.g. 0x7310 -&gt; 0x730E.
		/// </summary>
		[EnumValue(0x730E)]
		ToolBar				= 0x7310,
		[EnumValue(0x730F)]
		MenuBar				= 0x7311,
        [EnumValue("LegendBox",0x7310)]
        UserLegend			= 0x7312,
		[EnumNoImplementation]
		SmartLegendBox		= 0x7313,
		/// <summary>
		/// The attribute sequence continues (0x730E, 0x730F, 0x7310 through UserLegend, then
		/// 0x7311). SmartLegendBox takes member value 0x7313 without an attribute number, so from
		/// here the member value exceeds the attribute number by 3, e.g. 0x7314 -&gt; 0x7311.
		/// </summary>
		[EnumValue(0x7311)]
		ExportClipboard		= 0x7314,
		[EnumValue(0x7312)]
		Tools				= 0x7315,
		[EnumValue(0x7313)]
		ColorCombo			= 0x7316,
		[EnumValue(0x7314)]
		Separator			= 0x7317,
		[EnumValue(0x7315)]
		ExportBitmap		= 0x7318,
		[EnumValue(0x7316)]
		ExportMetafile		= 0x7319,
		[EnumValue(0x7317)]
		ExportData			= 0x731A,
		[EnumValue(0x7318)]
		HelpContents		= 0x731B,
		[EnumValue(0x7319)]
		Font				= 0x731C,
		[EnumValue(0x731A)]
		PointLabels			= 0x731D,
		[EnumValue(0x731B)]
		Gallery				= 0x731E,
		[EnumValue(0x731C)]
		Color				= 0x731F,
		[EnumValue(0x731D)]
		TextColor			= 0x7320,
		[EnumValue(0x731E)]
		File				= 0x7321,
		[EnumValue(0x731F)]
		View				= 0x7322,
		[EnumValue(0x7320)]
		Help				= 0x7323,
		[EnumValue(0x7321)]
		ContextMenuSeries	= 0x7324,
		[EnumValue(0x7322)]
		ContextMenuBack		= 0x7325,
		[EnumValue(0x7323)]
		ContextMenuAxis		= 0x7326,
		[EnumValue(0x7324)]
		ContextMenuTitle	= 0x7327,
		[EnumValue(0x7325)]
		ContextMenuBar		= 0x7328,
		/// <summary>
		/// Toolbars differs from ToolBar only by the case of one letter, and its attribute spells
		/// the name ToolBars.
		/// </summary>
		[EnumValue("ToolBars",0x7326)]
		Toolbars			= 0x7329,
        [EnumValue("ContextMenuCustomGridLine",0x7327)]
        ContextMenuConstantLine		= 0x732A,
		[EnumValue("ContextMenuAxisSection", 0x7328)]
		ContextMenuStripe	= 0x732B,
		[EnumValue(0x7329)]
		Line				= 0x732C,
		[EnumValue(0x732a)]
		Bar					= 0x732D,
		[EnumValue(0x732b)]
		Area				= 0x732E,
		[EnumValue(0x732c)]
		Scatter				= 0x732F,
		[EnumValue(0x732d)]
		Pie					= 0x7330,
		[EnumValue(0x732e)]
		Curve				= 0x7331,
		[EnumValue(0x732f)]
		Pareto				= 0x7332,
		[EnumValue(0x7330)]
		Step				= 0x7333,
		/// <summary>
		/// Renamed members such as this one carry their alternate name together with the next
		/// number in the offset-3 sequence.
		/// </summary>
		[EnumValue("HighLowClose", 0x7331)]
		HiLowClose			= 0x7334,
		[EnumValue(0x7332)]
		Surface				= 0x7335,
		[EnumValue(0x7333)]
		Radar				= 0x7336,
		[EnumValue(0x7334)]
		Cube				= 0x7337,
		[EnumValue(0x7335)]
		Doughnut			= 0x7338,
		[EnumValue(0x7336)]
		Pyramid				= 0x7339,
		[EnumValue(0x7337)]
		Bubble				= 0x733A,
		[EnumValue("OpenHighLowClose", 0x7338)]
		OpenHiLowClose		= 0x733B,
		[EnumValue(0x7339)]
		Candlestick			= 0x733C,
		[EnumValue(0x733A)]
		Contour				= 0x733D,
		[EnumValue(0x733B)]
		CurveArea			= 0x733E,
		[EnumValue(0x733C)]
		Gantt				= 0x733F,
		[EnumValue(0x733D)]
		StackedNo			= 0x7340,
		[EnumValue(0x733E)]
		Stacked				= 0x7341,		
		[EnumValue(0x733F)]
		Stacked100			= 0x7342,		
		[EnumValue(0x7340)]
		AxesNone			= 0x7343,
		[EnumValue(0x7341)]
		Axes3DFrame			= 0x7344,		
		[EnumValue(0x7342)]
		AxesMath			= 0x7345,
		[EnumValue(0x7343)]
		AxesFlatFrame		= 0x7346,
		/// <summary>
		/// The four Scheme members carry FillMode names.
		/// </summary>
		[EnumValue("FillModeSolid", 0x7344)]
		SchemeSolid			= 0x7347,
		[EnumValue("FillModeMonochrome", 0x7345)]
		SchemeBWPattern		= 0x7348,
		[EnumValue("FillModePattern", 0x7346)]
		SchemeColorPattern	= 0x7349,
		[EnumValue("FillModeGradient", 0x7347)]
		SchemeGradient		= 0x734A,
		[EnumValue(0x7348)]
		ColorSelector		= 0x734B,
		[EnumValue(0x7349)]
		PersonalizedOptions	= 0x734C,
		[EnumValue(0x734A)]
		LoadPersonalized	= 0x734D,
		[EnumValue(0x734B)]
		SavePersonalized	= 0x734E,
		[EnumValue("RestoreDefaults", 0x734C)]
		ResetDefaults		= 0x734F,
		[EnumValue("Antialiasing", 0x734D)]
		Smooth				= 0x7350,
		[EnumValue(0x734E)]
		PaletteSelector		= 0x7351,
		[EnumValue(0x734F)]
		RotateY				= 0x7352,
		[EnumValue(0x7350)]
		RotateX				= 0x7353,
		[EnumValue(0x7351)]
		View3D				= 0x7354,
		[EnumValue(0x7352)]
		AxesSettings		= 0x7355,
		[EnumValue(0x7353)]
		AxisGrid			= 0x7356,
		[EnumValue(0x7354)]
		AxisInterlaced		= 0x7357,
		[EnumValue(0x7355)]
		AxisVisible			= 0x7358,
		[EnumValue(0x7356)]
		AxisShowLabels		= 0x7359,
		[EnumValue(0x7357)]
		AxisVertical		= 0x735A,
		[EnumValue(0x7358)]
		Axis2Levels			= 0x735B,
		[EnumValue(0x7359)]
		AxisXGrid			= 0x735C,
		[EnumValue(0x735A)]
		AxisXInterlaced		= 0x735D,
		[EnumValue(0x735B)]
		AxisXVisible		= 0x735E,
		[EnumValue(0x735C)]
		AxisXShowLabels		= 0x735F,
		[EnumValue(0x735D)]
		AxisXVertical		= 0x7360,
		[EnumValue(0x735E)]
		AxisX2Levels		= 0x7361,
        [EnumValue("AxesOptionsDialog",0x735F)]
        AxesOptionsDlg		= 0x7362,
        [EnumValue("RestrictedGallery", 0x7360)]
        GalleryLite			= 0x7363,
		[EnumValue(0x7361)]
		AxesYAxisTitle		= 0x7364,
		[EnumValue(0x7362)]
		AxesXAxisTitle		= 0x7365,
		[EnumValue(0x7363)]
		ContextMenuTool		= 0x7366,
		[EnumValue(0x7364)]
		ToolLeft			= 0x7367,
		[EnumValue(0x7365)]
		ToolTop				= 0x7368,
		[EnumValue(0x7366)]
		ToolRight			= 0x7369,
		[EnumValue(0x7367)]
		ToolBottom			= 0x736A,
		[EnumValue(0x7368)]
		PrintPreview		= 0x736B,
		[EnumValue(0x7369)]
		ShowText			= 0x736C,
		/// <summary>
		/// Apply has no attribute, so it keeps 0x7380. This leaves 0x736D to 0x737F unused after
		/// ShowText.
		/// </summary>
		Apply				= 0x7380,
		/// <summary>
		/// Last is 0x74FF, but its attribute number 0x75FF equals ReservedLast's own member value.
		/// </summary>
		[EnumValue("LastPredefined", 0x75ff)]
		Last				= 0x74ff,
		/// <summary>
		/// ReservedFirst starts directly after Last. Its attribute number 0x736A, and
		/// ReservedLast's 0x736B, continue the offset-3 sequence after ShowText's 0x7369.
		/// </summary>
		[EnumValue("BringSeriesToFront", 0x736A)]
		ReservedFirst		= 0x7500,
		[EnumValue("SendSeriesToBack", 0x736B)]
		ReservedLast		= 0x75ff
	}
}
