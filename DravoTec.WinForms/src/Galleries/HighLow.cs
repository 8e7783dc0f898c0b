/*
 * Draws stock-style marks (high/low, open-high-low-close, candlestick) by treating a run of 3 or 4
 * consecutive series as one group per data point. The DynamicSeries branch of GetAttr is asked for
 * each series and keeps the group state in fields: base series, group end, direction, and whether
 * the group fits. Paint reads that state, so that attribute is queried before a series is painted.
 * Paint turns each phase of the group into a value, converts it to a pixel and draws bar shapes
 * from the previous phase's pixel, kept in m_nPrevClose. RandomGalleryDesign fills sample points
 * in the same series order.
 */
using System;
using DravoTec.WinForms.Internal;

namespace DravoTec.WinForms.Galleries
{
	public sealed class HighLow : IGalleryType, IPersistable, IRequiresAmbient
	{
		/// <summary>
		/// While true, the next DynamicSeries query starts a new group; Reset sets it too.
		/// </summary>
		bool m_reset = true;
		/// <summary>
		/// First series of the current group, in painting order; m_lastSeries is the series step-1
		/// away from it.
		/// </summary>
		int m_currSeries;
		int m_lastSeries;
		/// <summary>
		/// True when the previous phase's value was clipped to the axis range; it suppresses the
		/// open tick.
		/// </summary>
		bool m_bFill;
		/// <summary>
		/// Lowest series index of the group; series m_nBase+0 through m_nBase+3 are read as its
		/// members.
		/// </summary>
		int m_nBase;
		/// <summary>
		/// Pixel of the previous phase's value; each segment spans from it to the current phase's
		/// pixel.
		/// </summary>
		int m_nPrevClose;
		/// <summary>
		/// True when series m_nBase+2 is at least m_nBase+1 at the current point; picks the middle
		/// series and the side ticks go on.
		/// </summary>
		bool m_bWSpacing;
		/// <summary>
		/// Set when the group does not fit the available series; Paint then draws nothing for it.
		/// </summary>
		bool m_bPaintOpen;
		bool m_bHighLowClose4Series;
		IAmbient m_ambient;
		string m_sName;

		public HighLow()
		{
		}

		void IPersistable.Serialize(bool ignored, IPersistBase p)
		{
			// Only the four-series flag is persisted, under this key and with default false.
			p.Serialize("HiLowClose4Series", ref m_bHighLowClose4Series, false);
		}

		void IRequiresAmbient.SetAmbient(IAmbient info)
		{
			m_ambient = info;
		}

		void IGalleryType.Reset()
		{
			m_reset = true;
		}

		int IGalleryType.GetNumSeries(int gallery)
		{
			// Plain HighLowClose uses low, close and high; every other gallery, and HighLowClose
			// with the flag set, uses 4 series.
			return (gallery == (int)Gallery.HighLowClose && !m_bHighLowClose4Series) ? 3 : 4;
		}

		GalleryProp IGalleryType.GetProperties(int numSeries)
		{
			return GalleryProp.Horz | GalleryProp.SideBySide | GalleryProp.Cylinder | GalleryProp.Axis | GalleryProp.InfoString;
		}

