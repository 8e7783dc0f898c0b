/*
 * Works out stacked values and per-series drawing state for a chart marker painter, then paints
 * one gallery or a grid of per-series galleries. ComputeStackedValue turns each point into a base
 * (m_iniValue) and a top (m_dValue) by adding into running positive and negative totals.
 * ResetAccumulators and InitPaneAccumulators clear those totals per series or per pane.
 * DrawSeriesLabels lays out the plot with ComputeGridColumns and LayoutChartArea, and wraps each
 * PaintGallery call in Prepare3DEngine and Restore3DEngine. Percentage labels are sized by
 * InitPercentageLabel and built by FormatPercentageLabel in the StringBuilder held by
 * PercLabelInfo.
 */
using System;
using System.Drawing;
using System.Drawing.Drawing2D;

//{{DRAVOTEC_GRAPHICS_BEGIN
//}}DRAVOTEC_GRAPHICS_END

using DravoTec.WinForms.Adornments;
using DravoTec.WinForms.Internal;

namespace DravoTec.WinForms
{
	sealed partial class MarkerPainter : PaintMarkBase
	{
		/// <summary>
		/// The base comes from YFrom when that data exists and UseIniValues is set. Otherwise
		/// non-negative values, or any value in accumulated percentage mode, start at the positive
		/// total, and negatives start at the negative total. A total that is still zero starts at
		/// m_fZero. Example when accumulating: with m_dAcumMax 3 and v 2, the base is 3, and both
		/// the top and m_dAcumMax become 5.
		/// </summary>
		void ComputeStackedValue()
		{
			double v = m_scaleInfo.m_data.Y[m_currentSeries, m_currentPoint];

			if (m_scaleInfo.m_data.YFrom.HasData && (m_dwTypeProp & GalleryProp.UseIniValues) != 0)
			{
				m_iniValue = m_scaleInfo.m_data.YFrom[m_currentSeries, m_currentPoint];
			}
			else if (v >= 0 || (m_nAccumulate != 0 && (m_dwTypeProp & GalleryProp.Percentage) != 0))
			{
				m_iniValue = m_dAcumMax;

				if (m_dAcumMax == 0)
				{
					m_iniValue += m_fZero;
				}
			}
			else
			{
				m_iniValue = m_dAcumMin;

				if (m_dAcumMin == 0)
				{
					m_iniValue = m_fZero - m_iniValue;
				}
			}

			// Clamping keeps the base inside the Y axis range [m_minY, m_maxY], so a stack that
			// starts off-scale is drawn from the edge.
			if (m_iniValue > m_maxY)
			{
				m_iniValue = m_maxY;
			}
			else if (m_iniValue < m_minY)
			{
				m_iniValue = m_minY;
			}

			if ((m_flags & PaintMarkFlags.UseXData) != 0)
			{
				m_dXValue = m_scaleInfo.m_data.X[m_currentSeries, m_currentPoint];
			}

			// Without accumulation the top is the raw value and the running totals stay untouched.
			if (m_nAccumulate == 0)
			{
				m_dValue = v;
				return;
			}

			m_dMarkerValue = DataValues.NormalizeValue(v);

			if ((m_dwTypeProp & GalleryProp.Percentage) != 0)
			{
				m_dMarkerValue = System.Math.Abs(m_dMarkerValue);
			}

			// The value is divided only when the total is nonzero, so a zero total leaves it
			// unscaled. Example: 25 out of a total of 100 becomes 0.25.
			if ((m_nAccumulate & ACCUMFLAG.ReplacePercentage) != 0 && m_dTotalValue != 0)
			{
				m_dMarkerValue /= m_dTotalValue;
			}

			// Negative parts go into m_dAcumMin and positive parts into m_dAcumMax, so the two
			// stacks grow in opposite directions from the baseline.
			if (m_dMarkerValue < 0)
			{
				m_dAcumMin += m_dMarkerValue;
				m_dValue = m_dAcumMin;
			}
			else
			{
				m_dAcumMax += m_dMarkerValue;
				m_dValue = m_dAcumMax;
			}
		}

