// Enumerations of the chart library, written from the members its code uses.
using System;

namespace DravoTec.WinForms.Internal
{
	[Flags]
	public enum SmoothFlags
	{
		None = 0,
		AntiAlias = 0x1,
		CompositingHighQuality = 0x2,
		High = 0x4,
		Lines = 0x8,
		Text = 0x10
	}

	[Flags]
	public enum AdornmentItem
	{
		Border = 0x1,
		Client = 0x2,
		Normal = 0x4,
		OffsetClipRectangle = 0x8,
		Full = ~0
	}

	public enum AttributeCode
	{
		BarShape = 0,
		MarkerShape = 1,
		MarkerSize = 2,
		Picture = 3,
		Volume = 4,
		Border_Width = 5,
		Border_Style = 6,
		Line_Width = 7,
		Line_Style = 8,
		Border_Color = 9,
		PointLabels_Alignment = 10,
		PointLabels_Angle = 11,
		FillMode = 12,
		Border_Effect = 13,
		Color = 14,
		AlternateColor = 15,
		Link = 16,
		MarkerStep = 17,
		Stacked = 18,
		AxisY = 19,
		AxisX = 20,
		Gallery = 21,
		Pattern = 22,
		Visible = 23,
		Border_Visible = 24,
		PointLabels_Visible = 25,
		SeparateSlice = 26,
		PointLabels_TextColor = 27,
		PointLabels_BackColor = 28,
		PointLabels_BorderColor = 29,
		PointLabels_BorderWidth = 30,
		PointLabels_Font = 31,
		Tag = 32,
		Text = 33,
		Line_StartCap = 34,
		Line_EndCap = 35,
		Border_BetweenSegments = 36,
		MarkerFont = 37,
		PointLabels_LineAlignment = 38,
		PointLabels_Offset = 39,
		PointLabels_Format = 40,
		PointLabels_RichText = 41,
		Border_UseForLines = 42,
		DelayedMultiMask = 43
	}

	[Flags]
	public enum AttributesFlags
	{
		None = 0,
		Cluster = 0x1,
		EachBar = 0x2,
		HideSeries = 0x4,
		Horizontal = 0x8,
		InternalBorder = 0x10,
		NoBorders = 0x20,
		Show3D = 0x40,
		UseBorderForLines = 0x80
	}

	[Flags]
	public enum AxisPaint
	{
		None = 0,
		After = 0x1,
		Axis = 0x2,
		Before = 0x4,
		CustomGrid = 0x8,
		Detected = 0x10,
		DetectedArea = 0x20,
		FullPaint = 0x40,
		Grid = 0x80,
		Labels = 0x100,
		NoBorder = 0x200,
		Title = 0x400
	}

	public enum BarEvent
	{
		BestSize = 0,
		ChangeClient = 1,
		ChangeDock = 2,
		Init = 3,
		ParentVisible = 4,
		PrepareGraphics = 5,
		Repaint = 6,
		SetDoubleBuffer = 7,
		ShowContextMenu = 8,
		SizeChanged = 9,
		VisibleChanged = 10
	}

	[Flags]
	public enum BarFlags
	{
		AdornmentGrabber = 0x1,
		Compact = 0x2,
		CompactPaint = 0x4,
		InteractiveOnly = 0x8,
		InternalLine = 0x10,
		New = 0x20,
		PaintBackground = 0x40,
		PlotAreaOnly = 0x80,
		Resizeable = 0x100,
		SupportTitles = 0x200
	}

	[Flags]
	public enum BarState
	{
		BorderPending = 0x1,
		CaptureActive = 0x2,
		DockPending = 0x4,
		HoverActive = 0x8,
		LayoutPending = 0x10,
		RepaintPending = 0x20
	}

	[Flags]
	public enum CommandMenuFlags
	{
		ExternalHandler = 0x1,
		TopMenu = 0x2,
		Default = 0
	}

	[Flags]
	public enum CommandPaintFlags
	{
		Combo = 0x1,
		ComboEdit = 0x2,
		ForceDisabled = 0x4,
		ForceOwnerDraw = 0x8,
		Horz = 0x10,
		IndentText = 0x20,
		List = 0x40,
		MenuBar = 0x80,
		MenuFixes = 0x100,
		NoCheck = 0x200,
		NoImage = 0x400,
		NoListSel = 0x800,
		NoSelector = 0x1000,
		Text = 0x2000,
		Toolbar = 0x4000
	}

	public enum DataElement
	{
		IniValue = 0,
		XValue = 1,
		YValue = 2
	}

	[Flags]
	public enum DataProviderFlags
	{
		None = 0,
		CanSeek = 0x1,
		ChangedEvent = 0x2,
		ColumnNames = 0x4,
		DelayReadToBind = 0x8,
		ReadOnly = 0x10,
		RecordBased = 0x20,
		RequiredDataSize = 0x40
	}

