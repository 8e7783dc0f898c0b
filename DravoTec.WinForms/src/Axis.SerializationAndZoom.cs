/*
 * Holds the chart axis's constructor defaults, its designer and file persistence, the scroll-view
 * and zoom API, and the layout pass that builds the axis scale. The constructor seeds the data
 * range with reversed sentinels and sets the other fields to the same defaults that Serialize
 * passes for them. SetScrollView sets the view bounds and clears autoScrollSize. Zoom saves
 * autoScrollSize into labelSpacing before calling it, and ZoomOff puts that value back. LayoutAxis
 * runs the scale steps in a fixed order, and CreateDataSource chooses which scale calculator the
 * axis uses.
 */
using System;
using DravoTec.WinForms.Adornments;
using DravoTec.WinForms;
using System.Drawing;
using System.Drawing.Design;
using System.ComponentModel;
using DravoTec.WinForms.Internal;

namespace DravoTec.WinForms
{
	public abstract partial class Axis : AxisSectionBase
			#region from internal and misc interfaces
			, Internal.IPersistable
			, Internal.ILegendItemCollection
			, Internal.IScrollBarContainer
			, Internal.IUIObjPaint
			, Internal.IUIObjectTrack
			, Internal.Highlight.IHighlightObject
			, Internal.IRequiresAmbient
			, Internal.IRequiresIndex
			, System.IDisposable
			#endregion
	{
		/// <summary>
		/// Sets up an axis with an empty data range. Min starts at double.MaxValue and max at a
		/// very large negative value, so min is above max until data arrives. The primary axis sits
		/// Near and the other sits Far, and the index stays -1 until SetIndex is called.
		/// </summary>
		internal Axis(System.Boolean isY, System.Boolean primary)
		{
			isYAxis = isY;
			valueFormat = new ValueFormat(Ambient);
			scaleUnitValue = (labelValueScale = 1);
			styles = AxisStyles.Default;
			dataMinimum = (minValue = double.MaxValue);
			dataMaximum = (dataMax = -1.79769313486231E+308);
			pixelScale = 1;
			separation = 4;
			axisPosition = (primary ? AxisPosition.Near : AxisPosition.Far);
			ambientFont = new Internal.AmbientFont();
			axisLine = new Line(DravoTec.WinForms.Internal.ElementColor.Axis);
			axisIndex = -1;
			heightFactor = 1.5;
			hitValue = Double.NaN;
			labelScalePercent = 100;
			labelTrimming = System.Drawing.StringTrimming.None;
		}

		#region internal signatures
		/// <summary>
		/// Follows the designer's ShouldSerializeX pattern: the font is written only when it was
		/// set on the axis rather than taken from the ambient.
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Never)]
		public bool ShouldSerializeFont()
		{
			return !ambientFont.IsFromAmbient;
		}
		[EditorBrowsable(EditorBrowsableState.Never)]
		public bool ShouldSerializeLabelAngle()
		{
			// A label angle is written only when it is non-zero and automatic label layout is off,
			// since that style takes over label placement.
			return labelAngleValue != 0 && !HasStyle(AxisStyles.AutoLabelLayout);
		}
		[EditorBrowsable(EditorBrowsableState.Never)]
		public bool ShouldSerializeStaggered()
		{
			return Staggered == true && HasStyle(AxisStyles.AutoLabelLayout) == false;
		}
		[EditorBrowsable(EditorBrowsableState.Never)]
		public bool ShouldSerializeSections()
		{
			// An empty or missing collection is never written. When an ambient is present, it is
			// written only if the ambient reports no extensions.
			if (sections == null || sections.Count <= 0)
				return false;

			if (Ambient == null)
				return true;

			return Ambient.HasExtensions == false;
		}
		[EditorBrowsable(EditorBrowsableState.Never)]
		public bool ShouldSerializeCustomGridLines()
		{
			if (customGridLines == null || customGridLines.Count == 0)
				return false;

			if (Ambient == null)
				return true;

			return Ambient.HasExtensions == false;
		}
		/// <summary>
		/// Reads or writes the axis through persist, with the same code serving both directions.
		/// Each block runs only when its FileContents bit is set. The index is handled before any
		/// of the blocks.
		/// </summary>
		void Internal.IPersistable.Serialize(System.Boolean saving, Internal.IPersistBase persist)
		{
			var contents = (FileContents)persist.FileContents;
			// Kept so that a load that leaves out the Scale block can restore the Hide bit further
			// down.
			var previousStyles = styles;
			persist.Serialize("Index", ref axisIndex, axisIndex);
			if ((contents & FileContents.General) != 0)
			{
				styles = (AxisStyles) persist.Serialize("Style", styles, AxisStyles.Default);

				// When persist flag bit 2 is set, each named flag reads or writes one bit of
				// styles, and the bits are then cast back to AxisStyles.
				if (((int)persist.Flags & 2) != 0)
				{
					var bits = (uint)(int)styles;
					bits = PersistenceHelper.SerializeFlag(persist, "AutoScale", bits, 4096U, true, true);
					bits = PersistenceHelper.SerializeFlag(persist, "Notify", bits, 2U, false, true);
					bits = PersistenceHelper.SerializeFlag(persist, "Visible", bits, 64U, true, false);
					bits = PersistenceHelper.SerializeFlag(persist, "ForceZero", bits, 8192U, true, true);
					bits = PersistenceHelper.SerializeFlag(persist, "Staggered", bits, 4U, false, true);
					bits = PersistenceHelper.SerializeFlag(persist, "Inverted", bits, 262144U, false, true);
					styles = (AxisStyles)(int)bits;
				}

				valueFormat = (ValueFormat) persist.Serialize("LabelsFormat", valueFormat, "ValueFormat", ObjFlags.None);
				altValueFormat = (ValueFormat) persist.Serialize("DataFormat", altValueFormat, "ValueFormat", ObjFlags.None);
				persist.Serialize("LogBase", ref logBaseValue, 0.0);
				persist.Serialize("LabelAngle", ref labelAngleValue, 0);
				SerializeSectionBase(persist);
				persist.Serialize("FirstLabel", ref firstLabelIndex, 0);
				axisLine = (Line) persist.Serialize("Line", axisLine, "Line", ObjFlags.NoCreate);

				// The default position matches the constructor: Near for the first axis, Far
				// otherwise.
				axisPosition = (AxisPosition) persist.Serialize("Position", (Enum) axisPosition, (Enum)(IsFirstAxis() ? AxisPosition.Near : AxisPosition.Far));
				persist.Serialize("Separation", ref separation, 4);
				persist.Serialize("LineSpacing", ref heightFactor, 1.5);

				// Label size and trimming exist only from file version 5 on, so older files keep
				// the constructor values 100 and None.
				if (persist.FileVersion >= 5)
				{
					persist.Serialize("MaxSizePercentage", ref labelScalePercent, 100);
					labelTrimming = (System.Drawing.StringTrimming) persist.Serialize("LabelTrimming", (Enum) this.labelTrimming, (Enum) System.Drawing.StringTrimming.None);
				}
			}

			if ((contents & FileContents.Text) != 0)
			{
				this.labelCollection = (DravoTec.WinForms.Internal.ILabelCollection) persist.Serialize("Labels", this.labelCollection, "LabelCollection", ObjFlags.DataSourcedFont);
				this.keyLabelCollection = (DravoTec.WinForms.Internal.ILabelCollection) persist.Serialize("KeyLabels", this.keyLabelCollection, "LabelCollection", ObjFlags.DataSourcedFont);

				// After loading, the label collections draw on data only when this is the primary
				// non-Y axis.
				if (!saving)
				{
					if (this.labelCollection != null)
						((LabelCollection)this.labelCollection).UseData = this.IsPrimaryNonY();
					if (this.keyLabelCollection != null)
						((LabelCollection)this.keyLabelCollection).UseData = this.IsPrimaryNonY();
				}
			}

			if ((contents & FileContents.Fonts) != 0)
			{
				ambientFont.Serialize("Font", persist);
			}

			if ((contents & FileContents.Scale) != 0)
			{
				// Under AutoScale, the current Min and Max are passed as their own defaults.
				// Otherwise the defaults are the constructor's sentinels.
				if ((this.styles & AxisStyles.AutoScale) != 0)
				{
					persist.Serialize("Min", ref this.minValue, this.minValue);
					persist.Serialize("Max", ref this.dataMax, this.dataMax);
				}
				else
				{
					persist.Serialize("Min", ref this.minValue, double.MaxValue);
					persist.Serialize("Max", ref this.dataMax, -1.79769313486231E+308);
				}

				// A non-negative step defaults to 0, while a negative step is passed as its own
				// default. For example, a step of 5 gets a default of 0, and a step of -1 gets a
				// default of -1.
				persist.Serialize("Step", ref stepValue, stepValue >= 0.0 ? 0.0 : stepValue);
				persist.Serialize("MinorStep", ref minorStepValue, minorStepValue >= 0.0 ? 0.0 : minorStepValue);

				persist.Serialize("ScaleUnit", ref scaleUnitValue, 1.0);
				persist.Serialize("LabelValue", ref labelValueScale, 1.0);
				persist.Serialize("PixelsPerUnit", ref autoScrollSize, 0.0);

				// When loading with flag bit 2 and no array yet, an empty array is supplied for
				// Serialize to fill.
				if (!saving && customSteps == null && ((int)persist.Flags & 2) != 0)
				{
					customSteps = new double[0];
				}

				customSteps = (double[]) persist.Serialize("CustomSteps", customSteps, string.Empty, ObjFlags.Array);

				// An empty array is stored as null. CreateDataSource tests customSteps for null,
				// so only a non-empty list selects CustomStepScale.
				if (customSteps != null && customSteps.Length == 0)
				{
					customSteps = null;
				}
			}
			else if (!saving)
			{
				// When the Scale block is absent on load, the Hide bit is put back to its value
				// from before this call, so the General block cannot change it.
				styles &= ~AxisStyles.Hide;
				styles |= previousStyles & AxisStyles.Hide;
			}

			if ((contents & FileContents.ScrollZoomInfo) != 0)
			{
				persist.Serialize("ScrollPosition", ref this.scrollOffset, 0);
				persist.Serialize("Zoomed", ref this.zoomed, false);
				persist.Serialize("PixelsPerUnitBeforeZoom", ref this.labelSpacing, 0.0);
			}

			if ((contents & FileContents.Titles) != 0)
			{
				this.title = (Title) persist.Serialize("Title", this.title, "Title", ObjFlags.None);
			}

			if ((contents & FileContents.AxisSections) != 0)
			{
				this.sections = (AxisSectionCollection) persist.Serialize("Sections", this.sections, "AxisSectionCollection", ObjFlags.DataSourcedFont);
				if (!saving)
				{
					// Loaded sections are linked back to this axis.
					if (this.sections != null)
						this.sections.Axis = this;
				}
			}

			// Custom gridlines have their own contents bit, and loaded gridlines are linked back
			// to this axis.
			if ((persist.FileContents & 32768) != 0)
			{
				this.customGridLines = (CustomGridLineCollection) persist.Serialize("CustomGridlines", this.customGridLines, "CustomGridLineCollection", ObjFlags.DataSourcedFont);

				if (!saving)
				{
					if (this.customGridLines != null)
						this.customGridLines.Axis = this;
				}
			}
		}
		/// <summary>
		/// Releases labels, sections, gridlines, the title, the font and the scroll bar.
		/// </summary>
		void System.IDisposable.Dispose()
		{
			ResetLabels();
			DisposeSections();
			DisposeGridLines();
			PersistenceHelper.DisposeObject(this.title);
			ambientFont.Dispose();
			PersistenceHelper.DisposeObject(this.scrollBar);
			PersistenceHelper.DisposeObject(this.title);
		}
		/// <summary>
		/// Passes the ambient to the axis and to every child object, then makes this axis the
		/// title's owner.
		/// </summary>
		void Internal.IRequiresAmbient.SetAmbient(Internal.IAmbient ambient)
		{
			SetAmbient(ambient);
			AmbientUtils.SetAmbient(customGridLines, ambient);
			AmbientUtils.SetAmbient(this.labelCollection, ambient);
			AmbientUtils.SetAmbient(this.keyLabelCollection, ambient);
			AmbientUtils.SetAmbient(this.title, ambient);
			AmbientUtils.SetAmbient(axisLine, ambient);
			AmbientUtils.SetAmbient(valueFormat, ambient);
			AmbientUtils.SetAmbient(altValueFormat, ambient);
			AmbientUtils.SetAmbient(this.sections, ambient);

			if (this.title != null)
				this.title.Owner = this;
		}

		void Internal.IRequiresIndex.SetIndex(int index)
		{
			axisIndex = index;
		}
		#endregion

		#region from Axis
		#region behaviour signatures
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		[Browsable(false)]
		public double LineSpacing
		{
			get { return heightFactor; }
			// Adds RepaintMargins to the pending repaintFlags, because line spacing changes the
			// space the labels take in the margin.
			set { heightFactor = value; Repaint(repaintFlags | Internal.RepaintFlags.RepaintMargins); }
		}

		[Browsable(false)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public int MaxSizePercentage
		{
			get { return labelScalePercent; }
			set
			{
				labelScalePercent = value;
				Repaint(repaintFlags | Internal.RepaintFlags.RepaintMargins);
			}
		}

		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		[Browsable(false)]
		public System.Drawing.StringTrimming LabelTrimming
		{
			get { return labelTrimming; }
			set
			{
				labelTrimming = value;
				Repaint(Internal.RepaintFlags.RepaintMargins);
			}
		}

		/// <summary>
		/// Allows you to explicityly control how gridlines are drawn, see also see also <see cref="DravoTec.WinForms.CustomGridline"/> class.
		/// </summary>
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
		[Editor("DravoTec.Designer.CfxCollectionEditor,DravoTec.Designer, Version=7.0.4770.21933", typeof(UITypeEditor))]
		[DravoTec.WinForms.Internal.EldevexDescription("Axis.CustomGridLines")]
		public CustomGridLineCollection CustomGridLines
		{
			// Created lazily with the current ambient, so the getter never returns null.
			get
			{
				if (customGridLines == null)
					customGridLines = new CustomGridLineCollection(Ambient, this);
				return customGridLines;
			}
		}

		/// <summary>
		/// Gets or sets the sections in this Axis.
		/// Holds a collection of AxisSection objects defined for the provided axis.
		/// </summary>
		[Editor("DravoTec.Designer.CfxCollectionEditor,DravoTec.Designer, Version=7.0.4770.21933", typeof(UITypeEditor))]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
		[DravoTec.WinForms.Internal.EldevexDescription("Axis.Sections")]
		public AxisSectionCollection Sections
		{
			get
			{
				if (sections == null)
					sections = new AxisSectionCollection(Ambient, this);
				return sections;
			}
		}

		[Browsable(false)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public double[] CustomSteps
		{
			get { return customSteps; }
			// Stores a copy of the incoming array, so later changes to the caller's array do not
			// reach the axis. The getter returns the stored array itself.
			set
			{
				if (value != null)
				{
					customSteps = new double[value.Length];
					value.CopyTo(customSteps, 0);
				}
				else
				{
					customSteps = null;
				}

				Repaint(Internal.RepaintFlags.RepaintMargins | Internal.RepaintFlags.RepaintAxes);
			}
		}

		/// <summary>
		/// Use SetScrollView() to set the scrolling view of this axis.
		/// </summary>
		/// <param name="min">Minimum amount to display</param>
		/// <param name="max">Maximum amount to display</param>
		public void SetScrollView(double min, double max)
		{
			// Sets the visible range. The request is clamped to the validated data range, and the
			// call does nothing when the clamped range is empty.
			var flags = new Internal.RepaintFlags();

			// Updates the scale info first, so the use-X-data flag read next is current.
			Ambient.UpdateScaleInfo(null, false, System.Drawing.Rectangle.Empty);
			var scaleInfo = Ambient.ScaleInfo;

			// When CanUseScaleData accepts the flag, the range grows by half a unit on each side.
			// For example, 2..5 becomes 1.5..5.5.
			if (CanUseScaleData(scaleInfo.m_bUseXData))
			{
				min -= 0.5;
				max += 0.5;
			}

			// Reversed data bounds swap the clamp: the range is widened toward the bounds, and the
			// call goes on only if min ends above max.
			if (dataMinimum > dataMaximum)
			{
				min = Math.Min(min, dataMinimum);
				max = Math.Max(max, dataMaximum);
				if (min <= max)
					return;
			}
			else
			{
				// Normal case example: with data 0..100, a request of -10..50 clamps to 0..50 and
				// goes on. A request of 60..40 returns without change.
				min = Math.Max(min, dataMinimum);
				max = Math.Min(max, dataMaximum);
				if (min >= max)
					return;
			}

			// The bounds are stored through ToLogValue. Clearing autoScrollSize and setting
			// calculateScrollFromMinMaxFlag makes the next layout derive scrolling from these
			// bounds.
			roundedMinimum = this.ToLogValue(min);
			roundedMaximum = this.ToLogValue(max);
			autoScrollSize = 0;
			calculateScrollFromMinMaxFlag = true;

			flags = Internal.RepaintFlags.RepaintAxes | Internal.RepaintFlags.RepaintMargins;

			// The legend is repainted only for the primary non-Y axis, and only when that axis
			// shows in the legend.
			if (IsPrimaryNonY() && ((Internal.ILegendItemCollection)this).ShowInLegend)
				flags |= Internal.RepaintFlags.RepaintLegend;

			Repaint(flags);
		}

		/// <summary>
		/// Use GetScrollView() to get the scrolling view of this axis.
		/// </summary>
		/// <param name="min">Minimum amount</param>
		/// <param name="max">Maximum amount</param>
		public void GetScrollView(out double min, out double max)
		{
			this.GetScaleBounds(out min, out max, false);

			// For a non-Y axis that does not use X data, half a unit is taken off each end. For
			// example, bounds of 1.5..5.5 are reported as 2..5.
			if (!this.isYAxis && !this.Ambient.ScaleInfo.UseXData)
			{
				min = min + 0.5;
				max = max - 0.5;
			}
		}

		/// <summary>
		/// Zoom will zoom the axis to be between the values specified.
		/// </summary>
		/// <param name="min">Minimum amount</param>
		/// <param name="max">Maximum amount</param>
		public void Zoom(double min, double max)
		{
			// Store the old values
			if (!this.zoomed)
			{
				// Saves autoScrollSize only on the first zoom, so repeated zooms keep the size
				// from before any zoom for ZoomOff.
				this.zoomed = true;
				this.labelSpacing = this.autoScrollSize;
			}

			// SetScrollView clears autoScrollSize. Zoomed stays true even if SetScrollView returns
			// early, and RoundRange runs in either case.
			this.SetScrollView(min, max);
			this.RoundRange();
		}

		/// <summary>
		/// ZoomOff cancels the zoom operation.
		/// </summary>
		public void ZoomOff()
		{
			var flags = new Internal.RepaintFlags();

			if (!this.zoomed)
				return;

			// Puts back the saved size and asks for a full scale recalculation. The scroll bar is
			// repainted only for the primary non-Y axis.
			this.autoScrollSize = this.labelSpacing;
			this.zoomed = false;
			flags = Internal.RepaintFlags.RecalcScale | Internal.RepaintFlags.RepaintMargins | Internal.RepaintFlags.RepaintAxes;

			if (this.IsPrimaryNonY())
				flags |= Internal.RepaintFlags.RepaintScrollbar;

			this.Repaint(flags);
		}
		#endregion
		#endregion

		#region accessed fields
		/// <summary>
		/// Protected accessors over the validated data range, the view range and the pixel scale.
		/// </summary>
		protected double MinValidated
		{
			get { return dataMinimum; }
			set { dataMinimum = value; }
		}
		protected double MaxValidated
		{
			get { return dataMaximum; }
			set { dataMaximum = value; }
		}
		protected double MinView
		{
			get { return roundedMinimum; }
			set { roundedMinimum = value; }
		}
		protected double MaxView
		{
			get { return roundedMaximum; }
			set { roundedMaximum = value; }
		}
		protected double CalculatedPixelsPerUnit
		{
			get { return pixelScale; }
			set { pixelScale = value; }
		}
		protected int PaneOffsetFromMin
		{
			get { return bottomPadding; }
		}
		/// <summary>
		/// Sets pixelSize directly, with no repaint.
		/// </summary>
		protected void UpdateScrollSize(Int32 value)
		{
			pixelSize = value;
		}
		#endregion
		#region internal & misc methods
		/// <summary>
		/// Disposes the gridline collection and sets it to null, so a later CustomGridLines call
		/// creates a new one.
		/// </summary>
		internal void DisposeGridLines()
		{
			if (customGridLines != null)
			{
				((System.IDisposable)customGridLines).Dispose();
				customGridLines = null;
			}
		}
		private bool HasStyle(AxisStyles style)
		{
			return (styles & style) != 0;
		}

		private void SetStyle(AxisStyles style, bool value)
		{
			if (value)
			{
				styles |= style;
			}
			else
			{
				// Clears the given bits by masking with their complement, and leaves all other
				// bits as they were.
				styles = (AxisStyles)((int)this.styles & ~(int)style);
			}
		}
		#endregion
		#region internal methods
		#region ScaleChange
		/// <summary>
		/// Runs one layout pass. The range, title dock, scale calculator and margins are updated
		/// first, then the step and scroll are computed from the usable length.
		/// </summary>
		internal void LayoutAxis(ScaleInfoBase scaleInfo, Internal.IGraphicsEx graphics, int width, int height, Int32 nearMargin, Int32 farMargin)
		{
			UpdateScaleRange(scaleInfo);
			UpdateTitleDock(scaleInfo);
			UpdateCachedData(scaleInfo);
			SetMargins(nearMargin, farMargin);

			int size = isYAxis ? height : width;
			// The usable length is the axis's width or height, less bottomPadding and endGap.
			size -= bottomPadding + endGap;

			// A hidden axis resets its scroll range and skips step and scroll calculation, but
			// still sets its scale factor.
			if (!this.Visible)
			{
				ResetScrollRange();
			}
			else
			{
				CalculateStep(scaleInfo, graphics, size, false);
				RefreshScroll(scaleInfo, size, false);
			}

			SetScaleFactor(size, false);

			if (HasVisibleScrollBar(scaleInfo))
				UpdateScrollBar(scaleInfo, size);

			// ORs this axis's repaintFlags into the margins used across all axes.
			scaleInfo.m_usedMargins = (Internal.UsedMargins)((int)scaleInfo.m_usedMargins | (int)repaintFlags);
		}

		private void UpdateCachedData(ScaleInfoBase scaleInfo)
		{
			axisScale = CreateDataSource(scaleInfo, null);
		}

		/// <summary>
		/// Picks a calculator. Custom steps come first, then DateTimeScale for date formats that
		/// have no labels, and AxisScaler otherwise.
		/// </summary>
		internal AxisScaleCalculator CreateDataSource(ScaleInfoBase scaleInfo, IData data)
		{
			IDataArray xValues;
			int points;
			DravoTec.WinForms.Internal.ILabelCollection labels;

			if (customSteps != null)
				return new CustomStepScale(this, customSteps);

			if (data != null)
			{
				xValues = data.X;
				points = data.Points;
			}
			else
			{
				// With no data passed in, X values come from the scale info only for the primary
				// non-Y axis when m_bUseXData is false. The point count comes from the ambient's
				// ScaleInfo, not from the scaleInfo argument.
				if (this.IsPrimaryNonY() && !scaleInfo.m_bUseXData)
					xValues = scaleInfo.m_data.X;
				else
					xValues = null;

				points = Ambient.ScaleInfo.m_pointCount;
			}

			if (valueFormat.Format >= AxisFormat.Date)
			{
				labels = GetLabels();
				if (labels.IsEmpty)
					return new DateTimeScale(this, xValues, points);
			}

			return new AxisScaler(this, xValues, points);
		}

		internal void SetExtent(System.Double value)
		{
			extent = value;
		}
		#endregion
		#endregion
	}
}