		/// <summary>
		/// A gallery flagged No3D, drawn while Show3D is on, gets a default renderer and has Show3D
		/// cleared. The backup is reset first so that Restore3DEngine undoes only a swap made by
		/// this call, which means the two must be called as a pair.
		/// </summary>
		void Prepare3DEngine()
		{
			m_engine3D3DEffectsBackup = null;

			// X values are used only when X data exists and the gallery is an XY type.
			if (m_scaleInfo.m_data.X.HasData && (m_dwTypeProp & GalleryProp.XY) != 0)
			{
				m_flags |= PaintMarkFlags.UseXData;
			}
			else
			{
				m_flags &= ~PaintMarkFlags.UseXData;
			}

			if ((m_dwTypeProp & GalleryProp.No3D) != 0 && IsFlag(AttributesFlags.Show3D))
			{
				m_engine3D3DEffectsBackup		= m_engine3D;
				m_engine3D						= Renderer3D.CreateDefault();
				m_attributesThis.flags			&= ~AttributesFlags.Show3D;
			}
		}

		void Restore3DEngine()
		{
			if (m_engine3D3DEffectsBackup != null)
			{
				m_attributesThis.flags			|= AttributesFlags.Show3D;
				m_engine3D	= m_engine3D3DEffectsBackup;
			}
		}

		public void DrawSeriesLabels()
		{
			if (m_scaleInfo.m_visibleSeriesCount == 0)
			{
				return;
			}

			ILabelCollection labels = null;

			if (m_chart.ShouldSerializeSeries())
			{
				labels = m_chart.Series;
			}

			Color color;

			if (IsStyle(ChartStyles.Monochrome))
			{
				color = Color.Black;
			}
			else
			{
				color = ResolveElementColor(ElementColor.Text, Color.Empty);
			}

			using (DrawText dt = new DrawText(color, StringAlignment.Center, StringAlignment.Center))
			{
				int n1, n2;

				// The grid is used only with more than one visible series and a OneSeries or multi
				// gallery. Otherwise the whole range is painted once over the full area.
				if (m_scaleInfo.m_visibleSeriesCount > 1 &&
					((m_scaleInfo.m_dwTypeProp & GalleryProp.OneSeries) != 0 || IsMulti(MultiFlag.Gallery)))
				{
					int columns = ComputeGridColumns();
					int index = 0;

					// The step of GetReqSeries lets a gallery consume several consecutive series
					// per cell.
					for (m_currentSeries = m_scaleInfo.m_firstSeries; m_currentSeries <= m_scaleInfo.m_lastSeries; m_currentSeries += m_attributesThis.GetReqSeries())
					{
						m_firstSeries = m_lastSeries = m_currentSeries;
						SelectSeries(m_currentSeries);

						if (IsFlag(AttributesFlags.HideSeries))
						{
							continue;
						}

						// The returned vertical margin also serves as the height of the name strip
						// drawn just above the cell.
						int height = LayoutChartArea(columns, index, m_attributesThis.volume);
						Prepare3DEngine();
						PaintGallery(out n1, out n2);
						Restore3DEngine();

						if (labels != null && labels.Count > 0)
						{
							string name = labels[m_currentSeries];
							Rectangle rc = new Rectangle(m_rcChart.X, m_rcChart.Y - height, m_rcChart.Width, height);

							dt.DrawString(m_gx, m_labelFont, name, ref rc);
						}

						index++;
					}
				}
				else
				{
					m_firstSeries = m_currentSeries = m_scaleInfo.m_firstSeries;
					m_lastSeries = m_scaleInfo.m_lastSeries;
					// An index of -1 takes the full-area branch, and a volume of 100 leaves no
					// margin.
					LayoutChartArea(1, -1, 100);
					SelectSeries(m_currentSeries);
					Prepare3DEngine();
					PaintGallery(out n1, out n2);
					Restore3DEngine();
				}

				// Clearing the current object stops later drawing from being tagged with the last
				// series or point.
				m_gx.CurrentObject = null;
			}
		}

		/// <summary>
		/// Example: a 400x200 area with count 5 gives ratio 2 and ceil(sqrt(10)) = 4 columns and 2
		/// rows. Since 2*3 &gt;= 5 the loop drops to 3 columns, and it stops because 2*2 &lt; 5.
		/// Rows are not recomputed inside the loop.
		/// </summary>
		int ComputeGridColumns()
		{
			double ratio = (double)m_scaleInfo.m_rcChart.Width / m_scaleInfo.m_rcChart.Height;
			int count = m_scaleInfo.m_visibleSeriesCount - m_scaleInfo.m_nDepth + 1;
			int columns = (int)System.Math.Ceiling(System.Math.Sqrt(count * ratio));
			int rows = (count + columns - 1) / columns;

			while (rows * (columns - 1) >= count)
			{
				columns--;
			}

			return columns;
		}

