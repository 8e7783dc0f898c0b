/*
 * Exposes the chart library's axis and axis-section objects through wrapper classes whose
 * properties read and write the wrapped object directly, so the wrappers keep no settings of their
 * own. AxisSectionBase covers the grid, tick-mark and text settings that sections and axes share.
 * AxisBase adds scale, position and pixel conversion, and Axis adds the remaining axis settings
 * and needs the owning chart to map the axis to its pane. Enum-typed properties pass through
 * EnumConverter in both directions, and properties returning Line, Link, Title or ValueFormat
 * build a new wrapper on each read.
 */
using System;
using System.Drawing;

namespace SysaVo.DravoTec.Wrapper
{
	/// <summary>
	/// Grid settings live under the wrapped object's Grids member: Major backs Grid, Gridlines and
	/// TickMark, and Minor backs the Minor* members.
	/// </summary>
	public class AxisSectionBase : Internal.WrapperObject<global::DravoTec.WinForms.AxisSectionBase>
	{
		public AxisSectionBase(global::DravoTec.WinForms.AxisSectionBase section) : base(section)
		{
		}

		public Color AlternateColor
		{
			get { return m_object.Grids.InterlacedColor; }
			set { m_object.Grids.InterlacedColor = value; }
		}

		public Line Grid
		{
			get { return new Line(m_object.Grids.Major); }
		}

		public bool Gridlines
		{
			get { return m_object.Grids.Major.Visible; }
			set { m_object.Grids.Major.Visible = value; }
		}

		public Link Link
		{
			get { return new Link(m_object.Link); }
		}

		public Line MinorGrid
		{
			get { return new Line(m_object.Grids.Minor); }
		}
		
		public bool MinorGridlines
		{
			get { return m_object.Grids.Minor.Visible; }
			set { m_object.Grids.Minor.Visible = value; }
		}

		public virtual TickMark MinorTickMark
		{
			get { return Internal.EnumConverter<TickMark, global::DravoTec.WinForms.TickMark>.
						ConvertToWrapper(m_object.Grids.Minor.TickMark); }
			set { m_object.Grids.Minor.TickMark =
						Internal.EnumConverter<TickMark, global::DravoTec.WinForms.TickMark>.
						ConvertFromWrapper(value); }
		}

		public Color TextColor
		{
			get { return m_object.TextColor; }
			set { m_object.TextColor = value; }
		}

		public TickMark TickMark
		{
			get { return Internal.EnumConverter<TickMark, global::DravoTec.WinForms.TickMark>.
					ConvertToWrapper(m_object.Grids.Major.TickMark); }
			set { m_object.Grids.Major.TickMark =
					Internal.EnumConverter<TickMark, global::DravoTec.WinForms.TickMark>.
					ConvertFromWrapper(value); }
		}
	}

	public class AxisBase : AxisSectionBase
    {
		/// <summary>
		/// Holds the same object as m_object, kept with the Axis type so the axis-only members need
		/// no cast.
		/// </summary>
		private global::DravoTec.WinForms.Axis m_baseAxis;

        public AxisBase(global::DravoTec.WinForms.Axis baseAxis) : base(baseAxis)
        {
			m_baseAxis = baseAxis;
        }
		public bool ForceZero
		{
			get { return m_baseAxis.ForceZero; }
			set { m_baseAxis.ForceZero = value; }
		}

		public ValueFormat LabelsFormat
		{
			get { return new ValueFormat(m_baseAxis.LabelsFormat); }
		}

		public double Max
		{
			get { return m_baseAxis.Max; }
			set { m_baseAxis.Max = value; }
		}

		public double Min
		{
			get { return m_baseAxis.Min; }
			set { m_baseAxis.Min = value; }
		}

		public AxisPosition Position
		{
			get { return Internal.EnumConverter<AxisPosition, global::DravoTec.WinForms.AxisPosition>.
					ConvertToWrapper(m_baseAxis.Position); }
			set { m_baseAxis.Position = Internal.EnumConverter<AxisPosition, global::DravoTec.WinForms.AxisPosition>.
					ConvertFromWrapper(value); }
		}

		public Title Title
		{
			get { return new Title(m_baseAxis.Title); }
			// Assigns the library object held by the given wrapper; a null value throws a
			// NullReferenceException when its DravoTec7Object is read.
			set { m_baseAxis.Title = value.DravoTec7Object; }
		}

		public bool Visible
		{
			get { return m_baseAxis.Visible; }
			set { m_baseAxis.Visible = value; }
		}

		public bool YAxis
		{
			// True only when the wrapped object's runtime type is AxisY or derives from it.
			get { return (this.m_object as global::DravoTec.WinForms.AxisY) != null; }
			set { }
		}

		public void AdjustScale()
		{
			m_baseAxis.AdjustScale();
		}