		object IGalleryType.GetAttr(int gallery, GalleryAttribute attribute, object value, PaintMarkBase paintInfo)
		{
			switch (attribute)
			{
				case GalleryAttribute.DynamicSeries:
				{
					// The series run from a higher index down to a lower one.
					bool backward = paintInfo.m_firstSeries > paintInfo.m_lastSeries;
					int step = ((IGalleryType)this).GetNumSeries((int)paintInfo.m_attributesThis.gallery);

					// Example: forward, current series 4, step 4 gives m_lastSeries 7 and base 4;
					// backward from 7 gives m_lastSeries 4 and the same base 4.
					if (m_reset || paintInfo.m_bFirst)
					{
						m_currSeries = paintInfo.m_currentSeries;
						m_lastSeries = (backward) ?
							m_currSeries - (step - 1) :
							m_currSeries + (step - 1);
						m_reset = false;
						m_nBase = Math.Min(m_currSeries, m_lastSeries);
						m_bWSpacing = true;
						m_bPaintOpen = false;
					}
					else if ((paintInfo.m_currentSeries == m_lastSeries) &&
						((paintInfo.m_currentPoint == paintInfo.m_lastPoint) || !paintInfo.IsFlag(AttributesFlags.Cluster)))
					{
						// The group's final series on the last point, or on any point when not
						// clustered, closes the group so the next query starts fresh.
						m_reset = true;
					}

					int series = m_nBase;

					if (gallery != (int)Gallery.HighLowClose)
					{
						IData data = paintInfo.m_scaleInfo.m_data;
						IDataArray ay = data.Y;

						if (paintInfo.IsMulti(MultiFlag.Gallery))
						{
							// With several galleries only overflow past the series count rejects
							// the group; a single gallery also needs the base aligned to step, so
							// base 2 with step 4 is rejected.
							m_bPaintOpen = ((m_nBase + step) > paintInfo.m_scaleInfo.m_seriesCount);
						}
						else
						{
							m_bPaintOpen = ((m_nBase + step) > paintInfo.m_scaleInfo.m_seriesCount) || (m_nBase % step != 0);
						}

						if (m_bPaintOpen)
						{
							m_reset = true;
						}
						else
						{
							m_bWSpacing = ay[2 + m_nBase, paintInfo.m_currentPoint] >= ay[1 + m_nBase, paintInfo.m_currentPoint];
						}

						// The middle slot sits one series after the base when backward and two
						// after it when forward.
						int middle = (backward) ? m_nBase + 1 : m_nBase + 2;

						if (paintInfo.m_currentSeries == middle)
						{
							// The middle slot is redirected to whichever of m_nBase+1 and
							// m_nBase+2 m_bWSpacing chooses.
							series = m_bWSpacing ? m_nBase + 1 : m_nBase + 2;
						}
					}

					// Clamped so a group running past the end never yields a series index beyond
					// the last.
					return Math.Min(series, paintInfo.m_scaleInfo.m_seriesCount - 1);
				}

				case GalleryAttribute.DesignObject:
					return new RandomGalleryDesign(gallery, m_bHighLowClose4Series);

				case GalleryAttribute.InfoString:
				{
					string mask;

					switch ((Gallery)gallery)
					{
						case Gallery.OpenHighLowClose:
						case Gallery.Candlestick:
							mask = "Mask.OHLC";
							break;

						case Gallery.HighLowClose:
							mask = m_bHighLowClose4Series ? "Mask.HLC_O" : "Mask.HLC";
							break;

						default:
							mask = "Mask.Default";
							break;
					}

					// The mask key is resolved through the ambient string table, so SetAmbient
					// must have been called first.
					return m_ambient.GetStringFromTable(mask);
				}

				case GalleryAttribute.Highlight:
					return Chart.GetPointAttributes(Gallery.Bar, value);

				case GalleryAttribute.NumSeriesPaint:
				case GalleryAttribute.GalleryStrings:
					return null;

				case GalleryAttribute.DesignString:
					// Kept so ToString shows this design name instead of the default.
					m_sName = value as string;
					return null;
			}

			return null;
		}