		/// <summary>
		/// In grid mode the index is clamped to the last cell. The cell is cut by MulDiv and shrunk
		/// by margins that split (100 - volume) percent between both sides. Example: width 600, 3
		/// columns and volume 80 give marginX = 600*20/600 = 20.
		/// </summary>
		int LayoutChartArea(int columns, int index, int volume)
		{
			int count = m_scaleInfo.m_visibleSeriesCount - m_scaleInfo.m_nDepth + 1;
			int marginY = 0;
			RECT rcView;

			if (index >= 0)
			{
				int rows = (count + columns - 1) / columns;

				if (index >= columns * rows)
				{
					index = columns * rows - 1;
				}

				int width = m_scaleInfo.m_rcChart.Width;
				int height = m_scaleInfo.m_rcChart.Height;
				int col = index % columns;
				int row = index / columns;
				int marginX = PersistenceHelper.MulDiv(width, 100 - volume, 200 * columns);
				marginY = PersistenceHelper.MulDiv(height, 100 - volume, 200 * rows);

				rcView = new RECT(m_scaleInfo.m_rcChart.left + PersistenceHelper.MulDiv(width, col, columns),
					m_scaleInfo.m_rcChart.top + PersistenceHelper.MulDiv(height, row, rows),
					m_scaleInfo.m_rcChart.left + PersistenceHelper.MulDiv(width, col + 1, columns),
					m_scaleInfo.m_rcChart.top + PersistenceHelper.MulDiv(height, row + 1, rows));

				m_rcChart = (Rectangle)rcView;
				m_rcChart.Inflate(-marginX, -marginY);
			}
			else
			{
				rcView = m_scaleInfo.m_rcControl;
				m_rcChart = (Rectangle)m_scaleInfo.m_rcChart;
				marginY = 0;
				m_scaleInfo.m_zDesp = 0;

				// Without 3D the depth is zero and SelectView is skipped, but the Y bounds are
				// still refreshed.
				if (!IsFlag(AttributesFlags.Show3D))
				{
					m_scaleInfo.m_zMax = 0;
					m_axisY.GetScaleBounds(out m_minY, out m_maxY, true);
					return marginY;
				}

				// Depth is m_nDepthVal percent of the chart width. When the engine is not rotated,
				// part of that depth becomes a displacement (m_zDesp).
				m_scaleInfo.m_zMax = PersistenceHelper.Normalize(PersistenceHelper.MulDiv(m_rcChart.Width, m_nDepthVal, 100));

				if (!m_engine3D.Rotated)
				{
					m_scaleInfo.m_zMax = (int)(m_scaleInfo.m_zMax / 1.35355);
					m_scaleInfo.m_zDesp = (int)(m_scaleInfo.m_zMax * 0.35355);
				}
			}

			RECT rcChart = new RECT(m_rcChart.Left, m_rcChart.Top, m_rcChart.Right, m_rcChart.Bottom);
			m_engine3D.SelectView(ref rcView, ref rcChart, 0, m_scaleInfo.m_zMax);

			m_axisY.GetScaleBounds(out m_minY, out m_maxY, true);
			return marginY;
		}

		/// <summary>
		/// The sample label uses fPerc 1.00 and position -1, so it measures only the percentage
		/// text "100%" in the axis decimal format. When the legend is hidden the width grows by the
		/// widest category or shared X label, because FormatPercentageLabel then prefixes that
		/// text.
		/// </summary>
		public override void InitPercentageLabel(out PercLabelInfo pli)
		{
			pli = new PercLabelInfo();
			pli.m_sb = new System.Text.StringBuilder(128);
			pli.m_sFormat = "f" + m_axisY.GetValueFormat().Decimals;
			pli.m_pLabel = m_axisX.GetLabels();
			pli.m_nLabelCount = pli.m_pLabel.Count;
			SetupPointLabels(true);

			if (m_attributesThis.pointLabels.visible)
			{
				pli.m_szSizeLabel = m_gx.MeasureString(FormatPercentageLabel(pli, 1.00, -1), m_labelFont).ToSize();

				if (!LegendVisible)
				{
					Size empty = System.Drawing.Size.Empty;

					if (pli.m_nLabelCount != 0)
					{
						bool multiLine;
						empty = pli.m_pLabel.GetTextExtent(m_gx, m_labelFont, false, out multiLine);
					}
					else if (m_scaleInfo.m_data.X.HasData && m_scaleInfo.m_data.X.Shared)
					{
						empty = m_axisX.MeasureLabelSize(m_gx, m_labelFont, true);
					}

					pli.m_szSizeLabel.Width += empty.Width;
				}
			}
		}
		