	[Flags]
	public enum DrawTextStyles
	{
		None = 0,
		ClipText = 0x1,
		LineLimit = 0x2,
		NoClipping = 0x4,
		RichText = 0x8,
		RightAlignBug = 0x10,
		SingleLine = 0x20,
		UseGraphicsText = 0x40,
		WordBreak = 0x80
	}

	public enum ElementColor
	{
		// Chart.cs names 0 (back colour), 2 (plot area) and 11 (fore colour).
		Background = 0,
		Axis = 1,
		Pane = 2,
		AmbientText = 3,
		BarBackground = 4,
		Base = 5,
		Border = 6,
		DataGridColor = 7,
		ErrorText = 8,
		FillColor = 9,
		GridColor = 10,
		Foreground = 11,
		GridLineColor = 12,
		HorzInterlaced = 13,
		Large = 14,
		LegendBoxPaletteStart = 15,
		LegendBoxText = 16,
		LegendEntryInterlaced = 17,
		MarkerLine = 18,
		AxisText = 19,
		PointLabels = 20,
		Text = 21,
		TextColor = 22,
		Tools3DMark = 23,
		Tools3DMarkHighlight = 24
	}

	[Flags]
	public enum Face
	{
		None = 0,
		AllTop = 0x1,
		Back = 0x2,
		Bottom = 0x4,
		DefaultYAxis = 0x8,
		Front = 0x10,
		Left = 0x20,
		LeftBorder = 0x40,
		NoShadows = 0x80,
		NoSideBorders = 0x100,
		Right = 0x200,
		RightBorder = 0x400,
		Top = 0x800,
		All = ~0
	}

	[Flags]
	public enum Flag3D
	{
		None = 0,
		CubeExactBorder = 0x1,
		Horizontal = 0x2,
		InternalBorder = 0x4,
		NoShadow = 0x8,
		PieHole = 0x10
	}

	public enum GalleryAttribute
	{
		DesignObject = 0,
		DesignString = 1,
		DynamicSeries = 2,
		DynamicSeriesOnMainGallery = 3,
		GalleryStrings = 4,
		Highlight = 5,
		InfoString = 6,
		NumSeriesPaint = 7,
		NumTypes = 8,
		Reset = 9
	}

	[Flags]
	public enum GalleryProp : long
	{
		None = 0,
		AcumScale = 0x1,
		AcumSeries = 0x2,
		AllowHighlight = 0x4,
		AllowLabels = 0x8,
		AlwaysHorz = 0x10,
		Axis = 0x20,
		Centered = 0x40,
		ClipStraight = 0x80,
		Connected = 0x100,
		ConnectedZAxis = 0x200,
		CustomLegend = 0x400,
		Cylinder = 0x800,
		ForcePointLabel = 0x1000,
		ForcesZoom = 0x2000,
		Horz = 0x4000,
		InfoString = 0x8000,
		Marker = 0x10000,
		MustCluster = 0x20000,
		NeedPen = 0x40000,
		No3D = 0x80000,
		No3DView = 0x100000,
		NoClip = 0x200000,
		NoCluster = 0x400000,
		NoCrossTab = 0x800000,
		NoDetect = 0x1000000,
		NoMulti = 0x2000000,
		NoTransparency = 0x4000000,
		NonStackedSeries = 0x8000000,
		OneCurveSeries = 0x10000000,
		OneSeries = 0x20000000,
		Percentage = 0x40000000,
		SideBySide = 0x80000000,
		Stacked = 0x100000000,
		StackedSeries = 0x200000000,
		UseIniValues = 0x400000000,
		XY = 0x800000000
	}

	public enum GetInfoStringFlag
	{
		None = 0,
		Title = 1
	}

	[Flags]
	public enum HiliteFlags
	{
		None = 0,
		Off = 0x1,
		On = 0x2,
		Pushed = 0x4
	}

	[Flags]
	public enum MultiFlag : long
	{
		AxisX = 0x1,
		AxisY = 0x2,
		BkColor = 0x4,
		Border = 0x8,
		BorderColor = 0x10,
		BorderEffect = 0x20,
		BorderStyle = 0x40,
		BorderWidth = 0x80,
		Color = 0x100,
		CylSides = 0x200,
		FillMode = 0x400,
		Gallery = 0x800,
		InternalBorder = 0x1000,
		LineCap = 0x2000,
		Link = 0x4000,
		MarkerFont = 0x8000,
		MarkerShape = 0x10000,
		MarkerSize = 0x20000,
		MarkerStep = 0x40000,
		Pattern = 0x80000,
		Picture = 0x100000,
		PointLabelAlignment = 0x200000,
		PointLabelAngle = 0x400000,
		PointLabelBackColor = 0x800000,
		PointLabelBorderColor = 0x1000000,
		PointLabelBorderWidth = 0x2000000,
		PointLabelFont = 0x4000000,
		PointLabelTextColor = 0x8000000,
		PointLabels = 0x10000000,
		SeparateSlice = 0x20000000,
		Stacked = 0x40000000,
		Tag = 0x80000000,
		Text = 0x100000000,
		Visible = 0x200000000,
		Volume = 0x400000000
	}

