/*
 * Sets up the state for one paint pass over a chart's markers and then carries out that pass. The
 * chart constructor copies scale, 3D and highlight settings from the chart and clones its global
 * attributes. It then adjusts flags such as horizontal, 3D, cluster and stacking to fit the
 * gallery properties, and may swap in a different 3D renderer. Paint validates licence and data,
 * raises the pre-paint event and paints panes and axes through ComputeAxisPaint. It then draws
 * markers or series labels and finishes with PaintAfterAxes, resource release, the post-paint
 * event, a custom message and a watermark.
 */
using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;

using DravoTec.WinForms.Internal;
using DravoTec.WinForms.Internal.Highlight;

namespace DravoTec.WinForms
{
	#region Class MarkerPainter
	internal sealed partial class MarkerPainter : PaintMarkBase
	{
		#region Constructors

		/// <summary>
		/// Sets only the graphics, the background paint bar and the normal highlight state; no
		/// chart or scale info is read, so other fields keep their defaults.
		/// </summary>
		public MarkerPainter(IGraphicsEx gx) { m_gx = gx; m_wPaintBar = PaintBar.Background; m_highlightState = HighlightState.Normal; }

		/// <summary>
		/// Runs the full setup with detection off and validation on, then stores the graphics
		/// object.
		/// </summary>
		public MarkerPainter(Chart chart, IGraphicsEx gx) : this(chart, false, true) { m_gx = gx; }

