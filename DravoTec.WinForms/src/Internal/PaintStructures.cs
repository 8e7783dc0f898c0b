// Value types that carry painting state between the chart's frame, bars, adornments and axes.
using System;
using System.Drawing;

namespace DravoTec.WinForms.Internal
{
	/// <summary>What an adornment needs to draw itself for one element.</summary>
	public struct AdornmentInfo
	{
		public IAdornmentHost host;
		public Color clrBack;
		public Color clrExternal;
		public Point ptOffset;
		public DockBorder dockBorder;
		public IAdornment adornmentBack;
		public bool bNoBack;
		public bool bNoAdornment;
		public int nParam;
		public Rectangle rBack;
	}

	/// <summary>What a dockable bar or the frame paints with and where.</summary>
	public struct PaintInfo
	{
		public IGraphicsEx gx;
		public PaintBar paintBar;
		public Rectangle r;
		public Rectangle rAll;
		public Rectangle rClient;
		public Rectangle rMain;
		public IAdornment adornment;
		public IAdornment adornmentBack;
		public AdornmentInfo adornmentInfo;
	}

	/// <summary>The layout of one axis while it is measured and painted.</summary>
	public struct AxisPaintInfo
	{
		public IGraphicsEx gx;
		public bool is3D;
		public AxisPaint axisPaintRet;
		public bool bAxis2;
		public bool bHorz;
		public bool scrollBarVisible;
		public bool bEmbeddedScroll;
		public bool rightAligned;
		public bool useTwoLevels;
		public bool clipped;
		public bool hasLabels;
		public bool bFirstInGroup;
		public bool back;
		public int nGap;
		public int nSeparation;
		public int nTick;
		public int nWall;
		public int zAxis;
		public int nRectangleIndex;
		public int xyAxis;
		public int sizeTitle;
		public int iDir;
		public int labelPixels;
		public int lastLabelIndex;
		public int labelOffset;
		public int xGap, yGap;
		public int xAct, yAct;
		public int adjustedSize;
		public Size szLabel;
		public ILabelCollection pLabel;
		public double paintMin;
		public double gridOffset;
		public double dataOffset;
		public HighlightState highlightGridState;
		public Rectangle rcLabel;
		public StringAlignment alignment;
		public StringAlignment lineAlignment;
		public AxisSection axisSection;
	}
}

namespace DravoTec.WinForms.Internal
{
	/// <summary>Where commands are read from: the resource set, its command table stream and a reader over it.</summary>
	public struct CommandReadContext
	{
		public System.Resources.ResourceSet resources;
		public System.IO.MemoryStream stream;
		public System.IO.BinaryReader reader;
	}

	/// <summary>The scale of one pane: its plot bounds, depth and side-by-side slots and how many series it shows.</summary>
	public class PaneScaleInfo
	{
		public Rectangle bounds;
		public int depth;
		public int sideBySide;
		public int seriesCount;
	}

	/// <summary>The layout of one data-grid column: the padding around its text.</summary>
	public struct ColumnLayout
	{
		public int padding;
	}
}
