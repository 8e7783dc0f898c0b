// Base of the chart painter: the state of the point being painted and the operations the gallery types call.
using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Globalization;
using DravoTec.WinForms.Internal.Highlight;

namespace DravoTec.WinForms.Internal
{
	/// <summary>State flags of the painter for the current point.</summary>
	[Flags]
	public enum PaintMarkFlags
	{
		/// <summary>
		/// Values are single bits; several can be set in m_flags at once.
		/// </summary>
		None = 0,
		UseXData = 0x1,
		InBetween = 0x2,
		HighlightMarker = 0x4,
		HighlightPoint = 0x8,
		HighlightSeries = 0x10,
		NoHighlightAttr = 0x20,
		ChangedAttr = 0x40,
		NewBrush = 0x80,
		NewPen = 0x100,
		/// <summary>
		/// FirstStack, LastStack and MiddleStack are separate bits, so each needs its own &amp;
		/// test.
		/// </summary>
		FirstStack = 0x200,
		LastStack = 0x400,
		MiddleStack = 0x800,
	}

	/// <summary>How values are accumulated by stacked and percentage galleries.</summary>
	[Flags]
	public enum ACCUMFLAG
	{
		/// <summary>
		/// Single bits, combined in m_nAccumulate.
		/// </summary>
		None = 0,
		Accumulate = 0x1,
		PerValue = 0x2,
		PerSeries = 0x4,
		ReplacePercentage = 0x8,
	}

	/// <summary>Side-by-side slot and cluster reached in one pane.</summary>
	public struct PaneSlot
	{
		/// <summary>
		/// A struct, so an element read out of m_paneSlots or m_sideAndCluster is a copy; a change
		/// must be written back by index to stick.
		/// </summary>
		public int side;
		public int cluster;
	}

	/// <summary>Offsets of the value axis from the pane's edges.</summary>
	public struct PaneAxisSetting
	{
		/// <summary>
		/// Also a struct: changes to an element of m_minAxisSetting must be made through the array
		/// index.
		/// </summary>
		public int OffsetFromMin;
		public int OffsetFromMax;
	}

	/// <summary>
	/// The painter's state for the point being drawn, read and written by the gallery types, and the
	/// operations they call on it. MarkerPainter is the implementation.
	/// </summary>
	public abstract class PaintMarkBase
	{
		// what is painted and with what
		public IGraphicsEx m_gx;
		/// <summary>
		/// Typed as the concrete GraphicsEx, unlike m_gx, which is the interface.
		/// </summary>
		public GraphicsEx m_gxUtil;
		public Chart m_chart;
		public Chart m_chartBase;
		/// <summary>
		/// Another name for m_chart; it has no storage of its own and cannot be set.
		/// </summary>
		public Chart m_uc { get { return m_chart; } }
		public ScaleInfoBase m_scaleInfo;
		public IEngine3D m_engine3D;
		public IEngine3D m_engine3D3DEffectsBackup;
		public IHighlightManager m_highlightManager;
		public HighlightModes m_modeHighlight;
		public HighlightState m_highlightState;
		public SeriesPointInfo m_highlightedSeriesPoint;
		public int m_highlightedSeries;
		/// <summary>
		/// The only field created when the painter is constructed; every other field starts at its
		/// type's default until an implementation sets it.
		/// </summary>
		internal SeriesPointInfo m_highlightMarker = new SeriesPointInfo();
		public PaintBar m_wPaintBar;
		public CultureInfo m_culture;
		public PaneCollection m_panes;
		public PaneSlot[] m_paneSlots;
		public PaneSlot[] m_sideAndCluster;
		public PaneAxisSetting[] m_minAxisSetting;
		public bool m_fullPaint;
		public ChartStyles m_dwTypeExVal;
		public AxesStyle m_axesStyle;

		// attributes
		public AttributesBase m_allSeries;
		public AttributesBase m_attributes;
		public AttributesBase m_attributesAll;
		public AttributesBase m_attributesAux;
		public AttributesBase m_attributesAuxDefined;
		public AttributesBase m_attributesCurrent;
		public AttributesBase m_attributesThis;
		public AttributesBase m_galleryAttributes;
		public int m_currentSeriesAttributes;
		/// <summary>
		/// IsMulti tests this mask; m_dwMultiMask is a separate field that IsMulti does not read.
		/// </summary>
		public MultiFlag m_multiMask;
		public MultiFlag m_dwMultiMask;
		public GalleryProp m_dwTypeProp;
		/// <summary>
		/// Holds PaintMarkFlags bits for the current point.
		/// </summary>
		public PaintMarkFlags m_flags;
		public ACCUMFLAG m_nAccumulate;
		public MarkerShape m_nOriginalMarkerShape;

		// axes and scale
		public Axis m_axisX;
		public Axis m_axisY;
		public bool m_bAutoAxisX;
		public bool m_bPointAttrAxis;
		public bool m_bAxis;
		public double m_minX, m_maxX, m_minY, m_maxY;
		public int m_minXPix, m_maxXPix, m_minYPix, m_maxYPix;
		public double m_fZero;
		public Rectangle m_rcChart;
		public Rectangle m_rcThisPane;
		public bool m_rotatedView;
		public int m_nDepth;
		public int m_nDepthVal;
		public int m_nSideBySide;
		public int m_nSide;
		public int m_nCluster;
		public int m_nThisCluster;
		public int m_zDist;
		public int m_zWidth;
		public bool m_bOptiDepth;
		public bool m_multiStacked;
		public bool m_stackedDetect;