		public MarkerPainter(Chart chart, bool bDetecting, bool validate) 
		{
			m_chart = chart;
			m_chartBase = chart;
			m_culture = m_chartBase.Culture;
			m_scaleInfo = m_chartBase.ScaleInfo;
			m_engine3D = m_scaleInfo.m_engine3D;
			m_wPaintBar = PaintBar.Background;
			m_bDetecting = bDetecting; 
			if(m_scaleInfo.m_bUseXData) m_flags |= PaintMarkFlags.UseXData;

			m_nDepth = m_scaleInfo.m_nDepth;
			m_nSideBySide = m_scaleInfo.m_nSideBySide;
			m_highlightManager = chart.Highlight;
			m_highlightState = HighlightState.Normal;

			// Detection passes never highlight; otherwise the chart's highlight mode is used and,
			// when it lacks the On bit, reset to None below.
			if(!bDetecting) m_modeHighlight = m_highlightManager.Mode; else m_modeHighlight = HighlightModes.None;
			if((m_modeHighlight & HighlightModes.On) != 0)
			{
				IHighlightResolver resolver = m_highlightManager.Resolver;

				// The same info object is passed to each resolver query, and the highlighted
				// series is read from it after the Series query.
				m_highlightedSeriesPoint = new SeriesPointInfo();
				if(resolver.CanHighlight(HighlightType.Series, m_highlightedSeriesPoint) != Highlightable.No) 
				{
					m_flags |= PaintMarkFlags.HighlightSeries;
					m_highlightedSeries = m_highlightedSeriesPoint.Series;
				}

				if(resolver.CanHighlight(HighlightType.Point, m_highlightedSeriesPoint) != Highlightable.No)
					m_flags |= PaintMarkFlags.HighlightPoint;

				if(resolver.CanHighlight(HighlightType.SeriesPoint, m_highlightedSeriesPoint) != Highlightable.No)
					m_flags |= PaintMarkFlags.HighlightMarker;
			}
			else m_modeHighlight = HighlightModes.None;

			m_nValidated++;
			// Everything below runs only while the counter is 1, so a later increment skips the
			// attribute and gallery setup.
			if(m_nValidated > 1) return;

			// The clone keeps the gallery-driven flag changes below off the chart's global
			// attributes; every reference assigned next aliases this clone, except
			// m_attributesAux, which gets its own copy.
			m_attributes = m_chartBase.GlobalAttributes.Clone();
			m_attributesCurrent = m_attributesThis = m_attributes;
			// The all-series clone is also what each series' own attributes start from.
			m_attributesAll = m_allSeries = m_galleryAttributes = m_attributesAuxDefined = m_attributes;
			m_attributesAux = m_attributes.Clone();
			m_attributesThis.markerSize = (short)m_scaleInfo.LogicalToPhysical(m_attributesThis.markerSize);
			// An empty label colour falls back to the ambient point-label colour.
			m_attributesThis.pointLabels.textColor = ResolveElementColor(ElementColor.PointLabels, m_attributes.pointLabels.textColor);
			m_nDepthVal = m_chart.View3D.Depth;
			m_rotatedView = m_chart.View3D.Rotated;
			m_dwTypeExVal = m_chart.ExtraStyle;
			m_multiMask = m_chartBase.GlobalAttributes.multiMask;
			m_dwMultiMask = m_multiMask;
			ApplyGalleryProp(m_attributes.typeProp);

			// Panes are kept only when they are serialized and the gallery has axes, with one slot
			// per pane.
			if(m_chart.ShouldSerializePanes() && (m_dwTypeProp & GalleryProp.Axis) != 0) m_panes = m_chart.Panes; else m_panes = null;
			if(m_panes != null) m_paneSlots = new PaneSlot[m_panes.Count];

			if((m_dwTypeProp & GalleryProp.Horz) == 0) m_attributes.flags &= (~AttributesFlags.Horizontal);
			if((m_dwTypeProp & GalleryProp.No3D) != 0) m_attributes.flags &= (~AttributesFlags.Show3D);

			Attributes3D attrs3d = m_chart.View3D;			
			// A gallery flagged No3DView gets a fresh, enabled default 3D setting in place of a
			// rotated view.
			if((m_dwTypeProp & GalleryProp.No3DView) != 0 && m_rotatedView)
			{
				attrs3d = new Attributes3D(null);
				attrs3d.Enabled = true;
				m_engine3D = new Renderer3D(attrs3d);
				m_rotatedView = false;
			}

			bool bMultiGallery = IsMulti(MultiFlag.Gallery);
			// Cluster is cleared for NoCluster galleries or for 2D galleries with axes. Otherwise
			// it is forced on for MustCluster galleries, provided there is a single gallery or no
			// axes and the chart is neither stacked nor multi-stacked.
			if((m_dwTypeProp & GalleryProp.NoCluster) != 0 || (!IsFlag(AttributesFlags.Show3D) && (m_dwTypeProp & GalleryProp.Axis) != 0))
				m_attributes.flags &= (~AttributesFlags.Cluster);
			else if((m_dwTypeProp & GalleryProp.MustCluster) != 0 && (!bMultiGallery || (m_dwTypeProp & GalleryProp.Axis) == 0) &&
				m_attributes.stacked == Stacked.No && !m_scaleInfo.m_multiStacked)
				m_attributes.flags |= AttributesFlags.Cluster;

			if(!bMultiGallery)
			{
				if((m_dwTypeProp & GalleryProp.Stacked) == 0) m_attributes.stacked = Stacked.No;
				if((m_dwTypeProp & GalleryProp.AlwaysHorz) != 0) m_attributes.flags |= AttributesFlags.Horizontal;

				// Contour is drawn as a top-down rotated view (AngleX 90, AngleY 0, no
				// perspective) with 3D and cluster forced on.
				if(m_attributes.gallery == Gallery.Contour)
				{
					attrs3d = new Attributes3D(null);
					attrs3d.Enabled = true;
					attrs3d.AngleX = 90;
					attrs3d.AngleY = 0;
					attrs3d.Perspective = 0;
					attrs3d.Rotated = m_rotatedView = true;			
					m_engine3D = new Renderer3D(attrs3d);
					m_attributes.flags |= AttributesFlags.Show3D | AttributesFlags.Cluster;

					// The height check keeps a zero-height control out of the depth computation.
					if(m_scaleInfo.m_rcControl.Height != 0)
						m_nDepthVal = PersistenceHelper.ComputeOptimalDepth(100, m_scaleInfo.m_rcControl.Width, m_scaleInfo.m_rcControl.Height);

					m_bOptiDepth = true;
				}
			}

			// Without 3D, the default renderer and an unrotated view replace whatever was chosen
			// above.
			if((m_attributes.flags & AttributesFlags.Show3D) == 0) { m_rotatedView = false; m_engine3D = Renderer3D.CreateDefault(); }

			if(bDetecting)
			{
				// Shadows are removed from a clone, so the chart's own View3D is left unchanged.
				if(m_engine3D.Shadow != Shadow.None)
				{
					Attributes3D nattrs3d = attrs3d.Clone();

					nattrs3d.Shadow = Shadow.None;
					nattrs3d.Enabled = attrs3d.Enabled;
					m_engine3D = new Renderer3D(nattrs3d);
				}

				// Detection drops per-series colour and forces monochrome drawing.
				m_dwMultiMask &= (~MultiFlag.Color);
				m_dwTypeExVal |= ChartStyles.Monochrome;
			}

			if(validate) AdjustRectFor3D();

			m_axesStyle = chart.AxesStyle;
			m_axisX = m_attributes.axisX;
			m_axisY = m_attributes.axisY;
			// The X axis counts as automatic whenever its NonLinear flag is clear.
			m_bAutoAxisX = ((m_axisX.Flags & AxisFlags.NonLinear) == 0);
			m_bPointAttrAxis = ((m_axisX.Flags & AxisFlags.PointAttr) != 0);
		}
		#endregion