	[Flags]
	public enum ObjFlags : long
	{
		// Chart.Serialization.cs passes 4 for its collections and 256 for the objects it owns (read into the existing one).
		None = 0,
		AppendName = 0x1,
		Array = 0x2,
		CanHaveNull = 0x20000000000,
		CollectionDepth2 = 0x8,
		Contents = 0x10,
		Create = 0x20,
		CreateObject = 0x40,
		// The axis' labels, sections and custom grid lines (Axis.SerializationAndZoom.cs): lists whose items the
		// persister writes (the label-aware collections keep no items of their own in a file).
		DataSourcedFont = List,
		DefaultOnNull = 0x40000000000,
		DesignTime = 0x200,
		Existing = 0x100,
		FromArray = 0x800,
		FullType = 0x1000,
		IgnoreYAround = 0x2000,
		InargsList = 0x4000,
		IndexedList = 0x8000,
		Inline = 0x10000,
		ItemTypes = 0x20000,
		ItemizedCollection = 0x4,
		List = 0x4,
		ListSerialize = 0x100000,
		MembersOnly = 0x200000,
		NoCreate = 0x400000,
		NoElement = 0x800000,
		NoError = 0x1000000,
		NoNew = 0x2000000,
		NoType = 0x4000000,
		NoWarning = 0x8000000,
		Null = 0x10000000,
		Nullable = 0x20000000,
		Objects = 0x40000000,
		OmitAssemblyInfo = 0x4,
		PerSess = 0x100000000,
		Reference = 0x200000000,
		ReuseIfPossible = Existing,
		Serializable = 0x800000000,
		// The pane's axes (Pane.cs) are an axis collection, saved as the chart's X axes are (4).
		SerializeProperties = List,
		SkipTypeName = 0x2000000000,
		Static = 0x4000000000,
		StopApplyStyle = 0x8000000000,
		Symbol = 0x10000000000
	}

	public enum Outside
	{
		None = 0,
		Left = 1,
		Right = 2,
		Horizontal = 3,
		Up = 4,
		Down = 8,
		Vertical = 12,
		ToTop = 16,
		ToBottom = 32
	}

	[Flags]
	public enum PaintBar
	{
		None = 0,
		Axes = 0x1,
		Background = 0x2,
		Border = 0x8,
		Client = 0x10,
		ClientComp = 0x20,
		ClientCompB = 0x40,
		ClientImage = 0x80,
		ClientNoB = 0x100,
		Control = 0x200,
		Data = 0x400,
		Edge = 0x800,
		FrameEx = 0x1000,
		FrameXor = 0x2000,
		IgnoreVisibility = 0x4000,
		IgnoreZoom = 0x8000,
		ImageBack = 0x10000,
		NewOffset = 0x20000,
		PaintAdornment = 0x40000,
		PaintAxis = 0x80000,
		PaintBorder = 0x100000,
		// A bar paints its client when the frame composes it (DockableFrameCore.Paint) as when its own control paints it.
		PaintClient = ClientComp,
		// A bar paints at its place in the frame when the frame paints it at a new offset (DockableFrameCore.DoPaint).
		PaintOuter = NewOffset,
		Print = 0x800000,
		PrintMode = 0x1000000,
		PrintPreview = 0x2000000,
		SingleBarImage = 0x4000000,
		SkipBars = 0x8000000,
		Smooth = 0x10000000,
		All = ~0,
		// A bar's own control paints all of it: background, border and client (DockBarControl.OnPaint).
		BackgroundText = Background | Border | Client | PaintAdornment | PaintBorder | PaintClient
	}

	/// <summary>The direction of IContainerX.SolveAttach: pixels to axis values, or back.</summary>
	public enum AttachOperation
	{
		FromLogical,
		FromRelative
	}

	[Flags]
	public enum PersFlags
	{
		None = 0,
		ClassicPersist = 0x1,
		Copy = 0x2,
		Duplicate = 0x4,
		File = 0x8,
		IgnoreDefaults = 0x10,
		Merge = 0x20,
		PartialName = 0x40,
		Read = 0x80,
		ReadOnly = 0x100,
		SaveToVci = 0x200,
		Strict = 0x400,
		UseShortAssemblyName = 0x800,
		VersionIndependent = 0x1000,
		Versioned = 0x2000,
		Write = 0x4000,
		Xml = 0x8000
	}