		// the point being painted
		public int m_currentSeries;
		public int m_currentPoint;
		public int m_previousSeries;
		public int m_previousPoint;
		public int m_firstSeries;
		public int m_lastSeries;
		public int m_firstPoint;
		public int m_lastPoint;
		public int m_seriesSign;
		public int m_pointSign;
		public int m_nValues;
		public int m_nValidated;
		public double m_dValue;
		public double m_dXValue;
		public double m_iniValue;
		public double m_dMarkerValue;
		public double m_dAcumMin, m_dAcumMax;
		public double m_dTotalSeries, m_dTotalSeriesP, m_dTotalSeriesN;
		public double m_dTotalValue, m_dTotalValueP, m_dTotalValueN;
		public int m_xyIndex, m_xyLastIndex;
		public int m_xyValue, m_xyLastValue;
		public int m_xyDist, m_xyWidth, m_xyZero;
		public Point3D m_p3DMarker;
		public bool m_hidden;
		public bool m_hiddenLast;
		public int m_hiddenCount;
		public bool m_bFirst;
		public bool m_bPaint;
		public bool m_bConnected;
		public bool m_connectedMarkers;
		public bool m_bBorders;
		public Outside m_clippedFlags;
		public Outside m_clippedFlagsLast;
		public bool m_pointOwner;

		// detection
		public bool m_bDetecting;
		public bool m_bHitMarker;
		public int m_xDetect, m_yDetect;
		public Bitmap m_bitmapDetect;

		// drawing objects
		public Brush m_brushFill;
		public Brush m_brushClipped;
		public Pen m_penBorder;
		public Pen m_penMarker;
		public Pen m_penMarkerLeft;
		public Region m_regionClip;
		public Region m_regionFull;
		public Font m_markerFont;
		public Font m_labelFont;
		public int m_cyLabel;
		public DrawText m_udtLabels;
		public DrawText m_udtLabelsInvert;
		public StringAlignment m_labelsAlignment;
		public StringAlignment m_labelsLineAlignment;
		public Point m_labelOffset;
		public Point m_labelOffsetUser;
		public FillMode m_lastFillMode;
		public Color m_lastColor;
		public Color m_lastAlternateColor;
		public HatchStyle m_lastPattern;
		public LineInfo m_lastLine;

		/// <summary>The back colour of the chart.</summary>
		public Color BackColor
		{
			// Read from m_chart on every call, so m_chart must be set first; nothing is cached.
			get { return m_chart.BackColor; }
		}

		/// <summary>The colour inside the plot area.</summary>
		public Color InsideColor
		{
			// Also read from m_chart on every call, using its PlotAreaColor.
			get { return m_chart.PlotAreaColor; }
		}

		public bool IsFlag(AttributesFlags flag)
		{
			// Delegates to m_scaleInfo, which must be set before this is called.
			return m_scaleInfo.IsFlag(flag);
		}

		public bool IsStyle(ChartStyles style)
		{
			// Delegates to m_scaleInfo in the same way.
			return m_scaleInfo.IsStyle(style);
		}

		public bool IsMulti(MultiFlag flag)
		{
			// True when any bit of flag is in m_multiMask; with a combined argument A | B, a mask
			// holding only A already returns true.
			return (m_multiMask & flag) != 0;
		}

		/// <summary>
		/// The members from here on hold no logic in this class; an implementation supplies each
		/// one.
		/// </summary>
		public abstract void ApplyHighlight(HighlightState state);
		public abstract bool DimOrHighlight(int series, int point, bool inBetween);
		public abstract Color DimmedColor(Color baseColor);
		public abstract AttributesBase GetAttributes();
		public abstract void BeginLoop();
		public abstract void EndLoop(int advanceSeries, int advancePoint);
		public abstract void PaintCurrentPointLabel(Point point, bool previous);
		public abstract void PaintPointLabel(DrawText drawText, string text, Point point);
		public abstract string GetPointLabelFromEvent(Axis axis, string text, int series, int point);
		public abstract string GetAxisLabelFromEvent(Axis axis, string text);
		public abstract int GetMarkerPos(int series, int point, out double value);
		public abstract void GetPointPos();
		/// <summary>
		/// Produces the PercLabelInfo that GetPercentageLabel later takes, so this call comes first
		/// for a run of percentage labels.
		/// </summary>
		public abstract void InitPercentageLabel(out PercLabelInfo pli);
		public abstract string GetPercentageLabel(PercLabelInfo pli, double percentage);
		public abstract void SelectSeriesPointUIObject(int series, int point);
		public abstract void SelectSeriesPointUIObject(int series, int point, bool inBetween);
		public abstract void SelectSeriesUIObject(int series);
		public abstract void SelectPointUIObject(int point);
		public abstract int SelectSeries(int series);
		public abstract bool SelectPoint(int series, int point, bool queryMouse);
		public abstract void CreateGDIObjects(bool ensureAttributes);
		public abstract Pen CreatePen(Line line, ElementColor elementColor);
		public abstract Pen CreatePenWithDimming(Line line, HighlightState highlight);
		public abstract Pen CreateBorderPen(Color color, BorderEffect effect, out bool hasBorder);
		public abstract void DrawMarker(int x, int y, int z);
		public abstract void DrawMarker(int x, int y, int z, int size);
		public abstract int GetReqSeries(int series);
		public abstract Color WallColor { get; }
		public abstract Color FloorColor { get; }
		public abstract bool DetectCheck();
		public abstract void ResetDetect();
	}

	/// <summary>The state kept while percentage labels are formatted.</summary>
	public sealed class PercLabelInfo
	{
		/// <summary>
		/// None of these fields is initialised in this class; each holds null or zero until set.
		/// </summary>
		public System.Text.StringBuilder m_sb;
		public string m_sFormat;
		public ILabelCollection m_pLabel;
		public int m_nLabelCount;
		public Size m_szSizeLabel;
	}
}
