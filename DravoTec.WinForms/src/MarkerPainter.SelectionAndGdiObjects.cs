/*
 * Prepares the per-series and per-point attribute sets used to paint markers and point labels, and
 * builds the brushes, pens and fonts those attributes need. SelectSeries prepares a series'
 * attributes and may switch to a series index supplied by the gallery, then calls LayoutMarkers
 * and resets accumulators. SelectPoint clones the shared base set m_seriesBaseAttributes when a
 * point needs its own values, then applies stored point settings, X-axis attributes, highlight and
 * monochrome. It records the affected flags in m_changedFlags. SetupPointLabels and
 * CreateGDIObjects read those flags to decide which GDI objects to rebuild.
 */
using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;
using DravoTec.WinForms;
using DravoTec.WinForms.Adornments;
using DravoTec.WinForms.Internal;

#pragma warning disable 1591
namespace DravoTec.WinForms
{
	internal sealed partial class MarkerPainter : PaintMarkBase
	{
		/// <summary>
		/// Reads the scale bounds of both axes and picks the baseline m_fZero. Without BreakZero
		/// the baseline is the Y minimum. With it, the baseline is zero when the range spans zero,
		/// otherwise the bound nearest zero; for example, a range of -5..-2 gives -2.
		/// </summary>
		void LayoutMarkers()
		{
			if (m_bAxis) 
			{
				m_axisY.GetScaleBounds(out m_minY, out m_maxY, true);
				m_axisX.GetScaleBounds(out m_minX, out m_maxX, true);
				double min = m_axisY.Min, max = m_axisY.Max;
				if (min > max)
					PersistenceHelper.Swap(ref min, ref max);
				if ((m_axisY.Style & AxisStyles.BreakZero) == 0)
					m_fZero = m_minY;
				else if (m_minY <= 0 && m_maxY >= 0)
					m_fZero = 0d;
				else if (m_maxY < 0)
					m_fZero = m_maxY;
				else
					m_fZero = m_minY;
			}

			// The marker shape comes from ChartAttributes only when the gallery draws markers and
			// IsMulti reports no varying MarkerShape. Galleries without markers always get None.
			if ((m_dwTypeProp & GalleryProp.Marker) != 0)
			{
				if (!IsMulti(MultiFlag.MarkerShape))
					m_attributesThis.markerShape = ChartAttributes.markerShape;
			}
			else
				m_attributesThis.markerShape = MarkerShape.None;

			if (IsMulti(MultiFlag.Gallery))
				m_bFirst = true;

			// m_zMax is split into m_nDepth slots. With m_zMax 120 and depth 3, m_zDist is 40, and
			// a volume of 50 gives m_zWidth 40*50/100 = 20. At depth 1 or less, the width is the
			// whole slot.
			m_zDist = m_scaleInfo.m_zMax / m_nDepth;
			if (m_nDepth <= 1)
				m_zWidth = m_zDist;
			else
				m_zWidth = m_zDist*m_attributesThis.volume/100;

			// When no point-level label settings are stored, labels are set up here once per
			// series instead of in SelectPoint.
			if (!LabelDispatcher.ShouldSerializePoint())
				SetupPointLabels(false);
		}
		/// <summary>
		/// Returns the series index actually prepared, which callers must use. While a point is
		/// current, the gallery may name another series through DynamicSeries. If it does not, and
		/// both gallery type and index differ from the chart's, the main gallery is asked through
		/// DynamicSeriesOnMainGallery.
		/// </summary>
		public override int SelectSeries(int series)
		{
			object attr;
			PrepareSeriesAttributes(series);
			if (m_currentPoint != -1)
			{
				attr = m_attributesThis.galleryType.GetAttr(m_attributesThis.galleryIndex, GalleryAttribute.DynamicSeries, 0, this);
				if (attr == null
					&& m_attributesThis.galleryType
					!=
					ChartAttributes.galleryType
					&& m_attributesThis.galleryIndex
					!=
					ChartAttributes.galleryIndex)
					attr = ChartAttributes.galleryType.GetAttr(ChartAttributes.galleryIndex, GalleryAttribute.DynamicSeriesOnMainGallery, 0, this);
				if (attr != null && (int)attr != series)
				{
					series = (int)attr;
					PrepareSeriesAttributes(series);
				}
			}
			LayoutMarkers();
			ResetAccumulators();
			return series;
		}
		/// <summary>
		/// Returns true whenever stored point settings exist, or when DimOrHighlight reports a
		/// change. Attributes use the index mapped by GetPointIndex, while DimOrHighlight receives
		/// the caller's original index.
		/// </summary>
		public override bool SelectPoint(int series, int nPoint, bool bQueryMouse)
		{
			bool bDimOrHighlight = false;
			bool bRediscoverAttributes = false;
			AttributesBase pyramidAttr;
			bool bHighlightOrHoverToSet = false;
			bool bLabelsToSet = false;
			// Keeps the previous point's mask so that values it overrode are also flagged, and GDI
			// objects are rebuilt back to series values.
			MultiFlag multi = 0;
			if (m_attributesThis != m_seriesBaseAttributes)
				multi = this.m_attributesThis.multiMask;
			int oldPoint = nPoint;
			nPoint = this.m_scaleInfo.m_data.GetPointIndex(nPoint);

			if ((m_dwTypeProp & GalleryProp.OneSeries) != 0)
				bRediscoverAttributes = true;
			else
				bRediscoverAttributes = IsFlag(AttributesFlags.EachBar);

			// Attributes taken from the X axis for the previous point are dropped before this
			// point is handled.
			if (m_attributesFromAxisX)
				m_attributesThis = m_seriesBaseAttributes;

			// Attributes are cloned before being changed per point, so the shared base set m_seriesBaseAttributes is
			// never changed.
			if (bRediscoverAttributes)
			{
				m_attributesThis = m_seriesBaseAttributes.Clone();
				ApplyDefaultStyle(m_attributesThis, nPoint);
			}

			if (LabelDispatcher.ShouldSerializePoint())
			{
				if (!bRediscoverAttributes)
					m_attributesThis = m_seriesBaseAttributes.Clone();
				// ChangedAttr records whether this point has stored attributes of its own.
				if (LabelDispatcher.Points.SelectPoint(series, nPoint, m_attributesThis))
					this.m_flags |= PaintMarkFlags.ChangedAttr;
				else
					this.m_flags &= ~PaintMarkFlags.ChangedAttr;
				bLabelsToSet = true;
				if (m_modeHighlight != HighlightModes.None)
					bHighlightOrHoverToSet = true;
				bDimOrHighlight = true;
			}
			else if (m_modeHighlight != HighlightModes.None)
			{
				// Highlighting is rerun when a highlight flag from an earlier point is still set
				// or attributes were re-derived. Either way it works on a clone, never on the base
				// set.
				bHighlightOrHoverToSet = (m_flags & (PaintMarkFlags.HighlightPoint | PaintMarkFlags.HighlightMarker)) != 0 || bRediscoverAttributes;
				if (bHighlightOrHoverToSet)
				{
					if (!bRediscoverAttributes)
						m_attributesThis = m_seriesBaseAttributes.Clone();
					bLabelsToSet = true;
				}
			}

			m_attributesThis.pointIndex = nPoint;
			m_attributesFromAxisX = false;
			if (m_bPointAttrAxis)
			{
				// The X axis may return a replacement set for this point. It becomes current and
				// is discarded again at the next call.
				pyramidAttr = m_axisX.ApplyAttributes(m_attributesThis);
				if (pyramidAttr != null)
				{
					m_attributesFromAxisX = true;
					m_attributesThis = pyramidAttr;
					bLabelsToSet = true;
				}
			}
			if (bHighlightOrHoverToSet)
				bDimOrHighlight |= DimOrHighlight(series, oldPoint, bQueryMouse);
			// Monochrome runs after point, axis and highlight settings, so its colors win.
			ApplyMonochrome(m_attributesThis);
			if (m_attributesThis != m_seriesBaseAttributes)
				m_changedFlags |= multi | m_attributesThis.multiMask;
			if (bLabelsToSet)
				SetupPointLabels(false);
			return bDimOrHighlight;
		}
		/// <summary>
		/// bInvert forces setup even while detecting or while labels are hidden. The font,
		/// alignments and offsets are recomputed only when no font exists yet or a label-related
		/// flag changed. The cached m_udtLabels objects are then disposed, so they are recreated
		/// with the new settings.
		/// </summary>
		void SetupPointLabels(bool bInvert)
		{
			if (m_bDetecting && !bInvert)
				return;

			if (
				!bInvert
				&&
				!m_attributesThis.pointLabels.visible
				&&
				(m_dwTypeProp & GalleryProp.ForcePointLabel) == 0
				)
				return;

			if (
				m_labelFont == null
				||
				(m_changedFlags &
					(MultiFlag.PointLabelFont | MultiFlag.PointLabelTextColor | MultiFlag.PointLabelAngle |
						MultiFlag.PointLabelAlignment | MultiFlag.AxisY)
					)
					!= 0)
			{
				if (m_attributesThis.pointLabels.font != null)
					m_labelFont = m_attributesThis.pointLabels.font;
				else
					m_labelFont = ((IAmbientDisplay)DataAmbient).AmbientFont;
				m_labelsAlignment = m_attributesThis.pointLabels.alignment;
				m_labelsLineAlignment = m_attributesThis.pointLabels.lineAlignment;

				if (m_axisY.Inverted)
				{
					m_labelsAlignment = FlipAlignment(m_labelsAlignment);
					m_labelsLineAlignment = FlipAlignment(m_labelsLineAlignment);
				}

				// In stacked charts, m_cyLabel is negated and the line alignment is flipped again.
				m_cyLabel = (int)m_gx.GetFontHeight(this.m_labelFont);
				if (ChartAttributes.stacked != 0)
				{
					m_labelsLineAlignment = FlipAlignment(m_labelsLineAlignment);
					m_cyLabel = -m_cyLabel;
				}

				// In horizontal charts, the two alignments trade roles, each one flipped.
				if (m_scaleInfo.m_bHorizontal)
				{
					StringAlignment temp = m_labelsAlignment;
					m_labelsAlignment = FlipAlignment(m_labelsLineAlignment);
					m_labelsLineAlignment = FlipAlignment(temp);
				}

				if (m_scaleInfo.m_bHorizontal)
				{
					// In horizontal charts, the user offset is rotated by swapping X and Y. In
					// both orientations the resulting Y is negated.
					m_labelOffsetUser.X = m_attributesThis.pointLabels.offset.Y;
					m_labelOffsetUser.Y = -m_attributesThis.pointLabels.offset.X;
				}
				else
				{
					m_labelOffsetUser.X = m_attributesThis.pointLabels.offset.X;
					m_labelOffsetUser.Y = -m_attributesThis.pointLabels.offset.Y;
				}

				if (m_udtLabels != null)
				{
					m_udtLabels.Dispose();
					m_udtLabels = null;
				}
				if (m_udtLabelsInvert != null)
				{
					m_udtLabelsInvert.Dispose();
					m_udtLabelsInvert = null;
				}
			}
			if ((m_labelBackBrush == null && !m_attributesThis.pointLabels.backColor.IsEmpty) || (m_changedFlags & MultiFlag.PointLabelBackColor) != 0)
			{
				// The brush is disposed only while m_labelOrganizer is null; otherwise it is left alone.
				if (m_labelBackBrush != null && m_labelOrganizer == null)
				{
					m_labelBackBrush.Dispose();
					m_labelBackBrush = null;
				}
				if (!m_attributesThis.pointLabels.backColor.IsEmpty)
					m_labelBackBrush = new SolidBrush(m_attributesThis.pointLabels.backColor);
			}

			if (
				(m_labelBorderPen == null && !m_attributesThis.pointLabels.borderColor.IsEmpty)
				|| (m_changedFlags & (MultiFlag.PointLabelBorderColor | MultiFlag.PointLabelBorderWidth)) != 0
				)
			{
				// Follows the same disposal rule as the background brush above.
				if (m_labelBorderPen != null && m_labelOrganizer == null)
				{
					m_labelBorderPen.Dispose();
					m_labelBorderPen = null;
				}
				if (!m_attributesThis.pointLabels.borderColor.IsEmpty)
					m_labelBorderPen = PersistenceHelper.MakePen(m_attributesThis.pointLabels.borderColor, m_attributesThis.pointLabels.borderWidth);
			}
		}
		/// <summary>
		/// Each property marked undefined falls back to a value derived from seriesIndex. For
		/// example, an undefined pattern with index 3 becomes (HatchStyle)3. The alternate color is
		/// faded from the chosen color. The flags are set in both the painter mask and the set's
		/// mask, so the matching objects get rebuilt.
		/// </summary>
		void ApplyDefaultStyle(AttributesBase attributesThis, int seriesIndex)
		{
			attributesThis.pattern = ChartAttributes.pattern == (HatchStyle)(-1) ?	// undefined property
				(HatchStyle)seriesIndex : ChartAttributes.pattern;

			attributesThis.color = ChartAttributes.color.IsEmpty ?	// undefined property
				DataAmbient.GetDefaultSeriesColor(seriesIndex)
				: ChartAttributes.color;
			attributesThis.alternateColor = ChartAttributes.alternateColor.IsEmpty ?	// undefined property
				PersistenceHelper.FadeColor(BorderEffect.Opposite, attributesThis.color)
				: ChartAttributes.alternateColor;
			m_dwMultiMask |= MultiFlag.BorderColor | MultiFlag.Color | MultiFlag.Pattern;
			attributesThis.multiMask |= MultiFlag.BorderColor | MultiFlag.Color | MultiFlag.Pattern;
		}
		public void ApplyMonochrome(AttributesBase attributesThis)
		{
			if (IsStyle(ChartStyles.Monochrome))
			{
				attributesThis.alternateColor = Color.White;
				attributesThis.color = Color.Black;
				attributesThis.pointLabels.textColor = Color.Black;
				attributesThis.fillMode = FillMode.Monochrome;
			}
		}

