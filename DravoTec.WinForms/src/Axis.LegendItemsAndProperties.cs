/*
 * Lets an axis act as a source of legend items, and exposes its scale, label and scroll settings
 * as properties. The legend code calls BeforeLoop to set the first, last and current point on a
 * PaintMarkBase, then calls NextItem again and again until it returns false; AfterLoop does
 * nothing. Each item's label comes from the label collection, then from shared X values, then from
 * key labels, and last from a localized mask holding the 1-based point number. Most setters store
 * a value and call Repaint with flags naming what to redo, while the label collections and the
 * data format are built on first read.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Globalization;
using DravoTec.WinForms.Internal;
using DravoTec.WinForms.Internal.Highlight;

namespace DravoTec.WinForms
{
	public abstract partial class Axis : AxisSectionBase, IPersistable, ILegendItemCollection, IScrollBarContainer, IUIObjPaint, IUIObjectTrack, IHighlightObject, IRequiresAmbient, IRequiresIndex, IDisposable
	{
		/// <summary>
		/// Repaint flags the setters below pass to Repaint; many setters also OR in the current
		/// repaintFlags field.
		/// </summary>
		private const RepaintFlags ScaleRepaint = (RepaintFlags)16;

		private const RepaintFlags LabelsRepaint = (RepaintFlags)32;

		private const RepaintFlags LogScaleRepaint = (RepaintFlags)256;

		private const RepaintFlags LabelLayoutRepaint = (RepaintFlags)524288;

		private const RepaintFlags InvertedRepaint = (RepaintFlags)8388655;

		/// <summary>
		/// Style bit that the LabelAngle and Staggered setters clear whenever either is assigned.
		/// </summary>
		private const AxisStyles AutoLabelLayoutStyle = (AxisStyles)33554432;

		bool ILegendItemCollection.ShowInLegend
		{
			get
			{
				// The order matters: CustomLegend hides the axis items even when OneSeries or
				// EachBar is set; with none of these, items show only when key labels exist.
				if ((Ambient.ScaleInfo.m_dwTypeProp & GalleryProp.CustomLegend) != 0)
					return false;
				if ((Ambient.ScaleInfo.m_dwTypeProp & GalleryProp.OneSeries) != 0)
					return true;
				if (Ambient.ScaleInfo.IsFlag(AttributesFlags.EachBar))
					return true;
				if (keyLabelCollection == null)
					return false;
				return keyLabelCollection.Count > 0;
			}
		}

		/// <summary>
		/// Counts legend entries. Example: with some blank labels, 5 visible marks out of 20 points
		/// and scrollOffset 3, labels 3..7 are checked and one blank gives 4. With blanks but every
		/// point visible it returns CountNotEmpty, and with no blanks it returns m_nNumMark.
		/// </summary>
		int ILegendItemCollection.CountVisible()
		{
			bool hasEmptyLabels = labelCollection != null && labelCollection.CountNotEmpty != labelCollection.Count;
			if (hasEmptyLabels && Ambient.ScaleInfo.m_nNumMark != Ambient.ScaleInfo.m_pointCount)
			{
				int count = Ambient.ScaleInfo.m_nNumMark;
				for (int i = 0; i < Ambient.ScaleInfo.m_nNumMark; i++)
				{
					// Checks the m_nNumMark visible marks, so only a blank label inside the
					// visible range lowers the result.
					if (labelCollection[scrollOffset + i].Length == 0)
						count--;
				}
				return count;
			}
			if (hasEmptyLabels)
				return labelCollection.CountNotEmpty;
			return Ambient.ScaleInfo.m_nNumMark;
		}

		bool ILegendItemCollection.HasKeyLegends
		{
			get
			{
				return HasKeyLegends;
			}
		}

		private bool HasLegends
		{
			get
			{
				return labelCollection != null && labelCollection.Count != 0;
			}
		}

		private bool HasKeyLegends
		{
			get
			{
				if (keyLabelCollection != null)
					return keyLabelCollection.Count != 0;
				return false;
			}
		}

		/// <summary>
		/// Both conditions must hold; shared X values are the second source of label text, after
		/// the label collection.
		/// </summary>
		private static bool HasSharedXData(ScaleInfoBase scaleInfo)
		{
			return scaleInfo.m_data.X.HasData && scaleInfo.m_data.X.Shared;
		}

		/// <summary>
		/// A line sample is drawn only for galleries that need a pen and only when not drawn in 3D.
		/// </summary>
		bool ILegendItemCollection.DrawLine(PaintMarkBase paintMark)
		{
			return (paintMark.m_dwTypeProp & GalleryProp.NeedPen) != 0 && !paintMark.IsFlag(AttributesFlags.Show3D);
		}

		/// <summary>
		/// Example: visibleOnly with scroll position 10 and 5 marks gives points 10..14; reverse
		/// swaps them to 14..10 with sign -1. The current point then starts at 15, so the first
		/// NextItem step lands on 14. cancel is never set here.
		/// </summary>
		void ILegendItemCollection.BeforeLoop(PaintMarkBase paintMark, bool reverse, bool visibleOnly, ref bool cancel)
		{
			if (visibleOnly)
			{
				paintMark.m_firstPoint = paintMark.m_scaleInfo.m_nScrollPos;
				paintMark.m_lastPoint = paintMark.m_firstPoint + paintMark.m_scaleInfo.m_nNumMark - 1;
			}
			else
			{
				paintMark.m_firstPoint = 0;
				paintMark.m_lastPoint = paintMark.m_scaleInfo.m_pointCount - 1;
			}
			if (reverse)
				PersistenceHelper.Swap(ref paintMark.m_firstPoint, ref paintMark.m_lastPoint);
			paintMark.m_pointSign = reverse ? -1 : 1;
			paintMark.m_currentPoint = paintMark.m_firstPoint - paintMark.m_pointSign;
		}

		void ILegendItemCollection.AfterLoop(PaintMarkBase paintMark)
		{
		}

		bool ILegendItemCollection.NextItem(PaintMarkBase paintMark, bool selected, out string keyText, out string labelText, out ILegendBoxItem item, out int index)
		{
			// The out values are reset first, so a false return leaves null texts and index -1.
			labelText = null;
			keyText = null;
			item = null;
			index = -1;
			// Stops only when the current point equals the last, so the last point is yielded
			// exactly once before the stop.
			if (paintMark.m_currentPoint == paintMark.m_lastPoint)
				return false;
			paintMark.m_currentPoint += paintMark.m_pointSign;
			index = paintMark.m_currentPoint;
			// The point is selected before GDI objects are created, so the pens and brushes
			// reflect this point's attributes.
			paintMark.SelectPoint(-1, paintMark.m_currentPoint, false);
			paintMark.CreateGDIObjects(false);
			// The marker is forced to a rectangle when the gallery has no marker, or when it is
			// drawn in 3D and is not Scatter.
			if ((paintMark.m_dwTypeProp & GalleryProp.Marker) == 0 || (paintMark.IsFlag(AttributesFlags.Show3D) && paintMark.m_attributesThis.gallery != Gallery.Scatter))
				paintMark.m_attributesThis.markerShape = MarkerShape.Rect;
			if (HasLegends)
				labelText = labelCollection[paintMark.m_currentPoint];
			else if (HasSharedXData(paintMark.m_scaleInfo))
				labelText = GetValueFormat().FormatNumber(paintMark.m_scaleInfo.m_data.X[paintMark.m_currentPoint]);
			if (HasKeyLegends)
				keyText = keyLabelCollection[paintMark.m_currentPoint];
			if (labelText == null)
				labelText = keyText;
			// Last fallback. Example: point 2 formats the mask with 3, and keyText becomes "3" if
			// no key label was found.
			if (labelText == null)
			{
				string mask = Ambient.GetStringFromTable("LegMask.Values");
				CultureInfo culture = Ambient.Culture;
				labelText = string.Format(culture, mask, paintMark.m_currentPoint + 1);
				if (keyText == null)
					keyText = (paintMark.m_currentPoint + 1).ToString(culture);
			}
			return true;
		}

		/// <summary>
		/// Gives the key column size and the label column size. The key size comes from key labels,
		/// or is empty when labels or shared X values will be shown, or else is the width of
		/// dataMaximum as an integer. A measuredText value set by the key labels is overwritten by
		/// the label branch that follows.
		/// </summary>
		Size ILegendItemCollection.GetTextExtent(IGraphicsEx graphics, Font font, out bool measuredText, out Size keySize)
		{
			if (HasKeyLegends)
			{
				keySize = keyLabelCollection.GetTextExtent(graphics, font, true, out measuredText);
			}
			else if (HasLegends || HasSharedXData(Ambient.ScaleInfo))
			{
				keySize = Size.Empty;
			}
			else
			{
				measuredText = true;
				string maximumText = ((int)dataMaximum).ToString(Ambient.Culture);
				keySize = graphics.MeasureString(maximumText, font).ToSize();
			}
			if (HasLegends)
				return labelCollection.GetTextExtent(graphics, font, true, out measuredText);
			if (HasSharedXData(Ambient.ScaleInfo))
			{
				measuredText = false;
				// measuredText is false here because the size comes from MeasureLabelSize rather
				// than from measuring the label text.
				return MeasureLabelSize(graphics, font, true);
			}
			measuredText = true;
			string mask = Ambient.GetStringFromTable("LegMask.Values");
			string text = string.Format(Ambient.Culture, mask, (int)dataMaximum);
			return graphics.MeasureString(text, font).ToSize();
		}

		bool ILegendItemCollection.GetHighlightArgs(Chart chart, int point, HighlightEventArgs args)
		{
			// The resolver gets -1 as the series and the point index; Immediate is added to the
			// existing mode, and the method always returns true.
			args.Resolver = new SeriesPointResolver(chart, -1, point);
			args.Mode |= HighlightModes.Immediate;
			return true;
		}

		ILabelCollection ILegendItemCollection.Labels
		{
			get
			{
				// Uses labelCollection first, then keyLabelCollection; when both are null, reading
				// Labels creates labelCollection.
				ILabelCollection labels = labelCollection != null ? labelCollection : keyLabelCollection;
				if (labels == null)
					labels = Labels;
				return labels;
			}
		}

		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		[Browsable(false)]
		public ValueFormat DataFormat
		{
			get
			{
				// Created on first read and bound to the Ambient of that moment.
				if (altValueFormat == null)
					altValueFormat = new ValueFormat(Ambient);
				return altValueFormat;
			}
		}

		[EldevexDescription("Axis.ScaleUnit")]
		[NotifyParentProperty(true)]
		[DefaultValue(1d)]
		public double ScaleUnit
		{
			get
			{
				return scaleUnitValue;
			}
			set
			{
				// Zero is replaced by 1 so the unit is never zero; negative values are kept.
				scaleUnitValue = value == 0d ? 1d : value;
				Repaint(repaintFlags | ScaleRepaint | LabelsRepaint);
			}
		}

		[NotifyParentProperty(true)]
		[EldevexDescription("Axis.Step")]
		[DefaultValue(0d)]
		public double Step
		{
			get
			{
				// In design mode an automatic step reads as 0.
				if (IsAutoStep && Ambient != null && Ambient.DesignMode)
					return 0d;
				return stepValue;
			}
			set
			{
				stepValue = value;
				// Negative values are stored but cause no repaint.
				if (value >= 0d)
					Repaint(ScaleRepaint | LabelsRepaint);
			}
		}

		[NotifyParentProperty(true)]
		[DefaultValue(0d)]
		[EldevexDescription("Axis.MinorStep")]
		public double MinorStep
		{
			get
			{
				// In design mode any non-positive minor step reads as 0; outside design mode the
				// raw value is returned.
				if (minorStepValue <= 0d && Ambient != null && Ambient.DesignMode)
					return 0d;
				return minorStepValue;
			}
			set
			{
				minorStepValue = value;
				Repaint(ScaleRepaint | LabelsRepaint);
			}
		}

		[EldevexDescription("Axis.LogBase")]
		[DefaultValue(0d)]
		[NotifyParentProperty(true)]
		public double LogBase
		{
			get
			{
				return logBaseValue;
			}
			set
			{
				logBaseValue = value;
				Repaint(repaintFlags | ScaleRepaint | LabelsRepaint | LogScaleRepaint);
			}
		}

		[EldevexDescription("Axis.Font")]
		[NotifyParentProperty(true)]
		public Font Font
		{
			get
			{
				return ambientFont.Get(Ambient);
			}
			set
			{
				ambientFont.Set(value);
				Repaint(repaintFlags | LabelsRepaint);
			}
		}

		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		[Browsable(false)]
		public AxisStyles Style
		{
			get
			{
				return styles;
			}
			set
			{
				styles = value;
				Repaint(repaintFlags | ScaleRepaint | LabelsRepaint | LabelLayoutRepaint);
			}
		}

		[Browsable(false)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public double PixelsPerUnit
		{
			get
			{
				return pixelScale;
			}
			// The value goes into autoScrollSize, the field AutoScroll tests, so any nonzero value
			// turns AutoScroll on.
			set
			{
				autoScrollSize = value;
				Repaint(ScaleRepaint | LabelsRepaint);
			}
		}

		[DefaultValue(false)]
		[EldevexDescription("Axis.AutoScroll")]
		[NotifyParentProperty(true)]
		public bool AutoScroll
		{
			get
			{
				return autoScrollSize != 0d;
			}
			set
			{
				// Turning it on keeps an existing size and uses 40 only when none was set.
				if (value)
				{
					if (autoScrollSize == 0d)
						autoScrollSize = 40d;
				}
				else
				{
					autoScrollSize = 0d;
				}
				Repaint(repaintFlags | LabelsRepaint);
			}
		}

		[DefaultValue(1d)]
		[EldevexDescription("Axis.LabelValue")]
		[NotifyParentProperty(true)]
		public double LabelValue
		{
			get
			{
				return labelValueScale;
			}
			set
			{
				// Zero is replaced by 1; negative values are kept.
				labelValueScale = value == 0d ? 1d : value;
				Repaint(repaintFlags | ScaleRepaint | LabelsRepaint);
			}
		}

		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		[Browsable(false)]
		public LabelCollection Labels
		{
			get
			{
				// Created on first read; ILegendItemCollection.Labels falls back to this property.
				if (labelCollection == null)
					labelCollection = CreateLabelCollection();
				return (LabelCollection)labelCollection;
			}
		}

		[Browsable(false)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public LabelCollection KeyLabels
		{
			get
			{
				if (keyLabelCollection == null)
					keyLabelCollection = CreateLabelCollection();
				return (LabelCollection)keyLabelCollection;
			}
		}

		[NotifyParentProperty(true)]
		[EldevexDescription("Axis.LabelAngle")]
		public short LabelAngle
		{
			get
			{
				return labelAngleValue;
			}
			set
			{
				labelAngleValue = value;
				// The angle is normalized in place, then the auto layout bit is cleared.
				GeometryHelper.NormalizeAngle(ref labelAngleValue);
				styles &= ~AutoLabelLayoutStyle;
				Repaint(repaintFlags | LabelsRepaint | LabelLayoutRepaint);
			}
		}

		[Browsable(false)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public bool AutoScale
		{
			get
			{
				return HasStyle(AxisStyles.AutoScale);
			}
			set
			{
				SetStyle(AxisStyles.AutoScale, value);
			}
		}

		[DefaultValue(false)]
		[EldevexDescription("Axis.Notify")]
		[NotifyParentProperty(true)]
		public bool Notify
		{
			get
			{
				return HasStyle(AxisStyles.Notify);
			}
			set
			{
				SetStyle(AxisStyles.Notify, value);
				Repaint();
			}
		}

		[NotifyParentProperty(true)]
		[DefaultValue(0)]
		[EldevexDescription("Axis.FirstLabel")]
		public int FirstLabel
		{
			get
			{
				return firstLabelIndex;
			}
			set
			{
				firstLabelIndex = value;
				Repaint(LabelsRepaint);
			}
		}

		[EldevexDescription("Axis.Staggered")]
		[NotifyParentProperty(true)]
		public bool Staggered
		{
			get
			{
				return HasStyle(AxisStyles.Show2Levels);
			}
			set
			{
				SetStyle(AxisStyles.Show2Levels, value);
				styles &= ~AutoLabelLayoutStyle;
				Repaint(repaintFlags | ScaleRepaint | LabelsRepaint | LabelLayoutRepaint);
			}
		}

		[DefaultValue(false)]
		[EldevexDescription("Axis.Inverted")]
		[NotifyParentProperty(true)]
		public bool Inverted
		{
			get
			{
				return HasStyle(AxisStyles.Inverted);
			}
			set
			{
				// NormalizeRanges runs before the flag changes, only when minValue no longer holds
				// double.MaxValue and its order against dataMax conflicts with the new direction.
				if (minValue != double.MaxValue && (value ? minValue < dataMax : minValue > dataMax))
					NormalizeRanges();
				SetStyle(AxisStyles.Inverted, value);
				Repaint(InvertedRepaint);
			}
		}

		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		[Browsable(false)]
		public int Separation
		{
			get
			{
				return separation;
			}
			set
			{
				separation = value;
				Repaint(repaintFlags | LabelsRepaint);
			}
		}

		[NotifyParentProperty(true)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
		[EldevexDescription("Axis.Line")]
		public Line Line
		{
			get
			{
				return axisLine;
			}
		}

		[Browsable(false)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public int ScrollPosition
		{
			get
			{
				return scrollOffset;
			}
			set
			{
				int position = value;
				// Negative positions are clamped to 0, and an unchanged position returns early.
				if (position < 0)
					position = 0;
				if (position == scrollOffset)
					return;
				scrollOffset = position;
				// While RepaintDisable is nonzero the offset is stored, but the scale info is not
				// updated and nothing is repainted.
				if (RepaintDisable == 0)
				{
					UpdateScrollPosition(Ambient.ScaleInfo);
					Repaint(ScaleRepaint | LabelsRepaint);
				}
			}
		}

		[Browsable(false)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public int ScrollSize
		{
			get
			{
				// Scale info is refreshed first so pixelSize is current when read.
				Ambient.UpdateScaleInfo(null, false, Rectangle.Empty);
				return pixelSize;
			}
		}

		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		[Browsable(false)]
		public bool Horizontal
		{
			get
			{
				// Without an Ambient, the direction comes only from isYAxis.
				if (Ambient == null)
					return !isYAxis;
				return IsHorizontal(Ambient.ScaleInfo);
			}
		}
	}
}