		public void ClearLabels()
		{
			m_baseAxis.Labels.Clear();
		}

		public double PixelToValue(int xyPixel)
		{
			return m_baseAxis.PixelToValue(xyPixel);
		}

		public void ResetScale()
		{
			m_baseAxis.ResetScale();
		}

		public int ValueToPixel(double dValue)
		{
			return m_baseAxis.ValueToPixel(dValue);
		}
	}

	/// <summary>
	/// Keeps the chart so Pane can find the series bound to this axis, and remembers the minor
	/// tick-mark style that a zero MinorStep hides.
	/// </summary>
	public sealed class Axis : AxisBase, Internal.IWrapperObject<global::DravoTec.WinForms.Axis>
	{
		/// <summary>
		/// Constructor
		/// </summary>
		public Axis(global::DravoTec.WinForms.Axis axis, global::DravoTec.WinForms.Chart chart) : base(axis)
		{
			// The base constructors run first, so a null axis throws ArgumentNullException for
			// _object before the chart is checked.
			if (chart == null)
			{
				throw new System.ArgumentNullException("chart");
			}
			m_axis = axis;
			m_chart = chart;
			// Seeds the remembered style from the axis as given, so MinorTickMark and a MinorStep
			// raised from zero have a style to use before any zero has been assigned here.
			m_oldMinorTickMarkStyle = this.m_axis.Grids.Minor.TickMark;
		}

		/// <summary>
		/// Creates a fresh AxisY with both its major and minor grids hidden.
		/// </summary>
		public Axis(global::DravoTec.WinForms.Chart chart) : this(new global::DravoTec.WinForms.AxisY(),chart)
		{ 
			this.m_axis.Grids.Major.Visible = this.m_axis.Grids.Minor.Visible = false;
		}

		public override TickMark MinorTickMark
		{
			get { 
				// While MinorStep is zero the grid's minor tick mark is held at None, so the
				// remembered style is reported instead.
				if (m_axis.MinorStep == 0)
				{
					return Internal.EnumConverter<TickMark, global::DravoTec.WinForms.TickMark>.
						ConvertToWrapper(m_oldMinorTickMarkStyle);
				}
				return base.MinorTickMark;
			}
			set
			{
				// Example with MinorStep 0 and a new style S: the base writes S to the grid, then
				// reassigning 0 saves S as the remembered style and puts None back, so the getter
				// returns S. With a nonzero step the reassignment only writes the same step again.
				base.MinorTickMark = value;
				// Run MinorStep again to make sure the Step will be reset if TickMark is None
				this.MinorStep = this.MinorStep;
			}
		}


		#region Axis properties
		public bool AutoScale
		{
			get { return m_axis.AutoScale; }
			set { m_axis.AutoScale = value; }
		}

		/// <summary>
		/// Gied axis Custom step set, Use List set it.
		/// </summary>
		public System.Collections.ICollection CustomSteps
		{
			get {
				return m_axis.CustomSteps; }
			set
			{
				// A null value clears the custom steps; otherwise the items are copied into a new
				// double array, so later changes to the caller's collection do not reach the axis.
				if (value!=null)
				{
					// Convert ICollection to double[].
					double[] tmp=new double[value.Count]; 
					value.CopyTo(tmp,0);
					m_axis.CustomSteps = tmp;
				}
				else
				{
					m_axis.CustomSteps = null;
				}
			}
		}

		public ValueFormat DataFormat
		{
			get { return new ValueFormat(m_axis.DataFormat); }
		}

		public int FirstLabel
		{
			get { return m_axis.FirstLabel; }
			set { m_axis.FirstLabel = value; }
		}

		public Font Font
		{
			get { return m_axis.Font; }
			set { m_axis.Font = value; }
		}

		public bool Horizontal
		{
			get { return m_axis.Horizontal; }
		}

		public bool Interlaced
		{
			get { return m_axis.Grids.Interlaced; }
			set { m_axis.Grids.Interlaced = value; }
		}

		public bool Inverted
		{
			get { return m_axis.Inverted; }
			set { m_axis.Inverted = value; }
		}

		public LabelList KeyLabel
		{
			get { return new LabelList(new AxisLabelList(m_axis.KeyLabels)); }
		}

		public LabelList Label
		{
			get { return new LabelList(new AxisLabelList(m_axis.Labels)); }
		}

		public short LabelAngle
		{
			get { return m_axis.LabelAngle; }
			set { m_axis.LabelAngle = value; }
		}

		public double LabelValue
		{
			get { return m_axis.LabelValue; }
			set { m_axis.LabelValue = value; }
		}

		/// <summary>
		/// Provide interface Line object
		/// </summary>
		public Line Line
		{
			get { return new Line(m_axis.Line); }
		}

		public double LogBase
		{
			get { return m_axis.LogBase; }
			set { m_axis.LogBase = value; }
		}

