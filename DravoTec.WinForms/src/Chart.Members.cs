// The part of Chart that its other files call and do not hold: sub-objects, ambient services and export/import.
using System;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Imaging;
using System.Globalization;
using System.IO;
using System.Text;
using System.Runtime.Serialization;
using DravoTec.WinForms.Internal;
using DravoTec.WinForms.Internal.Highlight;

namespace DravoTec.WinForms
{
	public partial class Chart
	{
		/// <summary>
		/// The scale and layout state of the last paint; ScaleInfo, IAmbient.ScaleInfo, PlotArea
		/// and SolveAttach all read it.
		/// </summary>
		internal ChartRenderContext renderContext;
		internal MarkerPainter activePainter;
		/// <summary>
		/// How deeply BeginUpdate calls are nested; only the outermost pair changes
		/// frame.IgnoreLayout and repaints.
		/// </summary>
		private int updateDepth;
		/// <summary>
		/// Set by IDataAmbient.DataChanged and cleared only through the Dirty setter.
		/// </summary>
		private bool dirty;
		private string toolTipFormat = "%s %l: %v";
		/// <summary>
		/// Null means Culture follows the current culture at each read.
		/// </summary>
		private CultureInfo culture;

		// ---- sub-objects ----

		[Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public DataValues Data
		{
			get { return dataValues; }
		}

		[DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
		public GlobalAttributes AllSeries
		{
			get { return globalAttributes; }
		}

		[DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
		public SeriesAttributesCollection Series
		{
			get
			{
				// As on a load (Chart.Serialization.cs), the collection holds one entry per series of the data.
				if (seriesAttributes == null)
					seriesAttributes = new SeriesAttributesCollection(this);
				// The sync runs on every read, not only the first, so the collection follows the
				// data's series count; GetSeries and MarkerToPixel go through this getter too and
				// pay the sync each time.
				seriesAttributes.SyncWithData(dataValues);
				return seriesAttributes;
			}
		}

		[DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
		public PointAttributesCollection Points
		{
			get
			{
				// Like the other lazily built members, the collection comes into being on its
				// first read.
				if (pointAttributes == null)
					pointAttributes = new PointAttributesCollection(this);
				return pointAttributes;
			}
		}

		[DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
		public ConditionalAttributesCollection ConditionalAttributes
		{
			get
			{
				// Built over Points, so reading ConditionalAttributes also creates the points
				// collection.
				if (conditionalAttributes == null)
					conditionalAttributes = new ConditionalAttributesCollection(this, Points);
				return conditionalAttributes;
			}
		}

		[DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
		public TitleCollection Titles
		{
			get
			{
				if (titleCollection == null)
					titleCollection = new TitleCollection(this);
				return titleCollection;
			}
		}

		/// <summary>The margins around the plot area; -1 lets the chart compute one.</summary>
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
		public Margins PlotAreaMargin
		{
			get { return chartMargins; }
		}

		[DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
		public PaneCollection Panes
		{
			get { return panes; }
		}

		/// <summary>The first pane, which the main axes belong to.</summary>
		[Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public Pane MainPane
		{
			// AxesY, AxisY, AxisY2 and PlotAreaBackground all go through this same first pane.
			get { return panes[0]; }
		}

		[DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
		public AxisXCollection AxesX
		{
			get { return axesX; }
		}

		[DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
		public AxisYCollection AxesY
		{
			get { return panes[0].Axes; }
		}

		[DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
		public AxisX AxisX
		{
			get { return axesX[0]; }
		}

		[DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
		public AxisY AxisY
		{
			get { return panes[0].Axes[0]; }
		}

		[DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
		public AxisY AxisY2
		{
			get
			{
				AxisYCollection axes = panes[0].Axes;
				// Merely reading AxisY2, a designer's read included, adds a second Y axis when the
				// main pane has fewer than two.
				if (axes.Count < 2)
					axes.Add(new AxisY());
				return axes[1];
			}
		}

		[DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
		public LegendBox LegendBox
		{
			get
			{
				if (legendBox == null)
				{
					legendBox = new LegendBox(this);
					// The bar joins the frame on first read, so from then on it takes part in the
					// frame's layout.
					AddDockableBar(legendBox);
				}
				return legendBox;
			}
		}

		[DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
		public DataGrid DataGrid
		{
			get
			{
				if (dataGrid == null)
				{
					dataGrid = new DataGrid(this);
					AddDockableBar(dataGrid);
				}
				return dataGrid;
			}
		}

		[DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
		public ToolBar ToolBar
		{
			get
			{
				if (toolBar == null)
				{
					toolBar = new ToolBar();
					// Linking reads Commands, which creates the command set if it does not exist
					// yet.
					BarVisibilityHelper.LinkBar(Commands, toolBar, false, false);
					AddDockableBar(toolBar);
				}
				return toolBar;
			}
		}

		[DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
		public ToolBar MenuBar
		{
			get
			{
				if (secondaryToolBar == null)
				{
					secondaryToolBar = new ToolBar();
					BarVisibilityHelper.LinkBar(Commands, secondaryToolBar, true, false);
					AddDockableBar(secondaryToolBar);
				}
				return secondaryToolBar;
			}
		}

		[DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
		public CommandCollection Commands
		{
			get
			{
				// InitializeCommands is expected to fill the commands field that this getter
				// returns.
				if (commands == null)
					InitializeCommands(true, false, false);
				return commands;
			}
		}

		[DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
		public ExtensionCollection Extensions
		{
			get
			{
				if (extensionCollection == null)
					extensionCollection = new ExtensionCollection(this);
				return extensionCollection;
			}
		}

		[Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public Printer Printer
		{
			get
			{
				if (printer == null)
					printer = new Printer(this);
				return printer;
			}
		}

		[DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
		public PersonalizeAttributes Personalize
		{
			get { return personalizeAttributes; }
		}

		[DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
		public Attributes3D View3D
		{
			get { return attributes3D; }
		}

		[DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
		public HighlightAttributes Highlight
		{
			get { return highlightAttributes; }
		}

		[DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
		public RandomData RandomData
		{
			get
			{
				if (randomData == null)
				{
					randomData = new RandomData();
					// The generator is attached to the chart's values once, when it is created.
					randomData.Attach(dataValues);
				}
				return randomData;
			}
		}

		/// <summary>How the chart's data is fed and scrolled in real time.</summary>
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
		public RealTimeSettings RealTime
		{
			get { return dataValues.RealTime; }
		}

		[DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
		public DataSourceSettings DataSourceSettings
		{
			get
			{
				if (dataSourceSettings == null)
					dataSourceSettings = new DataSourceSettings(this);
				return dataSourceSettings;
			}
		}

		/// <summary>The object the chart reads its data from.</summary>
		[DefaultValue(null)]
		public object DataSource
		{
			// Reading does not create the settings; setting goes through the DataSourceSettings
			// getter, which does.
			get { return dataSourceSettings == null ? null : dataSourceSettings.DataSource; }
			set { DataSourceSettings.DataSource = value; }
		}

		[Browsable(false)]
		public IAdornment Border
		{
			// Null while there is no frame; the setter delegates to SetBorder.
			get { return frame == null ? null : frame.Border; }
			set { SetBorder(value); }
		}

		[Browsable(false)]
		public IAdornment Background
		{
			get { return frame == null ? null : frame.Background; }
			set { SetBackground(value); }
		}

		[Browsable(false)]
		public IAdornment PlotAreaBackground
		{
			get { return panes[0].Background; }
			set { panes[0].Background = value; }
		}

		public Color PlotAreaColor
		{
			// The value is held by an ambient holder; setting it repaints.
			get { return plotAreaColorAmbient.Get(this); }
			set { plotAreaColorAmbient.Set(value); InvalidateComponents(RepaintFlags.Paint); }
		}

		public Color PageColor
		{
			get { return pageColor; }
			set { pageColor = value; InvalidateComponents(RepaintFlags.Paint); }
		}

		public AxesStyle AxesStyle
		{
			get { return axesStyle; }
			set { axesStyle = value; InvalidateComponents(RepaintFlags.Axes | RepaintFlags.Layout | RepaintFlags.Paint); }
		}

		/// <summary>The name of the chart's palette.</summary>
		public string Palette
		{
			get { return palette.Name; }
			// A new palette is built from the name; the legend is repainted too, as it shows the
			// palette's colours.
			set { palette = new Internal.Palette(value); InvalidateComponents(RepaintFlags.Paint | RepaintFlags.Legend); }
		}

		/// <summary>The culture used to format values; by default the current culture.</summary>
		[Browsable(false)]
		public CultureInfo Culture
		{
			get { return culture ?? CultureInfo.CurrentCulture; }
			set { culture = value; InvalidateComponents(RepaintFlags.Axes | RepaintFlags.Paint); }
		}

		// ---- styles ----

		public bool ToolTips
		{
			get { return HasChartStyle(ChartStyles.ToolTips); }
			set { ApplyChartStyle(ChartStyles.ToolTips, value); }
		}

		public bool ContextMenus
		{
			get { return contextMenus; }
			set { contextMenus = value; }
		}
		private bool contextMenus = true;

		public bool Zoom
		{
			get { return zoom; }
			set
			{
				zoom = value;
				// Turning zoom on only stores the flag; turning it off unzooms every axis and
				// repaints at once.
				if (!value)
				{
					foreach (Axis axis in GetAllAxes(true))
						axis.ZoomOff();
					InvalidateComponents(RepaintFlags.Axes | RepaintFlags.Recalculate | RepaintFlags.Paint);
				}
			}
		}
		private bool zoom;

		public bool Crosshairs { get; set; }

		[DefaultValue("%s %l: %v")]
		public string ToolTipFormat
		{
			get { return toolTipFormat; }
			set { toolTipFormat = value; }
		}

		/// <summary>True once the chart's data changed since it was last cleared.</summary>
		[Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public bool Dirty
		{
			get { return dirty; }
			set { dirty = value; }
		}

		/// <summary>What the user may change, drag included.</summary>
		[DefaultValue(AllowChanges.Default)]
		public AllowChanges AllowChanges
		{
			get { return allowChanges; }
			set { allowChanges = value; }
		}

		/// <summary>Whether the user may drag the chart's items (a bit of AllowChanges).</summary>
		[Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public bool AllowDrag
		{
			get { return (allowChanges & AllowChanges.AllowDrag) != 0; }
			// Only the AllowDrag bit changes; the other AllowChanges bits are kept.
			set { allowChanges = value ? allowChanges | AllowChanges.AllowDrag : allowChanges & ~AllowChanges.AllowDrag; }
		}

		/// <summary>What Export and Import write and read.</summary>
		public FileContents FileContents
		{
			get { return fileContentsValue; }
			set { fileContentsValue = value; }
		}

		/// <summary>What a template (FileFormat.BinaryTemplate) holds.</summary>
		public FileContents TemplateContents
		{
			get { return templateFileContents; }
			set { templateFileContents = value; }
		}

		/// <summary>Whether the user may scroll the plot (ChartStyles.AllowScroll).</summary>
		[Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public bool Scrollable
		{
			get { return (ExtraStyle & ChartStyles.AllowScroll) != 0; }
			// The same single-bit update as AllowDrag, applied to ExtraStyle.
			set { ExtraStyle = value ? ExtraStyle | ChartStyles.AllowScroll : ExtraStyle & ~ChartStyles.AllowScroll; }
		}

		/// <summary>The mask's macros (%s, %l, %v, ...) filled in for a point, or for the gap before it.</summary>
		public string ExpandMacros(string mask, int series, int point, bool inPoint)
		{
			// inPoint picks HitType.Point for the point itself, HitType.Between for the gap before
			// it.
			return GetInfoString(mask, inPoint ? HitType.Point : HitType.Between, series, point, GetInfoStringFlag.None);
		}

		/// <summary>The pixel of a point's marker in the last layout: its X (or index) and value on the series' axes.</summary>
		public Point MarkerToPixel(int series, int point)
		{
			// A series out of range, -1 for example, falls back to the main axes, as does a series
			// whose axis is null.
			SeriesAttributes attributes = series >= 0 && series < Series.Count ? Series[series] : null;
			Axis axisX = attributes != null && attributes.AxisX != null ? attributes.AxisX : AxisX;
			Axis axisY = attributes != null && attributes.AxisY != null ? attributes.AxisY : AxisY;
			// Without X values the point index is the X value: point 3 is placed at 3 on the X
			// axis.
			double x = dataValues.X.HasData ? dataValues.X[series, point] : point;
			return new Point(axisX.ValueToPixel(x), axisY.ValueToPixel(dataValues[series, point]));
		}

		/// <summary>Draws the chart into r of g, for the printer when styles has Print.</summary>
		public new void Paint(Graphics g, Rectangle r, PaintStyles styles)
		{
			// Only the Print bit of styles is used; it selects the printing layout.
			PaintTo(g, r, (styles & PaintStyles.Print) != 0);
		}

		internal ScaleInfoBase ScaleInfo
		{
			get { return renderContext; }
		}

		internal AttributesBase GlobalAttributes
		{
			get { return globalAttributes.Attributes; }
		}

		// ---- updates ----

		public void BeginUpdate()
		{
			// The frame lays nothing out while the chart is updated (printing lowers this again for its own layout).
			if (updateDepth++ == 0)
				frame.IgnoreLayout++;
			// Set on every call, but cleared only by the outermost EndUpdate or by CancelUpdate.
			stateFlags |= ChartState.RepaintSuspended;
		}

		public void EndUpdate()
		{
			// An EndUpdate with no open BeginUpdate does nothing. With Begin, Begin, End, End only
			// the second End restores layout and repaints with recalculation, layout and paint.
			if (updateDepth > 0 && --updateDepth == 0)
			{
				frame.IgnoreLayout--;
				stateFlags &= ~ChartState.RepaintSuspended;
				InvalidateComponents(RepaintFlags.Recalculate | RepaintFlags.Layout | RepaintFlags.Paint);
			}
		}

		internal void CancelUpdate()
		{
			// The depth was counted once into IgnoreLayout, so it is taken back once however deep
			// the nesting was.
			if (updateDepth > 0)
				frame.IgnoreLayout--;
			updateDepth = 0;
			stateFlags &= ~ChartState.RepaintSuspended;
			// The frame, laid out for a page meanwhile, is laid out for the screen again.
			using (IGraphicsEx gfx = CreateGraphicsEx())
				RecalcLayoutPass(gfx, false);
		}

		public void ZoomToPercentage(int percent)
		{
			foreach (Axis axis in GetAllAxes(true))
			{
				// 100 percent or less unzooms the axis.
				if (percent <= 100)
				{
					axis.ZoomOff();
					continue;
				}
				double min, max;
				axis.GetScaleBounds(out min, out max, false);
				// Keeps the lower bound and shrinks the span: an axis from 0 to 50 at 200 percent
				// shows 0 to 25.
				double span = (max - min) * 100.0 / percent;
				axis.Zoom(min, min + span);
			}
			InvalidateComponents(RepaintFlags.Axes | RepaintFlags.Recalculate | RepaintFlags.Paint);
		}

		public void RecalculateScale()
		{
			dataValues.RecalculateScale();
		}

		internal SeriesAttributes GetSeries(int index)
		{
			return Series[index];
		}

		internal string GetStringFromTable(string key)
		{
			return LookupString(key);
		}

		internal void PrepareGraphics(IGraphicsEx graphics)
		{
			// Every graphics object handed out is set to the chart's antialiasing flags.
			graphics.Smooth = antialiasingFlags;
		}

		internal Color GetElementColor(ElementColor element)
		{
			return palette.GetElementColor(element);
		}

		internal Color GetPaletteColor(int index)
		{
			return palette.GetSeriesColor(index);
		}

		internal void StartSession()
		{
			InternalInit();
			// After InternalInit the data is asked for a recalculating repaint.
			dataValues.RequestRepaint(RepaintFlags.Recalculate);
		}

		public void SetMessageText(string key, string value)
		{
			if (propertyTable == null)
				propertyTable = new System.Collections.Hashtable();
			// The table is created on first use; a key set again replaces its earlier text.
			propertyTable[key] = value;
		}

		// ---- export and import ----

		/// <summary>Writes the chart to a stream in the given format.</summary>
		public void ExportToStream(FileFormat format, Stream stream)
		{
			switch (format)
			{
				case FileFormat.Binary:
				case FileFormat.BinaryTemplate:
				{
					BinarySerializer serializer = new BinarySerializer(stream);
					IPersistBase persist = serializer;
					// A template writes the TemplateContents selection, a plain binary file the
					// FileContents selection.
					persist.FileContents = (int)(format == FileFormat.BinaryTemplate ? templateFileContents : fileContentsValue);
					// Serialize ends the write and disposes the serializer.
					((IPersistable)this).Serialize(true, persist);
					break;
				}
				case FileFormat.Xml:
				{
					// The invariant culture makes numbers read back the same whatever the
					// machine's culture; XML always uses FileContents.
					XmlPersistWriter writer = new XmlPersistWriter(stream, CultureInfo.InvariantCulture, PersFlags.Write);
					((IPersistBase)writer).FileContents = (int)fileContentsValue;
					((IPersistable)this).Serialize(true, writer);
					break;
				}
				case FileFormat.Text:
					// UTF-16 little-endian without a byte order mark; ReadText reads it back as
					// UTF-16 little-endian.
					WriteText(stream, new UnicodeEncoding(false, false));
					break;
				case FileFormat.Bitmap:
					using (Bitmap bitmap = CreateBitmap(null))
						bitmap.Save(stream, ImageFormat.Png);
					break;
				case FileFormat.Metafile:
					// The metafile is written into the stream as it is drawn, so only the object
					// is disposed here.
					CreateMetafile(stream).Dispose();
					break;
			}
		}

		/// <summary>Reads the chart from a stream written by ExportToStream.</summary>
		public void Import(FileFormat format, Stream stream)
		{
			IPersistBase persist;
			switch (format)
			{
				case FileFormat.Binary:
				case FileFormat.BinaryTemplate:
					persist = new BinaryPersistReader(stream);
					persist.FileContents = (int)(format == FileFormat.BinaryTemplate ? templateFileContents : fileContentsValue);
					break;
				case FileFormat.Xml:
					persist = new XmlPersistReader(stream, this, CultureInfo.InvariantCulture);
					persist.FileContents = (int)fileContentsValue;
					break;
				case FileFormat.Text:
					// Text bypasses Serialize: the values go through the data provider path, and
					// the chart is fully repainted.
					ReadText(stream);
					InvalidateComponents(RepaintFlags.Full);
					return;
				// Bitmap and Metafile exports cannot be read back; they end here with any other
				// format.
				default:
					throw new ArgumentException(GetResourceString("ErrRead"), "format");
			}
			// Serialize ends the read: it disposes the reader and runs OnDeserialization.
			((IPersistable)this).Serialize(false, persist);
		}

		/// <summary>Reads the chart from a file.</summary>
		public void Import(FileFormat format, string fileName)
		{
			// The file is opened read-only and closed once the import returns or throws.
			using (FileStream stream = File.OpenRead(fileName))
				Import(format, stream);
		}

		/// <summary>Reads the chart from a stream in its own (binary) format.</summary>
		public void Import(Stream stream)
		{
			Import(FileFormat.Binary, stream);
		}

		/// <summary>Writes the chart to a file.</summary>
		public void Export(FileFormat format, string fileName)
		{
			// File.Create replaces an existing file's contents.
			using (FileStream stream = File.Create(fileName))
				ExportToStream(format, stream);
		}

		/// <summary>Writes the chart to a stream in its own (binary) format.</summary>
		public void Export(Stream stream)
		{
			ExportToStream(FileFormat.Binary, stream);
		}

		/// <summary>Writes the chart's values as tab-separated text, one line per point.</summary>
		internal void WriteText(Stream stream, Encoding encoding)
		{
			// The X values are written as well only when the data has X values.
			dataValues.ExportValues(stream, encoding, dataValues.X.HasData);
		}

		/// <summary>Reads tab-separated values written by WriteText.</summary>
		private void ReadText(Stream stream)
		{
			// The chart reads through DataSourceSettings, so the text replaces the data the chart
			// had.
			DataProviders.TextProvider provider = new DataProviders.TextProvider(new StreamReader(stream, Encoding.Unicode));
			((IDataAmbient)this).ReadFromDataProvider(provider);
		}

		/// <summary>Draws the chart into a bitmap of the export size (or the control's size).</summary>
		internal Bitmap CreateBitmap(Stream stream)
		{
			Size size = exportImageSize.IsEmpty ? Size : exportImageSize;
			// Each side is at least one pixel, so a control of 0 by 120 still gives a 1 by 120
			// bitmap.
			Bitmap bitmap = new Bitmap(Math.Max(size.Width, 1), Math.Max(size.Height, 1));
			using (Graphics g = Graphics.FromImage(bitmap))
				PaintTo(g, new Rectangle(Point.Empty, bitmap.Size), false);
			// With a stream the PNG is written as well; the bitmap is returned either way and the
			// caller disposes it.
			if (stream != null)
				bitmap.Save(stream, ImageFormat.Png);
			return bitmap;
		}

		/// <summary>Draws the chart into a metafile.</summary>
		internal Metafile CreateMetafile(Stream stream)
		{
			Size size = exportImageSize.IsEmpty ? Size : exportImageSize;
			using (Graphics reference = CreateGraphics())
			{
				// The control's device context is the metafile's reference device; it is released
				// in finally even when creating the metafile throws.
				IntPtr hdc = reference.GetHdc();
				Metafile metafile;
				try
				{
					Rectangle frameRect = new Rectangle(0, 0, Math.Max(size.Width, 1), Math.Max(size.Height, 1));
					metafile = stream != null
						? new Metafile(stream, hdc, frameRect, MetafileFrameUnit.Pixel)
						: new Metafile(hdc, frameRect, MetafileFrameUnit.Pixel);
				}
				finally
				{
					reference.ReleaseHdc(hdc);
				}
				using (Graphics g = Graphics.FromImage(metafile))
					PaintTo(g, new Rectangle(Point.Empty, size), true);
				return metafile;
			}
		}

		/// <summary>Paints the whole chart, frame and bars included, into bounds of g.</summary>
		internal void PaintTo(Graphics g, Rectangle bounds, bool printing)
		{
			using (GraphicsEx gx = new GraphicsEx(g, false))
			{
				// The frame paints its bars and shrinks bounds to the area left over; the scale is
				// then computed for that smaller area, so the order of these calls matters.
				PaintBar paintBar = frame.PaintInClient(gx, ref bounds, PaintBar.All);
				((IAmbient)this).UpdateScaleInfo(gx, printing, bounds);
				BeginPaintBar(paintBar | PaintBar.PaintAxis | PaintBar.PaintBorder, gx);
			}
		}

		internal Image a(Stream stream)
		{
			// Like CreateBitmap, writes PNG data when a stream is given.
			return CreateBitmap(stream);
		}

		internal Image b(Stream stream)
		{
			// Same as a: a bitmap of the export size, written as PNG when a stream is given.
			return CreateBitmap(stream);
		}

		/// <summary>Repaints the whole chart after its licence state changed.</summary>
		internal void bo()
		{
			InvalidateComponents(RepaintFlags.Full);
		}

		// ---- IAmbient ----

		bool IAmbient.DesignMode { get { return IsDesignMode; } }
		/// <summary>
		/// False while the extension collection has never been created.
		/// </summary>
		bool IAmbient.HasExtensions { get { return extensionCollection != null && extensionCollection.Count != 0; } }
		CultureInfo IAmbient.Culture { get { return Culture; } }
		ScaleInfoBase IAmbient.ScaleInfo { get { return renderContext; } }
		AttributesBase IAmbient.GlobalAttributes { get { return globalAttributes.Attributes; } }
		IHighlightManager IAmbient.HighlightManager { get { return highlightAttributes; } }
		/// <summary>
		/// True only while a URL handler is attached.
		/// </summary>
		bool IAmbient.HasEvent { get { return processUrlHandler != null; } }
		bool IAmbient.RightToLeft { get { return RightToLeft == System.Windows.Forms.RightToLeft.Yes; } }
		ILegendItemCollection[] IAmbient.LegendBoxItems { get { return GetLegendItemCollections(); } }
		string IAmbient.GetStringFromTable(string key) { return GetStringFromTable(key); }
		Color IAmbient.GetDefaultSeriesColor(int index) { return palette.GetSeriesColor(index); }
		Color IAmbient.GetPaletteColor(int index) { return GetPaletteColor(index); }
		Command IAmbient.GetCommand(CommandId id) { return Commands[id]; }
		void IAmbient.InvalidateComponents(RepaintFlags flags) { InvalidateComponents(flags); }
		void IAmbient.Repaint(RepaintFlags flags) { InvalidateComponents(flags); }
		void IAmbient.AfterUserChange() { RaiseChangedByUser(); }
		/// <summary>
		/// Dropping the cached legend lists makes GetLegendItemCollections rebuild them on the next
		/// read.
		/// </summary>
		void IAmbient.ReloadLegendBox() { legendItemCollections = null; InvalidateComponents(RepaintFlags.Legend); }
		void IAmbient.PrepareGraphics(IGraphicsEx graphics) { PrepareGraphics(graphics); }

		void IAmbient.ReplaceAxis(Axis oldAxis, Axis newAxis)
		{
			// The new axis is cast to the kind of the axis it replaces, so an X axis must be
			// replaced by an X axis and a Y axis by a Y axis, or the cast throws.
			foreach (SeriesAttributes series in Series)
			{
				if (series.AxisY == oldAxis)
					series.AxisY = (AxisY)newAxis;
				if (series.AxisX == oldAxis)
					series.AxisX = (AxisX)newAxis;
			}
			InvalidateComponents(RepaintFlags.Axes | RepaintFlags.Recalculate | RepaintFlags.Paint);
		}

		void IAmbient.GetSeriesAxes(int series, out AxisX axisX, out AxisY axisY)
		{
			// An out-of-range series, or no series collection yet, uses the global attributes; a
			// null axis falls back to the main one.
			SeriesAttributes attributes = seriesAttributes != null && series >= 0 && series < seriesAttributes.Count ? seriesAttributes[series] : globalAttributes;
			axisX = attributes.AxisX ?? AxisX;
			axisY = attributes.AxisY ?? AxisY;
		}

		void IAmbient.UpdateScaleInfo(IGraphicsEx graphics, bool printing, Rectangle bounds)
		{
			renderContext.Update(graphics, printing, bounds);
		}

		private ILegendItemCollection[] GetLegendItemCollections()
		{
			// Built once, with the series first, then every axis, then the conditional attributes
			// if they exist; DataSizeChanged and ReloadLegendBox clear the cache.
			if (legendItemCollections == null)
			{
				System.Collections.Generic.List<ILegendItemCollection> items = new System.Collections.Generic.List<ILegendItemCollection>();
				items.Add(Series);
				foreach (Axis axis in GetAllAxes(true))
					items.Add(axis);
				if (conditionalAttributes != null)
					items.Add(conditionalAttributes);
				legendItemCollections = items.ToArray();
			}
			return legendItemCollections;
		}

		// ---- IDataAmbient ----

		SeriesAttributesCollection IDataAmbient.GetSeriesAttributes(IData data) { return Series; }
		ILabelCollection IDataAmbient.GetValuesLegend(IData data, bool create) { return AxisX.Labels; }
		/// <summary>
		/// Only auto-scaled axes are reset; fixed scales stay as set.
		/// </summary>
		void IDataAmbient.ResetAxesScale() { foreach (Axis axis in GetAllAxes(true)) if (axis.AutoScale) axis.ResetScale(); }
		void IDataAmbient.AdjustAxesScale() { InvalidateComponents(RepaintFlags.Axes | RepaintFlags.Recalculate); }
		/// <summary>
		/// A change of size clears the legend cache but does not set dirty; a change of values
		/// (next line) does set it.
		/// </summary>
		void IDataAmbient.DataSizeChanged(IData data) { legendItemCollections = null; InvalidateComponents(RepaintFlags.DataChanged | RepaintFlags.Recalculate | RepaintFlags.Legend | RepaintFlags.Paint); }
		void IDataAmbient.DataChanged(IData data) { dirty = true; InvalidateComponents(RepaintFlags.DataChanged | RepaintFlags.Recalculate | RepaintFlags.Paint); }
		/// <summary>
		/// The render context keeps the data it computes scales from.
		/// </summary>
		void IDataAmbient.SetData(IData data) { renderContext.m_data = data; }
		void IDataAmbient.ChangeDataSourceAtDesignTime() { ApplyDataSource(); }

		void IDataAmbient.ReadFromDataProvider(IDataProvider provider)
		{
			DataSourceSettings settings = DataSourceSettings;
			((IAssignDataProvider)settings).DataProvider = provider;
			// The provider must be assigned first, since UpdateChart reads the chart's data from
			// it.
			settings.UpdateChart();
		}

		bool IDataAmbient.FitNewValue(Axis axis, int series, int point, double value)
		{
			// Whether the value fits is left to the axis alone.
			return axis.IncludeValue(value);
		}

		bool IDataAmbient.IsSeriesVisible(int series)
		{
			// A series without attributes counts as visible.
			return seriesAttributes == null || series >= seriesAttributes.Count || seriesAttributes[series].Visible;
		}

		bool IDataAmbient.IsSeriesStacked(int series)
		{
			// A series beyond the collection uses the global Stacked setting.
			SeriesAttributes attributes = seriesAttributes != null && series < seriesAttributes.Count ? seriesAttributes[series] : globalAttributes;
			return attributes.Stacked;
		}

		void IDataAmbient.RemoveSeriesAttributes(int series)
		{
			// A series out of range is ignored.
			if (seriesAttributes != null && series < seriesAttributes.Count)
				seriesAttributes.RemoveAt(series);
		}

		// ---- IFrameClient, IDualData, ILinkHost, IChartComponent ----

		private bool hasUrls;

		void IFrameClient.GetAdornmentInfo(ref AdornmentInfo info)
		{
			info.host = this;
			info.clrBack = BackColor;
			// An empty page colour paints the outside area in the back colour.
			info.clrExternal = pageColor.IsEmpty ? BackColor : pageColor;
		}

		void IFrameClient.PaintClient(PaintBar paint, IGraphicsEx gx, ref Rectangle r)
		{
			BeginPaintBar(paint, gx);
		}

		DataValues IDualData.Data { get { return dataValues; } }
		/// <summary>
		/// Data is the live values; RawData is the stored snapshot.
		/// </summary>
		DataValues IDualData.RawData { get { return dataSnapshot; } }

		bool ILinkHost.HasUrls
		{
			get { return hasUrls; }
			set { hasUrls = value; }
		}

		int ILinkHost.GetExtensionIndex(object extension)
		{
			// -1 while no extensions exist.
			return extensionCollection == null ? -1 : extensionCollection.IndexOf(extension);
		}

		/// <summary>Replaces the chart's macros in a link by the values of the object it belongs to.</summary>
		string ILinkHost.ExpandMacros(string url, IUIObject owner)
		{
			// A null owner or link passes through unchanged.
			if (owner == null || url == null)
				return url;
			object series = owner.GetValue(UIValue.SeriesIndex);
			object point = owner.GetValue(UIValue.PointIndex);
			// An index the owner does not give as an int becomes -1.
			return GetInfoString(url, owner.HitType, series is int ? (int)series : -1, point is int ? (int)point : -1, GetInfoStringFlag.None);
		}

		/// <summary>
		/// Caption mouse events go through the chart's own mouse handling.
		/// </summary>
		void IChartComponent.CaptionDown(HitTestEventArgs e) { OnMouseDown(e); }
		void IChartComponent.CaptionMove(HitTestEventArgs e) { OnMouseMove(e); }
		void IChartComponent.CaptionUp(HitTestEventArgs e) { OnMouseUp(e); }
		void IChartComponent.CaptionClick(HitTestEventArgs e) { OnMouseClick(e); }
		void IChartComponent.CaptionDoubleClick(HitTestEventArgs e) { OnMouseDoubleClick(e); }

		// ---- IFrameAmbient ----

		void IFrameAmbient.UpdateMargin(RepaintFlags flags)
		{
			// Any margin change also relays out the frame.
			InvalidateComponents(flags | RepaintFlags.Layout);
		}

		void IFrameAmbient.GetMargins(ref Size outer, ref Size outerBorders)
		{
			// The chart adds no outer margins of its own.
			outer = Size.Empty;
			outerBorders = Size.Empty;
		}

		bool IFrameAmbient.IsSerializing
		{
			get { return IsSerializing; }
		}

		// ---- IAmbientDisplay ----

		Font IAmbientDisplay.AmbientFont { get { return Font; } }
		void IAmbientDisplay.Repaint() { InvalidateComponents(RepaintFlags.Paint); }
		Color IAmbientDisplay.GetElementColor(ElementColor element) { return GetElementColor(element); }
		/// <summary>
		/// Logical units are scaled to screen pixels by ScaleInfoBase.
		/// </summary>
		int IAmbientDisplay.LogicalToPhysical(int l) { return ScaleInfoBase.LogicalToScreen(l); }
		void IAmbientDisplay.RecalcLayout() { InvalidateComponents(RepaintFlags.Layout); }
	
		/// <summary>Text is always null (Chart.MouseEventsAndConditions.cs); the window is created with an empty caption, as Mono's window layer needs one.</summary>
		protected override System.Windows.Forms.CreateParams CreateParams
		{
			get
			{
				System.Windows.Forms.CreateParams cp = base.CreateParams;
				// Only a null caption is replaced; one that is already set passes through
				// unchanged.
				if (cp.Caption == null)
					cp.Caption = string.Empty;
				return cp;
			}
		}

		// ---- preferences and extension features ----

		/// <summary>
		/// A new chart's personalization options start at the values their persistence takes as
		/// defaults (Enabled and EnableRestore on, PersonalizeAttributes' XML serialization).
		/// </summary>
		void ConvertPreferences()
		{
			// Assigning replaces every other option flag, not just these two.
			personalizeAttributes.Flags = PersonalizeOptions.Enabled | PersonalizeOptions.EnableRestore;
		}

		/// <summary>
		/// An extension whose licence entry enables it: the reserved command ids are handed out
		/// again, the extensions set up their commands and the chart repaints, as asked.
		/// </summary>
		internal void EnableExtensionFeatures(bool resetCommands, bool initializeCommands, bool repaint)
		{
			// Nothing changes unless ShouldSerializeCommands is true; the reserved ids are freed
			// before the extensions add their commands, so they can take them again.
			if (ShouldSerializeCommands())
			{
				if (resetCommands)
					((ICommandCollection)commands).ResetReserved();
				if (initializeCommands && extensionCollection != null)
					extensionCollection.InitializeAllCommands(commands);
			}
			if (repaint)
				InvalidateComponents(RepaintFlags.Full);
		}

		// The services an extension (such as the annotations) asks of the chart that hosts it.
		Rectangle IContainerX.PlotArea
		{
			// The plot area of the last layout; it is empty until the chart has been laid out.
			get { return renderContext.m_rcChart; }
		}

		Color[] IContainerX.GetPaletteColors()
		{
			return palette.Colors;
		}

		IPersistBase IContainerX.CreateBinaryWriter(Stream stream)
		{
			// Each call gives a new writer, which the caller owns.
			return new BinarySerializer(stream);
		}

		IPersistBase IContainerX.CreateBinaryReader(Stream stream)
		{
			// A new reader each call, owned by the caller.
			return new BinaryPersistReader(stream);
		}

		/// <summary>
		/// FromLogical turns the pixel x, y into values of the main X and Y axes; FromRelative
		/// turns those values back into pixels. Fails while the plot area is not laid out.
		/// </summary>
		bool IContainerX.SolveAttach(AttachOperation operation, ref int x, ref int y, ref double valueX, ref double valueY)
		{
			// Before the first layout no pixel maps to a value, so the call reports failure and
			// leaves x, y and the values untouched.
			if (renderContext.m_rcChart.IsEmpty())
				return false;
			if (operation == AttachOperation.FromLogical)
			{
				// Only the main X and Y axes are used, whatever axes a series has.
				valueX = AxisX.PixelToValue(x);
				valueY = AxisY.PixelToValue(y);
			}
			else
			{
				x = AxisX.ValueToPixel(valueX);
				y = AxisY.ValueToPixel(valueY);
			}
			return true;
		}

		Font IContainerX.DefaultFont()
		{
			return Font;
		}

		void IContainerX.AddBar(IDockableBar bar, bool designMode)
		{
			frame.Add(bar, designMode);
			// PostAdd runs after Add, once the frame holds the bar.
			frame.PostAdd(bar);
		}

		void IContainerX.RemoveBar(IDockableBar bar)
		{
			((DockableFrameCore)frame).RemoveBar(bar);
		}

		CommandCollection IContainerX.Commands
		{
			// Reading creates the command set if it does not exist yet.
			get { return Commands; }
		}
}
}