		/// <summary>
		/// Checks run in order: licence, then data, then gallery consistency, and the first failure
		/// returns false. For example, 3 series with 0 points yields the "NoData" string. Strings
		/// are looked up only when getMessage is true.
		/// </summary>
		private bool TryValidateGallery(bool getMessage, out string strError)
		{
			strError = null;

			if(m_chart.HasLicenseError)
			{
				if(getMessage)
				{
					string strArgument;
					string strKey = m_chart.CheckLicenseStatus(out strArgument);
					strError = m_chartBase.GetStringFromTable(strKey);
					// The optional licence argument is inserted using the chart's culture.
					if(strArgument != null)
						strError = string.Format(m_culture, strError, strArgument);
				}
				return false;
			}

			if(m_chart.IsSerializing || m_scaleInfo.m_seriesCount == 0 || m_scaleInfo.m_pointCount == 0)
			{
				if(getMessage) strError = m_chartBase.GetStringFromTable("NoData");
				return false;
			}

			if((m_scaleInfo.m_flags & ScaleFlags.InvalidGallery) != 0)
			{
				if(getMessage) strError = m_chartBase.GetStringFromTable("GalleryInconsistency");
				return false;
			}

			return true;
		}

		/// <summary>
		/// Runs the same checks without any string lookups.
		/// </summary>
		private bool CheckGallery()
		{
			string strError;
			return TryValidateGallery(false, out strError);
		}