		/// <summary>
		/// Does nothing while detecting. When bEnsureAttributes is false, the fill brush, pens and
		/// marker font are all rebuilt. When it is true, only the groups whose MultiFlag bits
		/// changed are rebuilt, and the marker font is also built if it is missing. The fill
		/// rectangle is the bounds of the Y axis's pane when pane info exists.
		/// </summary>
		public override void CreateGDIObjects(bool bEnsureAttributes)
		{
			Rectangle rect;
			if (m_bDetecting)
				return;
			m_flags &= ~(PaintMarkFlags.HighlightPoint | PaintMarkFlags.HighlightMarker);
			if (!bEnsureAttributes || (m_changedFlags & (MultiFlag.Picture|MultiFlag.FillMode|
				MultiFlag.Color|MultiFlag.BkColor|MultiFlag.Pattern))!=0)
			{
				if (m_scaleInfo.m_paneInfo==null)
					rect = m_rcChart;
				else
					rect = m_scaleInfo.m_paneInfo[m_axisY.Pane.Index].bounds;
				UpdateFillBrush(ref rect, true);
			}
			if (!bEnsureAttributes || (m_changedFlags & (MultiFlag.BorderColor|MultiFlag.BorderEffect|
				MultiFlag.BorderWidth|MultiFlag.BorderStyle|
				MultiFlag.Color|MultiFlag.LineCap))!=0)
			{
				UpdatePens();
			}
			bool bMarkerFontChanged = (m_changedFlags & (MultiFlag.MarkerSize|MultiFlag.MarkerFont))!=0;
			if (!bEnsureAttributes || ((m_dwTypeProp & GalleryProp.Marker) != 0 && (bMarkerFontChanged || m_markerFont == null)))
				CreateMarkerFont();
		}

		/// <summary>
		/// A nonnegative marker shape returns early and leaves the current font as it is. The point
		/// size is markerSize*2+1, so a size of 4 gives 9. The previous font is disposed before it
		/// is replaced.
		/// </summary>
		public void CreateMarkerFont()
		{
			string name;
			FontStyle style;
			int size;

			if ((int)m_attributesThis.markerShape >= 0)
				return;
			name = m_attributesThis.markerFont.Name;
			style = m_attributesThis.markerFont.Style;
			size = m_attributesThis.markerSize*2 + 1;
			if (m_markerFont != null)
				m_markerFont.Dispose();
			m_markerFont = new Font(name, size, style);
		}
	}
}
#pragma warning restore 1591