	[Flags]
	public enum RandomFlags
	{
		None = 0,
		Invalidate = 0x1
	}

	[Flags]
	public enum RepaintFlags
	{
		None = 0,
		LeftMargin = 0x1,
		TopMargin = 0x2,
		RightMargin = 0x4,
		BottomMargin = 0x8,
		Margin = 0xF,
		Layout = 0x10,
		CalcLabels = 0x20,
		Recalc = 0x1000,
		Recalculate = 0x1000,
		RF_Left = 0x1,
		RF_Up = 0x2,
		RF_Right = 0x4,
		RF_Down = 0x8,
		// Every part repainted and laid out in the bounds at hand; the frame is not laid out again (no
		// Recalculate, nor the bits that imply it), so a frame laying out for a paint or a print can ask for it.
		All = ~(Recalculate | SeriesChanged | RepaintPanes),
		Full = ~0,
		Axes = 0x40,
		Axis1 = 0x80,
		Axis1_3 = 0x100,
		Axis2 = 0x200,
		Axis2_3 = 0x400,
		BackgroundRectangles = 0x800,
		CommonData = 0x2000,
		ContainerRefresh = 0x4000,
		ContentArea = 0x8000,
		Custom20 = 0x10000,
		DCDirty = 0x20000,
		Data = 0x40000,
		DataChanged = 0x80000,
		DataGrid = 0x100000,
		DataKnown = 0x200000,
		DataMinMax = 0x400000,
		Deferred = 0x800000,
		DesignTime = 0x1000000,
		DockableBars = 0x2000000,
		FullRecalculations = 0x4000000,
		Gallery = 0x8000000,
		General = 0x10000000,
		Graphics = 0x20000000,
		IgnoreSeriesUpdate = 0x40000000,
		Invalidate = 0x40,
		InvalidateData = 0x80,
		LabelPlacement = 0x100,
		Layouts = 0x200,
		Legend = 0x400,
		LegendBox = 0x800,
		LegendForceRedraw = 0x2000,
		Legends = 0x4000,
		MeasureAxes = 0x8000,
		MenuBar = 0x10000,
		MetaData = 0x20000,
		Modified = 0x40000,
		NewPoint = 0x80000,
		NewRenderBuffer = 0x100000,
		NoRandom = 0x200000,
		OptimizePage = 0x400000,
		Paint = 0x800000,
		PaintLabels = 0x1000000,
		PlotArea = 0x2000000,
		PreLayout = 0x4000000,
		PropsChanged = 0x8000000,
		ReCreateLegend = 0x10000000,
		RecalcScale = 0x20000000,
		Redim = 0x40000000,
		Refresh = 0x40,
		RefreshGrid = 0x80,
		Reorder = 0x100,
		RepaintAreas = 0x200,
		RepaintAxes = 0x400,
		RepaintLegend = 0x800,
		RepaintMargins = 0x2000,
		RepaintPanes = 0x4000,
		RepaintScrollbar = 0x8000,
		ResetLayout = 0x10000,
		Resize = 0x20000,
		Scale = 0x40000,
		ScaleInfo = 0x80000,
		Series = 0x100000,
		SeriesChanged = 0x200000,
		Smart = 0x400000,
		Stacking = 0x800000,
		ToolBar = 0x1000000,
		Update = 0x2000000,
		UpdateLabelsLayout = 0x4000000,
		UpdateScrollBars = 0x8000000,
		UserLayout = 0x10000000,
		ValuesInternal = 0x20000000,
		View3D = 0x40000000,
		Visibility = 0x40,
		allComponents = 0x80,
		cacheInvalid = 0x100,
		resizeControl = 0x200
	}

	public enum UIString
	{
		AdornmentPrefix = 0,
		Aux = 1,
		Caption = 2,
		Id = 3,
		Info = 4,
		Location = 5,
		State = 6,
		Text = 7,
		Title = 8,
		ToolTip = 9,
		URL = 10
	}

	public enum UITrackDirection
	{
		None = 0,
		Both = 1,
		Horizontal = 2,
		Splitter = 3,
		Vertical = 4
	}

	public enum UIValue
	{
		Annotation = 0,
		BackColor = 1,
		Background = 2,
		Color = 3,
		FillColor = 4,
		ForeColor = 5,
		Link = 6,
		LinkInfo = 7,
		PointIndex = 8,
		SeriesIndex = 9,
		TextColor = 10,
		UserInfo = 11,
		Value = 12
	}

	[Flags]
	public enum UsedMargins
	{
		Bottom = 0x1,
		Left = 0x2,
		Right = 0x4,
		Top = 0x8
	}
}