		internal void Paint(IFrame iframe, PaintBar flags, out int numMarks)
		{
			numMarks = 0;

			string strError;
			bool bValid = TryValidateGallery(true, out strError);

			// A request with neither Data nor Axes is treated as a request for both.
			if((flags & (PaintBar.Data | PaintBar.Axes)) == 0) flags = PaintBar.Data | PaintBar.Axes;

			// The border adornment is painted before the early returns, so it appears even when
			// the chart area is empty.
			if((m_wPaintBar & PaintBar.Border) != 0) PaintBarAdornment(m_wPaintBar, iframe.Background, bValid, iframe.Origin);

			if(IsStyle(ChartStyles.PaintNoChart)) return;
			// An empty or inverted chart rectangle ends painting here, before either paint event
			// is raised.
			if(m_scaleInfo.m_rcChart.right <= m_scaleInfo.m_rcChart.left) return;
			if(m_scaleInfo.m_rcChart.bottom <= m_scaleInfo.m_rcChart.top) return;

			m_chartBase.PrepareGraphics(m_gx);

			if((flags & PaintBar.Smooth) != 0)
				m_gx.Smooth = SmoothFlags.AntiAlias | SmoothFlags.High | SmoothFlags.CompositingHighQuality;

			AxisPaint axisPaintFlags = AxisPaint.None;
			bool bHasAxes = (m_scaleInfo.m_dwTypeProp & GalleryProp.Axis) != 0;
			bool bShow3D = IsFlag(AttributesFlags.Show3D);
			bool bAxesPainted = false;
			bool bRangeInitialized = false;
			// InitializeRange runs only for a valid gallery, and its result decides whether
			// ReleaseResources runs at the end.
			if(bValid) bRangeInitialized = InitializeRange(bHasAxes);

			string customMessage = m_chart.License.GetCustomMessage();
			CustomPaintEventArgs e = new CustomPaintEventArgs(m_gx.Graphics, m_scaleInfo.m_rcControl.Width, m_scaleInfo.m_rcControl.Height);
			// A pre-paint handler that sets Handled skips axes, markers and error text. The
			// post-paint event, custom message and watermark still run.
			m_chart.OnPrePaint(e);

			if(!e.Handled)
			{
				if(bValid)
				{
					axisPaintFlags = ComputeAxisPaint(bShow3D, bHasAxes, flags);
					bAxesPainted = true;

					if(bHasAxes)
					{
						if((flags & PaintBar.Data) != 0) PaintAllMarkers();
						// The reported count is the mark count plus the scroll position.
						numMarks = m_scaleInfo.m_nNumMark + m_scaleInfo.m_nScrollPos;
					}
					else
						DrawSeriesLabels();
				}
				else
				if(m_chart.ShouldPaintGraphics(m_gx) && !m_chart.License.IsValid())
				{
					DrawCenteredText(m_chart.Font, strError);
					customMessage = null;
				}
			}

			// The after-axes pass runs only when ComputeAxisPaint ran, because it reuses the flags
			// that pass returned.
			if(bAxesPainted) PaintAfterAxes(bShow3D, bHasAxes, axisPaintFlags);

			if(bRangeInitialized) ReleaseResources();

			m_chart.OnPostPaint(e);

			if(customMessage != null && !m_chart.License.IsValid(true))
			{
				System.Drawing.Font font = ((IAmbientDisplay)m_chartBase).AmbientFont;
				System.Drawing.Brush brush = new SolidBrush(((IAmbientDisplay)m_chartBase).GetElementColor(ElementColor.ErrorText));

				Rectangle rect = (Rectangle)m_scaleInfo.m_rcControl;
				int fontHeight = font.Height;
									
				// The message occupies a strip one font height tall along the control's bottom
				// edge.
				rect.Y = rect.Bottom - fontHeight;
				rect.Height = fontHeight;
			
				System.Drawing.StringFormat format = new System.Drawing.StringFormat();

				format.Alignment = System.Drawing.StringAlignment.Center;

				// The graphics' current object is cleared while the string is drawn and restored
				// afterwards.
				object oGraphicsCurrentObject = m_gx.CurrentObject;
				m_gx.CurrentObject = null;
				m_gx.DrawString(customMessage, font, brush, rect, format);
				m_gx.CurrentObject = oGraphicsCurrentObject;

				brush.Dispose();
			}

			if((m_chart.License.GetFlags() & LicenseFlags.Watermark) != 0) DrawWatermark(m_gx, m_chart, 0f);
		}

		/// <summary>
		/// Paints backgrounds and the "Before" pass of the panes and X axes and returns the union
		/// of their result flags for PaintAfterAxes. With an optimal depth (contour), panes get
		/// only the Before flag.
		/// </summary>
		private AxisPaint ComputeAxisPaint(bool bShow3D, bool bHasAxes, PaintBar flags)
		{
			AxisPaint axisPaintFlags = AxisPaint.None;

			Rectangle[] rectMargins = m_scaleInfo.GetMarginsArray();

			if(bHasAxes && !IsStyle(ChartStyles.OnlyChart))
			{
				m_chart.Panes.PaintBackground(this, m_chart.PlotAreaBackground, !m_bOptiDepth);
				m_chart.AxesX.PaintBackground(this);

				AxisPaint paneFlags;
				if(m_bOptiDepth) paneFlags = AxisPaint.Before;
				else paneFlags = AxisPaint.Axis | AxisPaint.Grid | AxisPaint.Labels | AxisPaint.Title | AxisPaint.CustomGrid | AxisPaint.Before;
				AxisPaint axesFlags = AxisPaint.Axis | AxisPaint.Grid | AxisPaint.Labels | AxisPaint.Title | AxisPaint.CustomGrid | AxisPaint.Before;

				// Without Axes, pane labels are dropped and the X axes get a full paint. Without
				// Data, axis lines, grid and X-axis labels are dropped and borders are suppressed.
				if((flags & PaintBar.Axes) == 0)
				{
					paneFlags &= ~AxisPaint.Labels;
					axesFlags |= AxisPaint.FullPaint;
				}

				if((flags & PaintBar.Data) == 0)
				{
					paneFlags &= ~(AxisPaint.Axis | AxisPaint.Grid);
					paneFlags |= AxisPaint.NoBorder;
					axesFlags &= ~(AxisPaint.Axis | AxisPaint.Grid);
					axesFlags |= AxisPaint.NoBorder;
					axesFlags &= ~AxisPaint.Labels;
				}

				axisPaintFlags = m_chart.Panes.Paint(this, rectMargins, paneFlags);
				axisPaintFlags |= m_chart.AxesX.Paint(this, rectMargins, axesFlags);

				if(bShow3D && IsFlag(AttributesFlags.Cluster)) DrawZAxisLabels();

				PaintGridFront(bShow3D, true);
			}

			// Titles and the PaintBefore extension call run whether or not the gallery has axes.
			if(m_chart.ShouldSerializeTitles()) m_chart.Titles.Paint(this, rectMargins);

			if(m_chart.ShouldSerializeExtensions())
				m_chart.Extensions.InvokeOnExtensions(ExtensionKind.Paint, IPaintXMethod.PaintBefore,
					new object[] { m_gx, (Rectangle)m_scaleInfo.m_rcControl, m_scaleInfo.IsPrinting, m_scaleInfo.m_nLogX, m_scaleInfo.m_nLogY });

			return axisPaintFlags;
		}