		void IGalleryType.Paint(int gallery, PaintMarkBase paintInfo, out int numSideBySide, out int numLegendMarkers)
		{
			// The group was rejected in GetAttr, so it takes one cluster slot and draws nothing.
			if (m_bPaintOpen)
			{
				paintInfo.m_nThisCluster = 1;

				numSideBySide = 1;
				numLegendMarkers = 0;
				return;
			}

			IData data = paintInfo.m_scaleInfo.m_data;
			IDataArray ay = data.Y;
			int nOffset = 0;
			int cylinderWidth = paintInfo.m_zWidth;
			int index_pos = paintInfo.m_xyIndex;

			if (paintInfo.m_hidden == false)
			{
				int step = ((IGalleryType)this).GetNumSeries((int)paintInfo.m_attributesThis.gallery);
				bool backward = paintInfo.m_firstSeries > paintInfo.m_lastSeries;
				// Position of this series inside the group, from 0 to step-1.
				int phase = paintInfo.m_currentSeries - m_nBase;
				bool reversed = (paintInfo.m_bDetecting) ? !backward : backward;
				int angleX = (paintInfo.m_scaleInfo.m_bHorizontal) ? paintInfo.m_engine3D.AngleY : paintInfo.m_engine3D.AngleX;
				bool rotated = paintInfo.m_engine3D.Rotated;

				// When the view direction calls for it, the phase is mirrored, e.g. step 4 turns
				// phase 1 into 2, and the direction flips.
				if (reversed == (rotated && angleX > 180))
				{
					phase = step - 1 - phase;
					backward = !backward;
				}

				bool bHighLowClose = paintInfo.m_attributesThis.gallery == Gallery.HighLowClose;
				int firstExtreme = m_nBase;
				int openSeries = m_nBase + 1;
				int closeSeries = m_nBase + 2;
				int lastExtreme;

				// In three-series HighLowClose, m_nBase+1 is the close and m_nBase+2 the last
				// extreme, and phase 2 is moved to 3 so it lands in the High case.
				if (bHighLowClose && !m_bHighLowClose4Series)
				{
					lastExtreme = closeSeries;
					closeSeries = openSeries;

					if (phase == 2)
					{
						phase = 3;
					}
				}
				else
				{
					lastExtreme = m_nBase + 3;
				}

				bool bBody;

				if (bHighLowClose)
				{
					// bBody marks the segments drawn at full width; the others are drawn at a
					// third of the width.
					bBody = (backward) ? (phase != 1) : (phase != 3);
				}
				else
				{
					bBody = (backward) ? ((phase & 1) == 0) : ((phase & 1) != 0);
				}

				int nW = paintInfo.m_xyWidth / paintInfo.m_nSideBySide;

				if (paintInfo.IsFlag(AttributesFlags.Cluster))
				{
					// Clustered marks are centred at half the slot distance; otherwise the point
					// is shifted into its own side-by-side slot of width nW.
					index_pos = paintInfo.m_xyIndex + paintInfo.m_scaleInfo.m_xSign * ((paintInfo.m_scaleInfo.m_xyDist + 1) / 2);
				}
				else
				{
					index_pos = paintInfo.m_xyIndex + paintInfo.m_scaleInfo.m_xSign * ((paintInfo.m_scaleInfo.m_xyDist - paintInfo.m_xyWidth +
						nW + 1) / 2 + nW * paintInfo.m_nSide);
				}

				if (bBody || paintInfo.m_attributesThis.gallery != Gallery.Candlestick)
				{
					// Thin segments use a third of the width and depth and sit one third deep.
					nW /= 3;
					cylinderWidth /= 3;
					nOffset += cylinderWidth;
				}

				// In four-series HighLowClose phase 2 is skipped entirely, so it neither draws nor
				// updates m_nPrevClose.
				if (!(bHighLowClose && m_bHighLowClose4Series && phase == 2))
				{
					if (bHighLowClose && m_bHighLowClose4Series)
					{
						// Open and close then read the same series, so no body forms.
						openSeries = closeSeries;
					}

					// Phases that match none of the four cases return without drawing.
					OpenHighLowClose eOpenHighLowClose = (OpenHighLowClose)phase;

					switch (eOpenHighLowClose)
					{
						case OpenHighLowClose.Low:
							// Low and Open take the larger value of their pair, Close and High the
							// smaller.
							paintInfo.m_dValue = Math.Max(ay[lastExtreme, paintInfo.m_currentPoint], ay[firstExtreme, paintInfo.m_currentPoint]);
							break;
						case OpenHighLowClose.Open:
							paintInfo.m_dValue = Math.Max(ay[openSeries, paintInfo.m_currentPoint], ay[closeSeries, paintInfo.m_currentPoint]);
							break;
						case OpenHighLowClose.Close:
							paintInfo.m_dValue = Math.Min(ay[closeSeries, paintInfo.m_currentPoint], ay[openSeries, paintInfo.m_currentPoint]);
							break;
						case OpenHighLowClose.High:
							paintInfo.m_dValue = Math.Min(ay[lastExtreme, paintInfo.m_currentPoint], ay[firstExtreme, paintInfo.m_currentPoint]);
							break;
						default:
							numSideBySide = 1;
							numLegendMarkers = 0;
							return;
					}

					bool clipped = false;

					// Values outside the axis are pinned to its edge and flagged, which suppresses
					// the close tick and sets m_bFill for the next phase.
					if (paintInfo.m_dValue > paintInfo.m_maxY)
					{
						paintInfo.m_dValue = paintInfo.m_maxY;
						clipped = true;
					}
					else if (paintInfo.m_dValue < paintInfo.m_minY)
					{
						paintInfo.m_dValue = paintInfo.m_minY;
						clipped = true;
					}

					Axis axisY = paintInfo.m_axisY;
					int lineStart = axisY.ValueToPixel(paintInfo.m_scaleInfo, paintInfo.m_dValue);

					// The group's first series only records its pixel as the starting point;
					// drawing starts with the second.
					if (paintInfo.m_bPaint && paintInfo.m_currentSeries != m_currSeries)
					{
						int index = index_pos - paintInfo.m_scaleInfo.m_xSign * nW / 2;
						int h = Math.Max(nW, paintInfo.m_attributesThis.markerSize);

						if (m_bFill == false && bBody == false &&
							paintInfo.m_attributesThis.gallery == Gallery.OpenHighLowClose)
						{
							// Open tick on the side picked by m_bWSpacing, only when the previous
							// value was not clipped.
							Bar.PaintBarShape(paintInfo, m_bWSpacing ? (index - h) : (index + nW),
								backward ? m_nPrevClose : lineStart,
								h, backward ? lineStart : m_nPrevClose,
								paintInfo.m_p3DMarker.z + nOffset, cylinderWidth, Face.Top | Face.Bottom);
						}

						// A flat body segment of zero height is skipped unless 3D is shown.
						if (bBody == false || m_nPrevClose != lineStart || paintInfo.IsFlag(AttributesFlags.Show3D))
						{
							Bar.PaintBarShape(paintInfo, index, lineStart, nW,
								m_nPrevClose,
								paintInfo.m_p3DMarker.z + nOffset,
								cylinderWidth, Face.All);
						}

						// Close tick on the opposite side from the open tick, not drawn for
						// candlesticks.
						if (clipped == false && bBody == false &&
							paintInfo.m_attributesThis.gallery != Gallery.Candlestick)
						{
							int top;
							int bottom;

							if (backward)
							{
								top = lineStart;
								bottom = paintInfo.m_bBorders ? lineStart : lineStart + 1;
							}
							else
							{
								top = paintInfo.m_bBorders ? m_nPrevClose : m_nPrevClose - 1;
								bottom = m_nPrevClose;
							}

							Bar.PaintBarShape(paintInfo, m_bWSpacing ? (index + nW) : (index - h), top,
								h, bottom,
								paintInfo.m_p3DMarker.z + nOffset, cylinderWidth, Face.Top | Face.Bottom);
						}
					}

					// The current pixel becomes the start of the next phase's segment.
					m_nPrevClose = lineStart;
					m_bFill = clipped;
				}
			}

			int currentSeries = paintInfo.m_currentSeries;

			// At the group's last series in a cluster, the current series is rewound to the group
			// start for the next point and one legend marker is reported.
			if (paintInfo.IsFlag(AttributesFlags.Cluster) && currentSeries == m_lastSeries)
			{
				if (paintInfo.m_currentPoint != paintInfo.m_lastPoint)
				{
					paintInfo.m_currentSeries = m_currSeries;
					paintInfo.m_nThisCluster = paintInfo.GetReqSeries(currentSeries);
				}

				numSideBySide = 0;
				numLegendMarkers = 1;
				return;
			}

			// Otherwise the marker position is recomputed at the adjusted index and pushed back by
			// the thin-segment offset.
			paintInfo.m_xyIndex = index_pos;
			paintInfo.GetPointPos();
			paintInfo.m_p3DMarker.z += nOffset;

			numSideBySide = 1;
			numLegendMarkers = 0;
		}