		public double MinorStep
		{
			get { return m_axis.MinorStep; }
			set
			{
				// Zero saves the grid's current minor style and shows None; leaving zero for a
				// nonzero step writes the saved style back. Example: style S at step 0.5, set 0
				// saves S and shows None, then set 0.25 restores S. A repeated zero saves whatever
				// the grid shows at that moment.
				if (value == 0.0)
				{
					m_oldMinorTickMarkStyle = m_axis.Grids.Minor.TickMark;
					m_axis.Grids.Minor.TickMark = global::DravoTec.WinForms.TickMark.None;
				}
				else if (m_axis.MinorStep == 0.0)
				{
					m_axis.Grids.Minor.TickMark = m_oldMinorTickMarkStyle;
				}
				// The step is written after the tick-mark update, so the check above still sees
				// the old step.
				m_axis.MinorStep = value;
			}
		}

		public bool Notify
		{
			get { return m_axis.Notify; }
			set { m_axis.Notify = value; }
		}

		public int Pane
		{
			get 
			{
				// The pane comes from the first series, in chart order, whose X or Y axis is this
				// very axis object; an axis that no series uses throws InvalidOperationException.
				foreach(global::DravoTec.WinForms.SeriesAttributes attr in m_chart.Series)
				{
					if (attr.AxisX == this.m_axis ||
					    attr.AxisY == this.m_axis)
					{
						return m_chart.Panes.IndexOf(attr.Pane);
					}
				}
				throw new System.InvalidOperationException("Unable to find the Pane Index");
			}
			set
			{
				// Recalc all series axes that reference this axis with
				// reference to the new pane
				foreach(global::DravoTec.WinForms.SeriesAttributes attr in m_chart.Series)
				{
					// Every series bound to this axis is moved, not only the first, to the pane
					// that a PaneCollection over the chart's panes returns at the given index.
					if (attr.AxisX == this.m_axis ||
					    attr.AxisY == this.m_axis)
					{
						attr.Pane = new PaneCollection(m_chart.Panes,this.m_chart)[value].DravoTec7Object;
					}
				}
			}
		}

		public double PixPerUnit
		{
			get { return m_axis.PixelsPerUnit; }
			set { m_axis.PixelsPerUnit = value; }
		}

		public double ScaleUnit
		{
			get { return m_axis.ScaleUnit; }
			set { m_axis.ScaleUnit = value; }
		}

		public int ScrollPosition
		{
			get { return m_axis.ScrollPosition; }
			set { m_axis.ScrollPosition = value; }
		}

		public int ScrollSize
		{
			get { return m_axis.ScrollSize; }
		}

		public AxisSectionCollection Sections
		{
			// Builds a new collection over the current sections on each read;
			// AxisSectionCollection leaves out entries whose grids are both hidden.
			get { return new AxisSectionCollection(m_axis.Sections,m_axis); }
		}

		public int Separation
		{
			get { return m_axis.Separation; }
			set { m_axis.Separation = value; }
		}

		public bool Staggered
		{
			get { return m_axis.Staggered; }
			set { m_axis.Staggered = value; }
		}

		public double Step
		{
			get { return m_axis.Step; }
			set { m_axis.Step = value; }
		}

		public AxisStyle Style
		{
			get { return Internal.EnumConverter<AxisStyle, global::DravoTec.WinForms.AxisStyles>.
					ConvertToWrapper(m_axis.Style); }
			set { m_axis.Style = Internal.EnumConverter<AxisStyle, global::DravoTec.WinForms.AxisStyles>.
					ConvertFromWrapper(value); }
		}
		#endregion

		#region Methods
		public void GetScrollView(out double pdMin, out double pdMax)
		{
			m_axis.GetScrollView(out pdMin, out pdMax);
		}

		public void SetScrollView(double min, double max)
		{
			m_axis.SetScrollView(min, max);
		}

		public void Zoom(double min, double max)
		{
			m_axis.Zoom(min, max);
		}

		public void ZoomOff()
		{
			m_axis.ZoomOff();
		}
		#endregion

		#region IChartObject implementation
		/// <summary>
		/// Hides the inherited DravoTec7Object with one typed as the library Axis, which satisfies
		/// IWrapperObject for that type; both return the same object.
		/// </summary>
		public global::DravoTec.WinForms.Axis DravoTec7Object
		{
			get { return m_axis; }
		}
		#endregion

		#region Private members
		private global::DravoTec.WinForms.Axis m_axis = null;
		private global::DravoTec.WinForms.Chart m_chart = null;
		/// <summary>
		/// Tick-mark style to show again once MinorStep leaves zero, and to report while it is
		/// zero.
		/// </summary>
		private global::DravoTec.WinForms.TickMark m_oldMinorTickMarkStyle;			
				#endregion
	}
}