		/// <summary>
		/// Finishes what ComputeAxisPaint started: the second front-grid pass, an After pass with
		/// the returned flags, scroll markers and the PaintAfter extension call.
		/// </summary>
		private void PaintAfterAxes(bool bShow3D, bool bHasAxes, AxisPaint axisPaintFlags)
		{
			if(bHasAxes)
			{
				PaintGridFront(bShow3D, false);

				if((axisPaintFlags & AxisPaint.After) != 0)
				{
					Rectangle[] rectMargins = m_scaleInfo.GetMarginsArray();
					m_chart.AxesX.Paint(this, rectMargins, axisPaintFlags);
					m_chart.Panes.Paint(this, rectMargins, m_bOptiDepth ? AxisPaint.None : axisPaintFlags);
				}

				DrawScrollMarkers();
			}

			if(m_chart.ShouldSerializeExtensions())
				m_chart.Extensions.InvokeOnExtensions(ExtensionKind.Paint, IPaintXMethod.PaintAfter,
					new object[] { m_gx, (Rectangle)m_scaleInfo.m_rcControl, m_scaleInfo.IsPrinting, m_scaleInfo.m_nLogX, m_scaleInfo.m_nLogY });
		}

		/// <summary>
		/// An empty colour resolves to the ambient colour for the given element; any other colour
		/// is returned unchanged.
		/// </summary>
		internal System.Drawing.Color ResolveElementColor(ElementColor color, System.Drawing.Color textColor)
		{
			if(textColor.IsEmpty)
				return ((IAmbientDisplay)m_chartBase).GetElementColor(color);
			else
				return textColor;
		}

		/// <summary>
		/// Converts the wall width to physical units and resizes the control rectangle for a z
		/// range widened by that depth on both ends. It grows the chart rectangle by the depth at
		/// the bottom when there is a floor, and on the right or left by the sign of m_x3DSig, then
		/// selects the view.
		/// </summary>
		public void AdjustRectFor3D()
		{
			if(!IsFlag(AttributesFlags.Show3D)) return;

			int nDepth = m_scaleInfo.LogicalToPhysical(m_scaleInfo.m_wallWidth);

			m_engine3D.Resize(ref m_scaleInfo.m_rcControl, -nDepth, m_scaleInfo.m_zMax + nDepth, 1);
			RECT rcChart = m_scaleInfo.m_rcChart;

			if(m_scaleInfo.HasFloor)
				rcChart.bottom = rcChart.bottom + nDepth;

			if(m_scaleInfo.m_x3DSig >= 0) rcChart.right = rcChart.right + nDepth;
			else rcChart.left = rcChart.left - nDepth;

			m_engine3D.SelectView(ref m_scaleInfo.m_rcControl, ref rcChart, -nDepth, m_scaleInfo.m_zMax + nDepth);
		}
	}
	#endregion
}