		public override string ToString()
		{
			if (m_sName != null)
			{
				return m_sName;
			}

			return "HighLow";
		}

		#region Properties

		[System.ComponentModel.DefaultValue(false)]
		[System.ComponentModel.Browsable(false)]
		public bool HighLowClose4Series
		{
			get { return m_bHighLowClose4Series; }
			set { m_bHighLowClose4Series = value; }
		}

		#endregion
	}

	internal sealed class RandomGalleryDesign : IGalleryDesign
	{
		private Gallery _Gallery;
		private double _Max;
		private double minimumValue;
		private bool _HighLowClose4Series;

		public RandomGalleryDesign(int gallery, bool highLowClose4Series)
		{
			this._Gallery = (Gallery)gallery;
			this._HighLowClose4Series = highLowClose4Series;
		}

		void IGalleryDesign.GetRandomData(double[] pntData, Random rand, int limit, int nSeries, int nPoints, int nSideBySide)
		{
			int lowIndex = 0;
			int highIndex;
			int closeIndex;
			int openIndex;

			// Slot layout: three-series HighLowClose has low 0, close 1, high 2 and no open; the
			// four-series galleries use low 0, open 1, close 2, high 3; other galleries get no
			// data.
			if (this._Gallery == Gallery.HighLowClose && !this._HighLowClose4Series)
			{
				highIndex = 2;
				closeIndex = 1;
				openIndex = -1;
			}
			else if (this._Gallery == Gallery.HighLowClose ||
				this._Gallery == Gallery.OpenHighLowClose ||
				this._Gallery == Gallery.Candlestick)
			{
				highIndex = 3;
				closeIndex = 2;
				openIndex = 1;
			}
			else
			{
				return;
			}

			// Example for a range of 0 to 100: low falls in [0,25), high in [75,100), open between
			// low and the midpoint, close between the midpoint and high.
			double low = minimumValue + (_Max - minimumValue) * rand.NextDouble() / 4;
			double high = minimumValue + (_Max - minimumValue) * (0.75 + rand.NextDouble() / 4);
			double open = low + rand.NextDouble() * (high - low) / 2;
			double close = high - rand.NextDouble() * (high - low) / 2;

			// Half the time open and close are swapped, so both rising and falling marks appear.
			if (rand.NextDouble() < 0.5)
			{
				PersistenceHelper.Swap(ref open, ref close);
			}

			pntData[lowIndex] = low;
			pntData[highIndex] = high;
			pntData[closeIndex] = close;

			if (openIndex != -1)
			{
				pntData[openIndex] = open;
			}
		}

		void IGalleryDesign.SetRange(double minimum, double maximum)
		{
			// GetRandomData draws from this range.
			this._Max = maximum;
			this.minimumValue = minimum;
		}

		int IGalleryDesign.DesiredSeries
		{
			get
			{
				return -1;
			}
		}

		int IGalleryDesign.DesiredPoints
		{
			get
			{
				return -1;
			}
		}

		string IGalleryDesign.GetLabel(int i)
		{
			return null;
		}
	}
}
