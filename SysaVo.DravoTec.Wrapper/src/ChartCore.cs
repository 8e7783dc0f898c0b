namespace SysaVo.DravoTec.Wrapper
{
	#region References

	using System;
	using System.Diagnostics;
	using System.Drawing;
	using System.Reflection;
	using System.Runtime.InteropServices;
	using System.Windows.Forms;

	using SysaVo.DravoTec.Wrapper.Attributes;
	using SysaVo.DravoTec.Wrapper.Base;
	using SysaVo.DravoTec.Wrapper.GalleryObj;
	using SysaVo.DravoTec.Wrapper.Internal;

	using V7 = global::DravoTec.WinForms;

	#endregion

	public abstract class ChartCore : UserControl, IWrapperObject<V7.Chart>
	{
		#region Private/Internal Fields

		/// <summary>
		/// Stores an underlying V7 chart.
		/// </summary>
		protected V7::Chart m_chart;

		#endregion

		#region Constructors / Destructors

		/// <summary>
		/// Constructor of this object.
		/// </summary>
		/// <param name="chart">Underlying DravoTec7 chart to be wrapped.</param>
		/// <param name="steal">Whether or not to steal chart's parent conttainer.</param>
		protected ChartCore(V7::Chart chart, bool steal)
		{
			// The wrapped chart is held for the lifetime of this control. Every property below
			// reads and writes it directly, so no settings are cached on the wrapper.
			m_chart = chart;

			// When stealing, this control takes the chart's place in its current container and
			// adopts its docking. The chart then becomes a child filling this control, so existing
			// layouts keep working.
			if (steal)
			{
				// The parent and dock must be copied from the chart before the chart is
				// reparented. After that, chart.Parent refers to this control.
				Parent = chart.Parent;
				Dock   = m_chart.Dock;

				// Reparenting removes the chart from its former container. Fill makes it track
				// this control's size.
				chart.Parent = this;
				chart.Dock   = DockStyle.Fill;
			}

			// Per point lines should be drawn in their own per point color.
			// This behavior cannot be said default in V7 version.
			chart.AllSeries.Border.UseForLines = true;
		}

		#endregion

		#region IWrapperObject<V7.Chart> Members

		/// <summary>
		/// Gets underlying V7 chart. This is understood as an escape hatch for advanced
		/// operation and should be handled with care when used.
		/// </summary>
		public V7.Chart DravoTec7Object
		{
			get { return m_chart; }
		}

		#endregion

		#region Hidden and Depreciated full support

		/// <summary>
		/// Magic value denoting don't care conditions for data points of Hi-Low Galleries.
		/// </summary>
		public const double Hidden = 1e+108;

		/// <summary>
		/// DravoTec6 API only.
		/// </summary>
		public bool AllowEdit
		{
			get { return !m_chart.DataGrid.ReadOnly; }
			set { m_chart.DataGrid.ReadOnly = !value; }
		}

		/// <summary>
		/// DravoTec6 API only.
		/// </summary>
		public bool AllowDrag
		{
			get
			{
				return m_chart.AllowDrag;
			}
			set
			{
				m_chart.AllowDrag = value;
			}
		}

		/// <summary>
		/// DravoTec6 API only.
		/// </summary>
		public int AngleX
		{
			get
			{
				return m_chart.View3D.AngleX;
			}
			set
			{
				m_chart.View3D.AngleX = value;
			}
		}

		/// <summary>
		/// DravoTec6 API only.
		/// </summary>
		public int AngleY
		{
			get
			{
				return m_chart.View3D.AngleY;
			}
			set
			{
				m_chart.View3D.AngleY = value;
			}
		}

		/// <summary>
		/// DravoTec6 API only.
		/// </summary>
		public AxesStyle AxesStyle
		{
			get
			{
				return EnumConverter<AxesStyle, V7.AxesStyle>.ConvertToWrapper(m_chart.AxesStyle);
			}
			set
			{
				m_chart.AxesStyle = EnumConverter<AxesStyle, V7.AxesStyle>.ConvertFromWrapper(value);
			}
		}

		/// <summary>
		/// DravoTec6 API only.
		/// </summary>
		public AxisCollection Axis
		{
			get
			{
				// A new wrapper is built on every read. Each of these accessor properties returns
				// an object bound to the live chart, not a snapshot of it.
				return (new AxisCollection(m_chart));
			}
		}

		/// <summary>
		/// DravoTec6 API only.
		/// </summary>
		public Axis AxisY
		{
			get
			{
				return new Axis(m_chart.AxisY, m_chart);
			}
		}

		/// <summary>
		/// DravoTec6 API only.
		/// </summary>
		public Axis AxisY2
		{
			get
			{
				return new Axis(m_chart.AxisY2, m_chart);
			}
		}

		/// <summary>
		/// DravoTec6 API only.
		/// </summary>
		public override Color BackColor
		{
			get
			{
				return m_chart.BackColor;
			}
			set
			{
				m_chart.BackColor = value;
			}
		}

		/// <summary>
		/// DravoTec6 API only.
		/// </summary>
		public SysaVo.DravoTec.Wrapper.Base.IAdornment BackObject
		{
			get
			{
				return Utils.GetBackground(m_chart.Background);
			}
			set
			{
				// The value must implement IBackAdornment, or the cast throws. Null clears the
				// background.
				m_chart.Background = value == null ? null : ((IBackAdornment)value).DravoTec7Background;
			}
		}

		/// <summary>
		/// DravoTec6 API only.
		/// </summary>
		public bool Border
		{
			get
			{
				return m_chart.AllSeries.Border.Visible;
			}
			set
			{
				m_chart.AllSeries.Border.Visible = value;
			}
		}

		/// <summary>
		/// DravoTec6 API only.
		/// </summary>
		public Color BorderColor
		{
			get
			{
				return m_chart.AllSeries.Border.Color;
			}
			set
			{
				m_chart.AllSeries.Border.Color = value;
			}
		}

		/// <summary>
		/// DravoTec6 API only.
		/// </summary>
		public BorderEffect BorderEffect
		{
			get
			{
				return EnumConverter<BorderEffect, V7.BorderEffect>.ConvertToWrapper(m_chart.AllSeries.Border.Effect);
			}
			set
			{
				m_chart.AllSeries.Border.Effect = EnumConverter<BorderEffect, V7.BorderEffect>.ConvertFromWrapper(value);
			}
		}

		/// <summary>
		/// DravoTec6 API only.
		/// </summary>
		public SysaVo.DravoTec.Wrapper.Base.IAdornment BorderObject
		{
			get
			{
				return Utils.GetBorder(m_chart.Border);
			}
			set
			{
				// A non-null value that is not an IBorderAdornment makes the cast throw. Null
				// clears the border.
				IBorderAdornment b = (IBorderAdornment)value;
				m_chart.Border = b == null ? null : b.DravoTec7Border;
			}
		}

		/// <summary>
		/// DravoTec6 API only.
		/// </summary>
		public int BottomGap
		{
			get
			{
				return m_chart.PlotAreaMargin.Bottom;
			}
			set
			{
				m_chart.PlotAreaMargin.Bottom = value;
			}
		}

		/// <summary>
		/// DravoTec6 API only.
		/// </summary>
		public bool Chart3D
		{
			get
			{
				return m_chart.View3D.Enabled;
			}
			set
			{
				m_chart.View3D.Enabled = value;
			}
		}

		/// <summary>
		/// DravoTec6 API only.
		/// </summary>
		public bool Cluster
		{
			get
			{
				return m_chart.View3D.Cluster;
			}
			set
			{
				m_chart.View3D.Cluster = value;
			}
		}

		/// <summary>
		/// DravoTec6 API only.
		/// </summary>
		public CommandBar Commands
		{
			get
			{
				return new CommandBar(m_chart.Commands);
			}
		}

		/// <summary>
		/// DravoTec6 API only.
		/// </summary>
		public ConditionalAttributesCollection ConditionalAttributes
		{
			get
			{
				return new ConditionalAttributesCollection(m_chart.ConditionalAttributes);
			}
		}

		/// <summary>
		/// DravoTec6 API only.
		/// </summary>
		public ConstantLineCollection ConstantLines
		{
			get
			{
				return new ConstantLineCollection(m_chart);
			}
		}

		/// <summary>
		/// DravoTec6 API only.
		/// </summary>
		public bool ContextMenus
		{
			get
			{
				return m_chart.ContextMenus;
			}
			set
			{
				m_chart.ContextMenus = value;
			}
		}

		/// <summary>
		/// DravoTec6 API only.
		/// </summary>
		public bool CrossHairs
		{
			get
			{
				return m_chart.Crosshairs;
			}
			set
			{
				m_chart.Crosshairs = value;
			}
		}

		/// <summary>
		/// DravoTec6 API only.
		/// </summary>
		public System.Globalization.CultureInfo Culture
		{
			get
			{
				return m_chart.Culture;
			}
			set
			{
				m_chart.Culture = value;
			}
		}

		/// <summary>
		/// DravoTec6 API only.
		/// </summary>
		public short CylSides
		{
			get
			{
				return Utils.GetCylSides(m_chart.AllSeries.BarShape);
			}
			set
			{
				m_chart.AllSeries.BarShape = Utils.ConvertCylSides(value);
			}
		}

		/// <summary>
		/// DravoTec6 API only.
		/// </summary>
		public bool DataEditor
		{
			get
			{
				return m_chart.DataGrid.Visible;
			}
			set
			{
				m_chart.DataGrid.Visible = value;
			}
		}

		/// <summary>
		/// DravoTec6 API only.
		/// </summary>
		public DataEditor DataEditorObj
		{
			get
			{
				return new DataEditor(m_chart.DataGrid);
			}
		}

		/// <summary>
		/// DravoTec6 API only.
		/// </summary>
		public object DataSource
		{
			get
			{
				return m_chart.DataSource;
			}
			set
			{
				m_chart.DataSource = value;
			}
		}

		/// <summary>
		/// DravoTec6 API only.
		/// </summary>
		public DataSourceSettings DataSourceSettings
		{
			get
			{
				return new DataSourceSettings(m_chart.DataSourceSettings);
			}
		}

		/// <summary>
		/// DravoTec6 API only.
		/// </summary>
		public DataStyle DataStyle
		{
			get
			{
				return EnumConverter<DataStyle, V7.DataSourceStyles>.ConvertToWrapper(m_chart.DataSourceSettings.Style);
			}
			set
			{
				m_chart.DataSourceSettings.Style = EnumConverter<DataStyle, V7.DataSourceStyles>.ConvertFromWrapper(value);
			}
		}

		/// <summary>
		/// DravoTec6 API only.
		/// </summary>
		public DataTypeCollection DataType
		{
			get
			{
				return new DataTypeCollection(m_chart.DataSourceSettings.Fields);
			}
		}

		/// <summary>
		/// DravoTec6 API only.
		/// </summary>
		public string DesignTimeData
		{
			get
			{
				return m_chart.RandomData.File;
			}
			set
			{
				m_chart.RandomData.File = value;
			}
		}

		/// <summary>
		/// DravoTec6 API only.
		/// </summary>
		public bool Dirty
		{
			get
			{
				return m_chart.Dirty;
			}
			set
			{
				m_chart.Dirty = value;
			}
		}

		/// <summary>
		/// DravoTec6 API only.
		/// </summary>
		public ExtensionManager Extensions
		{
			get
			{
				return new ExtensionManager(m_chart.Extensions);
			}
		}

		/// <summary>
		/// DravoTec6 API only.
		/// </summary>
		public System.Drawing.Font Font
		{
			get
			{
				return m_chart.Font;
			}
			set
			{
				m_chart.Font = value;
			}
		}

		/// <summary>
		/// DravoTec6 API only.
		/// </summary>
		public FileMask FileMask
		{
			get
			{
				return EnumConverter<FileMask, V7.FileContents>.ConvertToWrapper(m_chart.FileContents);
			}
			set
			{
				m_chart.FileContents = EnumConverter<FileMask, V7.FileContents>.ConvertFromWrapper(value);
			}
		}

		/// <summary>
		/// DravoTec6 API only.
		/// </summary>
		public Gallery Gallery
		{
			get
			{
				return EnumConverter<Gallery, V7.Gallery>.ConvertToWrapper(m_chart.AllSeries.Gallery);
			}
			set
			{
				m_chart.AllSeries.Gallery = EnumConverter<Gallery, V7.Gallery>.ConvertFromWrapper(value);
			}
		}

		/// <summary>
		/// DravoTec6 API only.
		/// </summary>
		[Export(ExportAttributeType.NoSerializable)]
		public object GalleryObj
		{
			get
			{
				// Matching is on the exact runtime type, so a subclass of one of the galleries
				// below falls through to the exception at the end.
				Type type = m_chart.GalleryAttributes.GetType();

				if (type == typeof(V7.Galleries.Area))
				{
					// The cast through object lets the gallery attributes be converted to a
					// concrete gallery class after the type check.
					return new SysaVo.DravoTec.Wrapper.GalleryObj.Area((V7.Galleries.Area)m_chart.GalleryAttributes);
				}

				if (type == typeof(V7.Galleries.Bar))
				{
					return new SysaVo.DravoTec.Wrapper.GalleryObj.Bar((V7.Galleries.Bar)m_chart.GalleryAttributes);
				}

				if (type == typeof(V7.Galleries.Bubble))
				{
					return new SysaVo.DravoTec.Wrapper.GalleryObj.Bubble((V7.Galleries.Bubble)m_chart.GalleryAttributes);
				}

				if (type == typeof(V7.Galleries.Curve))
				{
					return new SysaVo.DravoTec.Wrapper.GalleryObj.Curve((V7.Galleries.Curve)m_chart.GalleryAttributes);
				}

				if (type == typeof(V7.Galleries.HighLow))
				{
					return new SysaVo.DravoTec.Wrapper.GalleryObj.HiLow((V7.Galleries.HighLow)m_chart.GalleryAttributes);
				}

				if (type == typeof(V7.Galleries.Line))
				{
					return new SysaVo.DravoTec.Wrapper.GalleryObj.Line((V7.Galleries.Line)m_chart.GalleryAttributes);
				}

				if (type == typeof(V7.Galleries.Pareto))
				{
					return new SysaVo.DravoTec.Wrapper.GalleryObj.Pareto((V7.Galleries.Pareto)m_chart.GalleryAttributes);
				}

				if (type == typeof(V7.Galleries.Pie))
				{
					return new SysaVo.DravoTec.Wrapper.GalleryObj.Pie((V7.Galleries.Pie)m_chart.GalleryAttributes);
				}

				if (type == typeof(V7.Galleries.Pyramid))
				{
					return new SysaVo.DravoTec.Wrapper.GalleryObj.Pyramid((V7.Galleries.Pyramid)m_chart.GalleryAttributes);
				}

				if (type == typeof(V7.Galleries.Radar))
				{
					return new SysaVo.DravoTec.Wrapper.GalleryObj.Radar((V7.Galleries.Radar)m_chart.GalleryAttributes);
				}

				if (type == typeof(V7.Galleries.Scatter))
				{
					return new SysaVo.DravoTec.Wrapper.GalleryObj.Scatter((V7.Galleries.Scatter)m_chart.GalleryAttributes);
				}

				if (type == typeof(V7.Galleries.Surface))
				{
					return new SysaVo.DravoTec.Wrapper.GalleryObj.Surface((V7.Galleries.Surface)m_chart.GalleryAttributes);
				}

				// Any gallery type not listed above has no legacy wrapper object, so reading this
				// property throws instead of returning null.
				throw new NotImplementedException("The selected gallery does not have a wrapper.");
			}
			set
			{
				// Only objects implementing IBlindGalleryAttribute can hand their V7 attributes to
				// the chart. Null also fails this test and is rejected.
				if (value is IBlindGalleryAttribute == false)
				{
					throw new InvalidCastException("The selected gallery can not extract the underlying object.");
				}

				IBlindGalleryAttribute b = (IBlindGalleryAttribute)value;
				m_chart.GalleryAttributes = b.GalleryAttribute;
			}
		}

		/// <summary>
		/// DravoTec6 API only.
		/// </summary>
		public Rectangle Gaps
		{
			get
			{
				// Legacy gaps are packed into a Rectangle: X is the left margin, Y the top, Width
				// the right and Height the bottom. These fields are margins, not a size. For
				// example, margins 10, 20, 30 and 40 read back as Rectangle(10, 20, 30, 40).
				return new Rectangle(m_chart.PlotAreaMargin.Left, m_chart.PlotAreaMargin.Top,
					m_chart.PlotAreaMargin.Right, m_chart.PlotAreaMargin.Bottom);
			}
			set
			{
				// The setter uses the same packing as the getter, so Width and Height are written
				// as the right and bottom margins.
				m_chart.PlotAreaMargin.Left   = value.X;
				m_chart.PlotAreaMargin.Top    = value.Y;
				m_chart.PlotAreaMargin.Right  = value.Width;
				m_chart.PlotAreaMargin.Bottom = value.Height;
			}
		}

		/// <summary>
		/// DravoTec6 API only.
		/// </summary>
		public ChartGrid Grid
		{
			get
			{
				// Horizontal grid is reported when the major grid of any Y axis is visible.
				// Vertical grid is reported when the major grid of any X axis is visible. One
				// visible axis is enough to set the flag.
				ChartGrid ret = ChartGrid.None;

				foreach (V7.AxisY y in m_chart.AxesY)
				{
					if (y.Grids.Major.Visible)
					{
						ret |= ChartGrid.Horz;
					}
				}

				foreach (V7.AxisX x in m_chart.AxesX)
				{
					if (x.Grids.Major.Visible)
					{
						ret |= ChartGrid.Vert;
					}
				}

				return ret;
			}
			set
			{
				// Setting applies the flag to every axis of each direction, so per-axis
				// differences are lost after a set.
				foreach (V7.AxisY y in m_chart.AxesY)
				{
					y.Grids.Major.Visible = (value & ChartGrid.Horz) == ChartGrid.Horz;
				}

				foreach (V7.AxisX x in m_chart.AxesX)
				{
					x.Grids.Major.Visible = (value & ChartGrid.Vert) == ChartGrid.Vert;
				}
			}
		}

		/// <summary>
		/// DravoTec6 API only.
		/// </summary>
		public HighlightSettings Highlight
		{
			get
			{
				return new HighlightSettings(m_chart.Highlight);
			}
		}

		/// <summary>
		/// DravoTec6 API only.
		/// </summary>
		public ChartDataObj IniValue
		{
			// IniValue wraps the V7 YFrom data, while Value and XValue wrap Y and X.
			get { return new ChartDataObj(m_chart.Data.YFrom); }
		}

		/// <summary>
		/// DravoTec6 API only.
		/// </summary>
		public SysaVo.DravoTec.Wrapper.Base.IAdornment InsideBackObject
		{
			get
			{
				return Utils.GetBackground(m_chart.PlotAreaBackground);
			}
			set
			{
				// Unlike BackObject, this setter takes the adornment's generic V7 object, not a
				// background-specific one.
				m_chart.PlotAreaBackground = value == null ? null : value.DravoTec7Adornment;
			}
		}

		/// <summary>
		/// DravoTec6 API only.
		/// </summary>
		public Color InsideColor
		{
			get
			{
				return m_chart.PlotAreaColor;
			}
			set
			{
				m_chart.PlotAreaColor = value;
			}
		}

		/// <summary>
		/// DravoTec6 API only.
		/// </summary>
		public LabelList KeyLeg
		{
			get
			{
				return new LabelList(
					new AxisLabelList(m_chart.AxisX.KeyLabels)
				);
			}
		}

		/// <summary>
		/// DravoTec6 API only.
		/// </summary>
		public int LeftGap
		{
			get
			{
				return m_chart.PlotAreaMargin.Left;
			}
			set
			{
				m_chart.PlotAreaMargin.Left = value;
			}
		}

		/// <summary>
		/// DravoTec6 API only.
		/// </summary>
		public LabelList Legend
		{
			get
			{
				return new LabelList(
					new AxisLabelList(m_chart.AxisX.Labels)
				);
			}
		}

		/// <summary>
		/// DravoTec6 API only.
		/// </summary>
		public bool LegendBox
		{
			get
			{
				return m_chart.LegendBox.Visible;
			}
			set
			{
				m_chart.LegendBox.Visible = value;
			}
		}

		/// <summary>
		/// DravoTec6 API only.
		/// </summary>
		public LegendBox LegendBoxObj
		{
			get
			{
				return new LegendBox(LegendBoxContext.Legend, m_chart);
			}
		}

		/// <summary>
		/// DravoTec6 API only.
		/// </summary>
		public System.Drawing.Drawing2D.DashStyle LineStyle
		{
			get
			{
				return m_chart.AllSeries.Border.Style;
			}
			set
			{
				m_chart.AllSeries.Border.Style = value;
			}
		}

		/// <summary>
		/// DravoTec6 API only.
		/// </summary>
		public int LineWidth
		{
			get
			{
				return m_chart.AllSeries.Border.Width;
			}
			set
			{
				// V7 stores border width as a short, so the value is narrowed. Values outside the
				// short range do not survive the cast.
				m_chart.AllSeries.Border.Width = (short)value;
			}
		}

		/// <summary>
		/// DravoTec6 API only.
		/// </summary>
		public Link Link
		{
			get
			{
				return new Link(m_chart.AllSeries.Link);
			}
		}

		/// <summary>
		/// DravoTec6 API only.
		/// </summary>
		public MarkerShape MarkerShape
		{
			get
			{
				return EnumConverter<MarkerShape, V7.MarkerShape>.ConvertToWrapper(m_chart.AllSeries.MarkerShape);
			}
			set
			{
				m_chart.AllSeries.MarkerShape = EnumConverter<MarkerShape, V7.MarkerShape>.ConvertFromWrapper(value);
			}
		}

		/// <summary>
		/// DravoTec6 API only.
		/// </summary>
		public short MarkerSize
		{
			get
			{
				return m_chart.AllSeries.MarkerSize;
			}
			set
			{
				m_chart.AllSeries.MarkerSize = value;
			}
		}

		/// <summary>
		/// DravoTec6 API only.
		/// </summary>
		public short MarkerStep
		{
			get
			{
				return m_chart.AllSeries.MarkerStep;
			}
			set
			{
				m_chart.AllSeries.MarkerStep = value;
			}
		}

		/// <summary>
		/// DravoTec6 API only.
		/// </summary>
		public bool MenuBar
		{
			get
			{
				return m_chart.MenuBar.Visible;
			}
			set
			{
				m_chart.MenuBar.Visible = value;
			}
		}

		/// <summary>
		/// DravoTec6 API only.
		/// </summary>
		public SysaVo.DravoTec.Wrapper.Base.ToolBar MenuBarObj
		{
			get
			{
				return new SysaVo.DravoTec.Wrapper.Base.ToolBar(m_chart.MenuBar, m_chart);
			}
		}

		/// <summary>
		/// DravoTec6 API only.
		/// </summary>
		public bool MultipleColors
		{
			get
			{
				return m_chart.AllSeries.MultipleColors;
			}
			set
			{
				m_chart.AllSeries.MultipleColors = value;
			}
		}

		/// <summary>
		/// DravoTec6 API only.
		/// </summary>
		/// <remarks>
		/// In DravoTec 7.0 when you want to change the number of series or points data manager does not update its state of some time. Thus, it is recommended to declare chart data settings in the following order:
		///		[1] first the number of desired series;
		///		[2] second the number of desired points
		/// E.g.: Chart.NSeries = 2; Chart.Nvalues = 5;
		/// </remarks>
		public int NSeries
		{
			get
			{
				return m_chart.Data.Series;
			}
			set
			{
				m_chart.Data.Series = value;
			}
		}

		/// <summary>
		/// DravoTec6 API only.
		/// </summary>
		/// <remarks>
		/// In DravoTec 7.0 when you want to change the number of series or points data manager does not update its state of some time. Thus, it is recommended to declare chart data settings in the following order:
		///		[1] first the number of desired series;
		///		[2] second the number of desired points
		/// E.g.: Chart.NSeries = 2; Chart.Nvalues = 5;
		/// </remarks>
		public int NValues
		{
			get
			{
				return m_chart.Data.Points;
			}
			set
			{
				m_chart.Data.Points = value;
			}
		}

		/// <summary>
		/// DravoTec6 API only.
		/// </summary>
		public Color PageColor
		{
			get
			{
				return m_chart.PageColor;
			}
			set
			{
				m_chart.PageColor = value;
			}
		}

		/// <summary>
		/// DravoTec6 API only.
		/// </summary>
		public string Palette
		{
			get
			{
				return m_chart.Palette;
			}
			set
			{
				m_chart.Palette = value;
			}
		}

		/// <summary>
		/// DravoTec6 API only.
		/// </summary>
		public PaneCollection Panes
		{
			get
			{
				return new PaneCollection(m_chart.Panes, m_chart);
			}
		}

		/// <summary>
		/// DravoTec6 API only.
		/// </summary>
		public PersonalizedFlags PersonalizedFlags
		{
			get
			{
				PersonalizedFlags ret = SysaVo.DravoTec.Wrapper.PersonalizedFlags.None;
				
				if (m_chart.Personalize.AutoLoad)
				{
					ret |= SysaVo.DravoTec.Wrapper.PersonalizedFlags.AutoLoad;
				}

				if (m_chart.Personalize.AutoSave)
				{
					ret |= SysaVo.DravoTec.Wrapper.PersonalizedFlags.AutoSave;
				}

				if (m_chart.Personalize.EnableRestore)
				{
					ret |= SysaVo.DravoTec.Wrapper.PersonalizedFlags.EnableRestore;
				}

				return ret;
			}
			set
			{
				m_chart.Personalize.AutoLoad      = (value & SysaVo.DravoTec.Wrapper.PersonalizedFlags.AutoLoad)      == SysaVo.DravoTec.Wrapper.PersonalizedFlags.AutoLoad;
				m_chart.Personalize.AutoSave      = (value & SysaVo.DravoTec.Wrapper.PersonalizedFlags.AutoSave)      == SysaVo.DravoTec.Wrapper.PersonalizedFlags.AutoSave;
				m_chart.Personalize.EnableRestore = (value & SysaVo.DravoTec.Wrapper.PersonalizedFlags.EnableRestore) == SysaVo.DravoTec.Wrapper.PersonalizedFlags.EnableRestore;
			}
		}

		/// <summary>
		/// DravoTec6 API only.
		/// </summary>
		public string PersonalizedName
		{
			get
			{
				return m_chart.Personalize.Name;
			}
			set
			{
				m_chart.Personalize.Name = value;
			}
		}

		/// <summary>
		/// DravoTec6 API only.
		/// </summary>
		public int Perspective
		{
			get
			{
				return m_chart.View3D.Perspective;
			}
			set
			{
				m_chart.View3D.Perspective = value;
			}
		}

		/// <summary>
		/// DravoTec6 API only.
		/// </summary>
		public PointAttributesCollection Point
		{
			get
			{
				return new PointAttributesCollection(m_chart.Points);
			}
		}

		/// <summary>
		/// DravoTec6 API only.
		/// </summary>
		public System.Drawing.Font PointFont
		{
			get
			{
				return m_chart.AllSeries.MarkerFont;
			}
			set
			{
				m_chart.AllSeries.MarkerFont = value;
			}
		}

		/// <summary>
		/// DravoTec6 API only.
		/// </summary>
		public LabelAlign PointLabelAlign
		{
			get
			{
				return AlignmentConverter.GetPointLabelAlign(m_chart.AllSeries.PointLabels);
			}
			set
			{
				AlignmentConverter.SetPointLabelAlign(m_chart.AllSeries.PointLabels, value);
			}
		}

		/// <summary>
		/// DravoTec6 API only.
		/// </summary>
		public short PointLabelAngle
		{
			get
			{
				return m_chart.AllSeries.PointLabels.Angle;
			}
			set
			{
				m_chart.AllSeries.PointLabels.Angle = value;
			}
		}

		/// <summary>
		/// DravoTec6 API only.
		/// </summary>
		public Color PointLabelColor
		{
			get
			{
				return m_chart.AllSeries.PointLabels.TextColor;
			}
			set
			{
				m_chart.AllSeries.PointLabels.TextColor = value;
			}
		}

		/// <summary>
		/// DravoTec6 API only.
		/// </summary>
		public System.Drawing.Font PointLabelFont
		{
			get
			{
				return m_chart.AllSeries.PointLabels.Font;
			}
			set
			{
				m_chart.AllSeries.PointLabels.Font = value;
			}
		}

		/// <summary>
		/// DravoTec6 API only.
		/// </summary>
		public string PointLabelMask
		{
			get
			{
				return m_chart.AllSeries.PointLabels.Format;
			}
			set
			{
				m_chart.AllSeries.PointLabels.Format = value;
			}
		}

		/// <summary>
		/// DravoTec6 API only.
		/// </summary>
		public System.Drawing.Point PointLabelOffset
		{
			get
			{
				return m_chart.AllSeries.PointLabels.Offset;
			}
			set
			{
				m_chart.AllSeries.PointLabels.Offset = value;
			}
		}

		/// <summary>
		/// DravoTec6 API only.
		/// </summary>
		public bool PointLabels
		{
			get
			{
				return m_chart.AllSeries.PointLabels.Visible;
			}
			set
			{
				m_chart.AllSeries.PointLabels.Visible = value;
			}
		}

		/// <summary>
		/// DravoTec6 API only.
		/// </summary>
		public Printer Printer
		{
			get
			{
				return new Printer(m_chart.Printer);
			}
		}

		/// <summary>
		/// DravoTec6 API only.
		/// </summary>
		public RealTimeSettings RealTimeSettings
		{
			get
			{
				return new RealTimeSettings(m_chart.RealTime);
			}
		}

		/// <summary>
		/// DravoTec6 API only.
		/// </summary>
		public int RightGap
		{
			get
			{
				return m_chart.PlotAreaMargin.Right;
			}
			set
			{
				m_chart.PlotAreaMargin.Right = value;
			}
		}

		/// <summary>
		/// DravoTec6 API only.
		/// </summary>
		public Scheme Scheme
		{
			get
			{
				return EnumConverter<Scheme, V7.FillMode>.ConvertToWrapper(m_chart.AllSeries.FillMode);
			}
			set
			{
				m_chart.AllSeries.FillMode = EnumConverter<Scheme, V7.FillMode>.ConvertFromWrapper(value);
			}
		}

		/// <summary>
		/// DravoTec6 API only.
		/// </summary>
		public bool Scrollable
		{
			get
			{
				return m_chart.AxisX.AutoScroll;
			}
			set
			{
				m_chart.AxisX.AutoScroll = value;
			}
		}

		/// <summary>
		/// DravoTec6 API only.
		/// </summary>
		public SeriesAttributesCollection Series
		{
			get
			{
				return new SeriesAttributesCollection(m_chart.Series, m_chart);
			}
		}

		/// <summary>
		/// DravoTec6 API only.
		/// </summary>
		public LabelList SerKey
		{
			get
			{
				// SerKey and SerLeg return the same series label list, so editing either one edits
				// both.
				return this.SerLeg;
			}
		}

		/// <summary>
		/// DravoTec6 API only.
		/// </summary>
		public LabelList SerLeg
		{
			get
			{
				return new LabelList(
					new SeriesLabelList(m_chart)
				);
			}
		}

		/// <summary>
		/// DravoTec6 API only.
		/// </summary>
		public bool SerLegBox
		{
			get
			{
				// SerLegBox and LegendBox control the same V7 legend box visibility.
				return this.LegendBox;
			}
			set
			{
				this.LegendBox = value;
			}
		}

		/// <summary>
		/// DravoTec6 API only.
		/// </summary>
		public LegendBox SerLegBoxObj
		{
			get
			{
				return new LegendBox(LegendBoxContext.SeriesLegend, m_chart);
			}
		}

		/// <summary>
		/// DravoTec6 API only.
		/// </summary>
		public bool ShowTips
		{
			get
			{
				return m_chart.ToolTips;
			}
			set
			{
				m_chart.ToolTips = value;
			}
		}

		/// <summary>
		/// DravoTec6 API only.
		/// </summary>
		public SmoothFlags SmoothFlags
		{
			get
			{
				// V7 has a single antialiasing switch. When it is on, all legacy smoothing flags
				// are reported together.
				if (m_chart.Antialiasing)
				{
					return
						SmoothFlags.Fill       |
						SmoothFlags.Border     |
						SmoothFlags.Text       |
						SmoothFlags.TextSystem;
				}

				return SmoothFlags.None;
			}
			set
			{
				// Any non-empty combination of flags turns antialiasing on. Only None turns it
				// off.
				m_chart.Antialiasing = !(value == SmoothFlags.None);
			}
		}

		/// <summary>
		/// DravoTec6 API only.
		/// </summary>
		public Stacked Stacked
		{
			get
			{
				return EnumConverter<Stacked, V7.Stacked>.ConvertToWrapper(m_chart.AllSeries.Stacked);
			}
			set
			{
				m_chart.AllSeries.Stacked = EnumConverter<Stacked, V7.Stacked>.ConvertFromWrapper(value);
			}
		}

		/// <summary>
		/// DravoTec6 API only.
		/// </summary>
		public StripeCollection Stripes
		{
			get
			{
				return new StripeCollection(m_chart);
			}
		}

		/// <summary>
		/// DravoTec6 API only.
		/// </summary>
		public ChartTypeEx TypeEx
		{
			//
			// V7 does not have per property style control, but only global ExtraStyle.
			// So, wrapper will convert the global ExtraStyle into apropriate properties to
			// fit V6 style. Vice-versa the set of this property changes the global ExtraStyle.
			// As per ChartTypeEx is a flag, it means that we only need to add it to the existing set.
			//

			get
			{
				// All three style properties read the same ExtraStyle, each seeing it through its
				// own enum. Setting one can therefore change what the others report.
				return EnumConverter<ChartTypeEx, V7.ChartStyles>.ConvertToWrapper(m_chart.ExtraStyle);
			}
			set
			{
				// Writing goes through the merger so that only the bits this enum owns are
				// replaced.
				ExtraStyleMerger<ChartTypeEx>.Merge(value, m_chart);
			}
		}

		/// <summary>
		/// DravoTec6 API only.
		/// </summary>
		public ChartType TypeMask
		{
			//
			// V7 does not have per property style control, but only global ExtraStyle.
			// So, wrapper will convert the global ExtraStyle into apropriate properties to
			// fit V6 style. Vice-versa the set of this property changes the global ExtraStyle.
			// As per ChartType is a flag, it means that we only need to add it to the existing set.
			//
			get
			{
				return EnumConverter<ChartType, V7.ChartStyles>.ConvertToWrapper(m_chart.ExtraStyle);
			}
			set
			{
				ExtraStyleMerger<ChartType>.Merge(value, m_chart);
			}
		}

		/// <summary>
		/// DravoTec6 API only.
		/// </summary>
		public ChartStyleEx StyleEx
		{
			get
			{
				return EnumConverter<ChartStyleEx, V7.ChartStyles>.ConvertToWrapper(m_chart.ExtraStyle);
			}
			set
			{
				ExtraStyleMerger<ChartStyleEx>.Merge(value, m_chart);
			}
		}

		/// <summary>
		/// DravoTec6 API only.
		/// </summary>
		public ChartStyle Style
		{
			get
			{
				// The converter is given this control as well, so the mapping of style flags can
				// depend on the wrapper's current state, not only on the enum value.
				return EnumConverter<ChartStyle, V7.AllowChanges>.ConvertToWrapper(m_chart.AllowChanges, this);
			}
			set
			{
				m_chart.AllowChanges = EnumConverter<ChartStyle, V7.AllowChanges>.ConvertFromWrapper(value, this);
			}
		}

		/// <summary>
		/// DravoTec6 API only.
		/// </summary>
		public FileMask TemplateMask
		{
			get
			{
				return EnumConverter<FileMask, V7.FileContents>.ConvertToWrapper(m_chart.TemplateContents);
			}
			set
			{
				m_chart.TemplateContents = EnumConverter<FileMask, V7.FileContents>.ConvertFromWrapper(value);
			}
		}

		/// <summary>
		/// DravoTec6 API only.
		/// </summary>
		public string TipMask
		{
			get
			{
				return m_chart.ToolTipFormat;
			}
			set
			{
				m_chart.ToolTipFormat = value;
			}
		}

		/// <summary>
		/// DravoTec6 API only.
		/// </summary>
		public TitleCollection Titles
		{
			get
			{
				return new TitleCollection(m_chart.Titles);
			}
		}

		/// <summary>
		/// DravoTec6 API only.
		/// </summary>
		public bool ToolBar
		{
			get
			{
				return m_chart.ToolBar.Visible;
			}
			set
			{
				m_chart.ToolBar.Visible = value;
			}
		}

		/// <summary>
		/// DravoTec6 API only.
		/// </summary>
		public SysaVo.DravoTec.Wrapper.Base.ToolBar ToolBarObj
		{
			get
			{
				return new SysaVo.DravoTec.Wrapper.Base.ToolBar(m_chart.ToolBar, m_chart);
			}
		}

		/// <summary>
		/// DravoTec6 API only.
		/// </summary>
		public int TopGap
		{
			get
			{
				return m_chart.PlotAreaMargin.Top;
			}
			set
			{
				m_chart.PlotAreaMargin.Top = value;
			}
		}

		/// <summary>
		/// DravoTec6 API only.
		/// </summary>
		public bool UserLegendBox
		{
			get
			{
				// Reported true only when the legend box is visible and holds at least one custom
				// item. The setter, however, only toggles visibility, so setting true with no
				// custom items still reads back false.
				return
					m_chart.LegendBox.Visible &&
					m_chart.LegendBox.CustomItems.Count != 0;
			}
			set
			{
				m_chart.LegendBox.Visible = value;
			}
		}

		/// <summary>
		/// DravoTec6 API only.
		/// </summary>
		public UserLegendBox UserLegendBoxObj
		{
			get
			{
				return new UserLegendBox(m_chart);
			}
		}

		/// <summary>
		/// DravoTec6 API only.
		/// </summary>
		public ChartDataObj Value
		{
			get { return new ChartDataObj(m_chart.Data.Y); }
		}

		/// <summary>
		/// DravoTec6 API only.
		/// </summary>
		public bool View3D
		{
			get
			{
				return m_chart.View3D.Rotated;
			}
			set
			{
				m_chart.View3D.Rotated = value;
			}
		}

		/// <summary>
		/// DravoTec6 API only.
		/// </summary>
		public int View3DDepth
		{
			get
			{
				return m_chart.View3D.Depth;
			}
			set
			{
				m_chart.View3D.Depth = value;
			}
		}

		/// <summary>
		/// DravoTec6 API only.
		/// </summary>
		public Shadow View3DLight
		{
			get
			{
				return EnumConverter<Shadow, V7.Shadow>.ConvertToWrapper(m_chart.View3D.Shadow);
			}
			set
			{
				m_chart.View3D.Shadow = EnumConverter<Shadow, V7.Shadow>.ConvertFromWrapper(value);
			}
		}

		/// <summary>
		/// DravoTec6 API only.
		/// </summary>
		public short Volume
		{
			get
			{
				return m_chart.AllSeries.Volume;
			}
			set
			{
				m_chart.AllSeries.Volume = value;
			}
		}

		/// <summary>
		/// Width of Chart3D's walls.
		/// </summary>
		public int WallWidth
		{
			get
			{
				return m_chart.View3D.BoxThickness;
			}
			set
			{
				m_chart.View3D.BoxThickness = value;
			}
		}

		/// <summary>
		/// DravoTec6 API only.
		/// </summary>
		public ChartDataObj XValue
		{
			get { return new ChartDataObj(m_chart.Data.X); }
		}

		/// <summary>
		/// DravoTec6 API only.
		/// </summary>
		public LabelList YLeg
		{
			get
			{
				return new LabelList(
					new AxisLabelList(m_chart.AxisY.Labels)
				);
			}
		}

		/// <summary>
		/// DravoTec6 API only.
		/// </summary>
		public bool Zoom
		{
			get
			{
				return m_chart.Zoom;
			}
			set
			{
				m_chart.Zoom = value;
			}
		}

		/// <summary>
		/// DravoTec6 API only.
		/// </summary>
		public void ClearData(ClearDataFlag clearDataFlag)
		{
			// Each flag is tested on its own, so any combination clears exactly the parts named.
			// ClearDataFlag values with no matching branch clear nothing.
			if ((clearDataFlag & ClearDataFlag.XValues) == ClearDataFlag.XValues)
			{
				m_chart.Data.X.Clear();
			}

			if ((clearDataFlag & ClearDataFlag.Values) == ClearDataFlag.Values)
			{
				m_chart.Data.Y.Clear();
			}

			if ((clearDataFlag & ClearDataFlag.IniValues) == ClearDataFlag.IniValues)
			{
				m_chart.Data.YFrom.Clear();
			}

			if ((clearDataFlag & ClearDataFlag.Extensions) == ClearDataFlag.Extensions)
			{
				m_chart.Extensions.Clear();
			}

			if ((clearDataFlag & ClearDataFlag.PerSeriesAttributes) == ClearDataFlag.PerSeriesAttributes)
			{
				m_chart.Series.Clear();
			}

			if ((clearDataFlag & ClearDataFlag.PerPointAttributes) == ClearDataFlag.PerPointAttributes)
			{
				m_chart.Points.Clear();
			}

			if ((clearDataFlag & ClearDataFlag.Stripes) == ClearDataFlag.Stripes)
			{
				// Stripes and constant lines are cleared through fresh wrapper collections over
				// the same chart, so the underlying V7 items are removed.
				this.Stripes.Clear();
			}

			if ((clearDataFlag & ClearDataFlag.ConstantLines) == ClearDataFlag.ConstantLines)
			{
				this.ConstantLines.Clear();
			}

			if ((clearDataFlag & ClearDataFlag.Labels) == ClearDataFlag.Labels)
			{
				// Labels are cleared on every axis the collection enumerates, not only the main X
				// axis.
				foreach (Axis x in this.Axis)
				{
					x.DravoTec7Object.Labels.Clear();
				}
			}
		}

		/// <summary>
		/// DravoTec6 API only. Does nothing.
		/// </summary>
		public void CloseData(COD cod)
		{
			// Closing data needs no action in V7. The call exists only so legacy callers still
			// compile and run.
			return;
		}

		/// <summary>
		/// Export the chart in selected file format.
		/// </summary>
		/// <param name="format">Export format.</param>
		/// <param name="stream">Stream to use for export.</param>
		public void Export(V7.FileFormat format, System.IO.Stream stream)
		{
			m_chart.Export(format, stream);
		}

		/// <summary>
		/// DravoTec6 API only.
		/// </summary>
		public string GetInfoString(string mask, int series, int point, bool inPoint)
		{
			return m_chart.ExpandMacros(mask, series, point, inPoint);
		}

		/// <summary>
		/// This method is deprecated.
		/// </summary>
		public string GetMessageText(string key)
		{
			// This method always throws. Only SetMessageText is passed through to the chart.
			throw new NotImplementedException();
		}

		/// <summary>
		/// DravoTec6 API only.
		/// </summary>
		public void Import(FileFormat format, string fileName)
		{
			m_chart.Import(EnumConverter<FileFormat, V7.FileFormat>.ConvertFromWrapper(format), fileName);
		}

		/// <summary>
		/// Import the chart in a selected file format to the array or dataSource.
		/// </summary>
		/// <param name="format">Import file format.</param>
		/// <param name="stream">Stream to import file from.</param>
		public void Import(FileFormat format, System.IO.Stream stream)
		{
			m_chart.Import(EnumConverter<FileFormat, V7.FileFormat>.ConvertFromWrapper(format), stream);
		}

		/// <summary>
		/// Import the chart in a stream of smart file detection.
		/// </summary>
		/// <param name="stream">Stream to import file from.</param>
		public void Import(System.IO.Stream stream)
		{
			m_chart.Import(stream);
		}

		/// <summary>
		/// Export the chart in selected file format, to the selected file.
		/// </summary>
		/// <param name="format">Export format.</param>
		/// <param name="fileName">File to export to.</param>
		public void Export(FileFormat format, string fileName)
		{
			m_chart.Export(EnumConverter<FileFormat, V7.FileFormat>.ConvertFromWrapper(format), fileName);
		}

		/// <summary>
		/// Export the chart in selected file format.
		/// </summary>
		/// <param name="format">Export format.</param>
		/// <param name="stream">Stream to export to.</param>
		public void Export(FileFormat format, System.IO.Stream stream)
		{
			m_chart.Export(EnumConverter<FileFormat, V7.FileFormat>.ConvertFromWrapper(format), stream);
		}

		/// <summary>
		/// Export the chart in its parent's file format, to the selected stream.
		/// </summary>
		/// <param name="stream">Stream to export to.</param>
		public void Export(System.IO.Stream stream)
		{
			m_chart.Export(stream);
		}

		/// <summary>
		/// DravoTec6 API only.
		/// </summary>
		public System.Drawing.Point MarkerToPixel(int series, int point)
		{
			return m_chart.MarkerToPixel(series, point);
		}

		/// <summary>
		/// DravoTec6 API only. Only sets the Series and Points count.
		/// </summary>
		public void OpenData(COD cod, int n1, int n2)
		{
			// Series are set before points, in the order recommended for NSeries and NValues. The
			// cod argument is ignored.
			m_chart.Data.Series = n1;
			m_chart.Data.Points = n2;
		}

		/// <summary>
		/// Paints the chart to the device context specified. The rectangle specifies the
		/// area on the device context to paint. A bitmask of flags may be also specified
		/// to modify the default behavior.
		/// </summary>
		/// <param name="g">The <see cref="System.Drawing.Graphics"/> to paint on.</param>
		/// <param name="r">Rectangular area on the device context to paint.</param>
		/// <param name="paintFlags">Bitmask of flags to change the behavior of the function.</param>
		public void Paint(System.Drawing.Graphics g, System.Drawing.Rectangle r, PaintFlags paintFlags)
		{
			m_chart.Paint(g, r, EnumConverter<PaintFlags, V7.PaintStyles>.ConvertFromWrapper(paintFlags));
		}

		/// <summary>
		/// DravoTec6 API only.
		/// </summary>
		public void RecalcScale()
		{
			m_chart.RecalculateScale();
		}

		/// <summary>
		/// This method is deprecated. The function only passes the given parameters to the property SetMessageText of DravoTec.WinForms core.
		/// </summary>
		/// <param name="key">Should be the namespace of the localization resource.</param>
		/// <param name="message">Text to resource with the certain key.</param>
		public void SetMessageText(string key, string message)
		{
			m_chart.SetMessageText(key, message);
		}
		#endregion

		#region Helper Objects

		/// <summary>
		/// <para>
		///		The only reason for this class is to use generics to discriminate some properties
		///		of <see cref="ChartCore"/> that have multiple ways of acting as a part of ExtraStyles configuration.
		/// </para>
		/// <para>
		///		In V6 API for the purpose of styling chart by its Style (ExtraStyle in V7) two methods/properties were exposed. Both methods
		///		are an alternative to each other but are grouped by their functionallity. For example:
		///		<see cref="ChartTypeEx"/> controls style wich changes Pie/Bar chart like appearance. There may be more than one
		///		ChartTypeEx combined with <c>|</c> operator to configure chart appearance the way you want.
		///		ChartType however changes behavior of chart rendering and allows to specify not more than one of this kind.
		///		Both, ChartType and ChartTypeEx stands for a flag, though ChartType potentially has a conflict with ChartTypeEx 
		///		an is designed to specify chart styling in a mutually exclusive manner. ChartStyle also represents a flag.
		/// </para>
		/// <para>
		///		The conflict between ChartType vs ChartTypeEx and to a lesser extent ChartStyle and ChartTypeEx means that we should be very
		///		precise when changing ExtraStyle property. Property must retain unchanged all values that are not relative to the way
		///		configured by one of two methods.
		/// </para>
		/// </summary>
		private static class ExtraStyleMerger<TWrappedEnum>
			where TWrappedEnum : IConvertible
		{
			/// <summary>
			/// Returns the bitwise OR of every member declared on an enum type, giving the set of
			/// all flags it can express. Members valued zero add nothing. The unboxing cast to int
			/// requires the enum's underlying type to be int.
			/// </summary>
			static int ComputeAllFlag(Type type)
			{
				int all = 0;
				int newOne;

				// GetFields with no binding flags returns public fields only, which for an enum
				// are its declared members plus the storage field.
				foreach (FieldInfo fi in type.GetFields())
				{
					// An enum exposes its storage as a public instance field named value__.
					// Reading it with a null target would fail, so it is skipped and only the
					// static members are combined.
					if (fi.Name == "value__") continue;

					newOne =(int)fi.GetValue(null);
					all |= newOne;
				}

				return all;
			}

			/// <summary>
			/// Merges value into chart's ExtraStyle preserving any other declared styling by <see cref="ChartCore"/> instance.
			/// </summary>
			/// <param name="value">Supplied enumeration that embodies a duty of being a piece of configuration in V6 world.</param>
			/// <param name="chart">Chart whose ExtraStyle is to be configured.</param>
			public static void Merge(TWrappedEnum value, V7::Chart chart)
			{
				// The bits this enum owns in ExtraStyle are found by converting the union of all
				// its members into V7 styles. Only those bits should be decided by the supplied
				// value.
				TWrappedEnum all = (TWrappedEnum)Enum.ToObject(typeof(TWrappedEnum), ExtraStyleMerger<TWrappedEnum>.ComputeAllFlag(typeof(TWrappedEnum)));
				V7::ChartStyles disposableStyle = EnumConverter<TWrappedEnum ,V7.ChartStyles>.ConvertFromWrapper(all);

				// The mask starts as every bit declared by V7.ChartStyles. The bits this enum owns
				// are then removed from it. For example, if V7 declares 0xFF and this enum maps
				// onto 0x0F, the mask becomes 0xF0.
				int mask = ExtraStyleMerger<TWrappedEnum>.ComputeAllFlag(typeof(V7.ChartStyles));
				mask &= ~(int)disposableStyle;

				// These trace lines only report the computed sets and the incoming value. They do
				// not affect the result.
				Trace.WriteLine("DravoTec6 All Styles: " + all);
				Trace.WriteLine("DravoTec7 All Styles: " + disposableStyle);
				Trace.WriteLine("Mask: " + (V7.ChartStyles)mask);
				Trace.WriteLine("Value: " + value);

				// ExtraStyle is first reduced to the bits within the mask, and the converted value is then ORed in.
				// With the mask 0xF0 above, a current style of 0x3C and a value that maps to 0x05, ExtraStyle ends as 0x35.
				// The order matters: reversing the two assignments would overwrite the value with
				// the mask.
				chart.ExtraStyle = (V7.ChartStyles)((int)chart.ExtraStyle & mask);
				chart.ExtraStyle |= EnumConverter<TWrappedEnum, V7.ChartStyles>.ConvertFromWrapper(value);
			}
		}
		#endregion
	}
}