		string FormatPercentageLabel(PercLabelInfo pli, double fPerc, int nPosition)
		{
			System.Text.StringBuilder sb;
 
			if (m_attributesThis.pointLabels.format != null)
			{
				// A custom format takes over completely and ignores both fPerc and nPosition.
				return m_chart.GetInfoString(m_attributesThis.pointLabels.format, HitType.Point, m_currentSeries, m_currentPoint, GetInfoStringFlag.None);
			}

			sb = pli.m_sb;
			// The builder is shared through pli, so it is emptied on each call, and the returned
			// string is a fresh copy.
			sb.Length = 0;
					
			if (nPosition >= 0 && !LegendVisible)
			{
				if (pli.m_nLabelCount != 0)
				{
					sb.Append(pli.m_pLabel[nPosition]);
				}
				else if (m_scaleInfo.m_data.X.HasData && m_scaleInfo.m_data.X.Shared)
				{
					sb.Append(m_axisX.GetValueFormat().FormatNumber(m_scaleInfo.m_data.X[nPosition]));
				}
			}

			if (m_attributesThis.pointLabels.visible)
			{
				if (sb.Length != 0)
				{
					sb.Append(": ");
				}

				// The fraction becomes a percent here. Example: 0.256 with one decimal prints
				// "25.6%".
				fPerc *= 100;
				sb.Append(fPerc.ToString(pli.m_sFormat, m_culture));
				sb.Append("%");
			}

			return sb.ToString();
		}


		public override string  GetPercentageLabel(PercLabelInfo pli, double fPerc)
		{
			return FormatPercentageLabel(pli, fPerc, this.m_currentPoint);
		}

		void ResetAccumulators()
		{
			// Only per-series accumulation resets here. Otherwise stacks keep growing across
			// series.
			if ((m_nAccumulate & ACCUMFLAG.PerSeries) != 0)
			{
				m_dAcumMax = m_dAcumMin = 0;

				m_dTotalSeries = m_scaleInfo.m_data.GetSeriesTotal(m_currentSeries, out m_dTotalSeriesP, out m_dTotalSeriesN);
			}
		}

		//--------------------------------------------------------------------------
		void ApplySeriesAttributes(int series)
		{
			if (m_chart.ShouldSerializeSeries())
			{
				// The clone from the defined set keeps the changes made for one series from
				// leaking into the next. The result is adopted only when ApplyAttributes reports a
				// change, while the totals are reset in every case.
				m_attributesAux = m_attributesAuxDefined.Clone();

				if (m_chart.Series.ApplyAttributes(series, m_attributesAux))
				{
					m_attributesThis = m_attributesAux;
					ApplyGalleryProp(m_attributesThis.typeProp);
				}
			}

			ResetAccumulators();
		}

		//--------------------------------------------------------------------------
		void InitPaneAccumulators(int nPane)
		{
			// The side and cluster in use are saved under nPane. If the Y axis lives in a
			// different pane, that pane's saved side, cluster, depth, pixel range, bounds and clip
			// are loaded, and depth and side-by-side never fall below 1.
			if (m_sideAndCluster == null)
				return;

			m_sideAndCluster[nPane].side = m_nSide;
			m_sideAndCluster[nPane].cluster = m_nCluster;

			int pane = m_axisY.Pane.Index;

			if (pane == nPane)
				return;

			m_dAcumMax = m_dAcumMin = 0;
			m_nDepth = System.Math.Max(m_scaleInfo.m_paneInfo[pane].depth, 1);
			m_nSideBySide = System.Math.Max(m_scaleInfo.m_paneInfo[pane].sideBySide, 1);

			m_nSide = m_sideAndCluster[pane].side;
			m_nCluster = m_sideAndCluster[pane].cluster;

			m_minYPix = m_scaleInfo.m_minYPix + m_scaleInfo.m_ySign * m_minAxisSetting[pane].OffsetFromMin;
			m_maxYPix = m_scaleInfo.m_maxYPix - m_scaleInfo.m_ySign * m_minAxisSetting[pane].OffsetFromMax;

			m_rcThisPane = m_scaleInfo.m_paneInfo[pane].bounds;

			SetClipRegion(m_rcThisPane);
		}

		//--------------------------------------------------------------------------
		void PrepareSeriesAttributes(int series)
		{
			MultiFlag mfOld = m_attributesAux.multiMask;

			bool defaultStyle = !IsFlag(AttributesFlags.EachBar);

			if (m_chart.ShouldSerializeSeries())
			{
				m_attributesAux = m_attributesAuxDefined.Clone();

				if (defaultStyle)
				{
					SeriesAttributesCollection pae = m_chart.Series;
					int position = series;

					if (pae.Count > 0)
					{
						position = m_chart.GetSeries(series).OriginalPosition;
					}

					ApplyDefaultStyle(m_attributesAux, position);
				}

				m_chart.Series.ApplyAttributes(series, m_attributesAux);
				// The marker size is stored in logical units and converted to physical units once
				// per series.
				m_attributesAux.markerSize = (short)m_scaleInfo.LogicalToPhysical(m_attributesAux.markerSize);

				// A non-stacked gallery forces Stacked.No, so the series attributes cannot turn
				// stacking on.
				if ((m_attributesAux.typeProp & GalleryProp.Stacked) == 0)
				{
					m_attributesAux.stacked = Stacked.No;
				}
			}
			else
			{
				if ((m_flags & PaintMarkFlags.HighlightSeries) != 0)
				{
					m_attributesAux = m_attributesAuxDefined.Clone();
				}

				if (defaultStyle)
				{
					ApplyDefaultStyle(m_attributesAux, series);
				}
			}

			ApplyMonochrome(m_attributesAux);
			m_attributesThis = m_attributesAux;
			m_attributesThis.seriesIndex = series;

			if ((m_flags & PaintMarkFlags.HighlightSeries) != 0)
			{
				DimOrHighlight(series, -2, false);
			}
			// m_seriesBaseAttributes, the series' attributes that per-point ones start from, is a copy: the series' own set
			// still differs from it, so SelectPoint gathers its flags and its brushes and pens are made.
			m_seriesBaseAttributes = m_attributesAux.Clone();

			ApplyGalleryProp(m_attributesThis.typeProp);

			m_axisX = m_attributesThis.axisX;
			m_axisY = m_attributesThis.axisY;

			// The multi mask is the union of the previous and the new series flags.
			m_multiMask = mfOld | m_attributesAux.multiMask;

			m_currentSeriesAttributes = series;
		}

		//--------------------------------------------------------------------------
		public override void SelectSeriesPointUIObject(int nSeries, int nPoint)
		{
		}

		/// <summary>
		/// Later drawing is tagged with this series and point so it can be identified.
		/// </summary>
		public override void SelectSeriesPointUIObject(int nSeries, int nPoint, bool inBetween)
		{
			SeriesPointIndex pi;
			pi = new SeriesPointIndex(nSeries, nPoint);
			pi.inBetween = inBetween;
			m_gx.CurrentObject = pi;
		}


		public override void SelectSeriesUIObject(int nSeries)
		{
			object o = null;
			if (m_chart.ShouldSerializeSeries())
			{
				o = m_chart.Series.GetItemOrNull(nSeries);
			}
			// When the series has no item, the previous current object is left in place.
			if(o != null)
				m_gx.CurrentObject=o;
		}
		public override void SelectPointUIObject(int point)
		{
			Object o = null;
			// The point index is mapped through GetPointIndex before the collection is looked up.
			point = m_scaleInfo.m_data.GetPointIndex(point);
			if(m_chart.ShouldSerializePoint())
				o = m_chart.Points.Item(-1, point);
			if(o != null)
				m_gx.CurrentObject=o;
		}
	}
}
