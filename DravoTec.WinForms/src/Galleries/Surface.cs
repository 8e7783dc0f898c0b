/*
 * Draws a surface chart as horizontal colour bands. Each Paint call records the pixel position of
 * the current series at the current point. Once both an earlier point and an earlier series exist,
 * PaintSegment fills the cell between four neighbouring values one band at a time. GetStep sets
 * the band width, and both painting and the legend use it. Band colours come from the Colors
 * array, or from a ColorBlender between the attribute colours when that array is empty. The legend
 * hooks reuse the series counters of PaintMarkBase to list one "low - high" item per band.
 */
using DravoTec.WinForms.Adornments;
using DravoTec.WinForms.Internal;
using DravoTec.WinForms.Internal.Highlight;
using System;
using System.ComponentModel;
using System.ComponentModel.Design.Serialization;
using System.Drawing;
using System.Drawing.Design;
using System.Text;
namespace DravoTec.WinForms.Galleries
{
	/// <summary>
	/// Surface chart type gallery item.
	/// </summary>
	[DesignerSerializer("DravoTec.Designer.GalleryObjSerializer,DravoTec.Designer, Version=7.0.4770.21933", "System.ComponentModel.Design.Serialization.CodeDomSerializer")]
	public sealed class Surface : IGalleryType, IRequiresAmbient, IPersistable, ILegendItemCollection
	{
		private IAmbient am;
		/// <summary>
		/// One slot per series, holding the x and y pixel that Paint last recorded for it; y is -1
		/// when that point was not painted.
		/// </summary>
		private Point[] ptX;
		/// <summary>
		/// The y that the current series slot held before Paint overwrote it, which is that series'
		/// value at the previous point. The next Paint call passes it as the diagonal corner of the
		/// cell.
		/// </summary>
		private int py;
		private ColorBlender cb;
		/// <summary>
		/// Number of colour bands between minY and maxY, set on the first Paint call of a pass.
		/// </summary>
		private int numY;
		private Pen penBorder;
		private string strCaption;
		/// <summary>
		/// A positive value is a step set by the user; zero or a negative value makes GetStep
		/// derive the step from the axis.
		/// </summary>
		private double fStep;
		/// <summary>
		/// Optional band colours; null or an empty array switches colouring to the blender.
		/// </summary>
		private Color[] cc;
		private bool bShowContourLines;
		private bool bShowGridLines;

		public Surface()
		{
		}

		void IRequiresAmbient.SetAmbient(IAmbient ambient)
		{
			this.am = ambient;
		}

		void IPersistable.Serialize(bool bWrite, IPersistBase chart)
		{
			// The defaults here (false, false, null) match the DefaultValue attributes on the
			// public properties.
			chart.Serialize("ShowContourLines", ref this.bShowContourLines, false);
			chart.Serialize("ShowGridLines", ref this.bShowGridLines, false);
			this.cc = (Color[])chart.Serialize("Colors", this.cc, null, ObjFlags.Nullable
				 | ObjFlags.Serializable);
		}
		void IGalleryType.Reset()
		{
			// Releases the pen cloned in Paint, so the next pass starts with no shared pen.
			if (this.penBorder != null)
			{
				this.penBorder.Dispose();
				this.penBorder = null;
			}
		}
		int IGalleryType.GetNumSeries(int numOfPoints)
		{
			return 1;
		}
		GalleryProp IGalleryType.GetProperties(int numOfPoints)
		{
			// Every count adds No3D to the flags.
			if (numOfPoints == 10)
			{
				return GalleryProp.MustCluster
					 | GalleryProp.NoDetect
					 | GalleryProp.XY
					 | GalleryProp.Centered
					 | GalleryProp.Axis
					 | GalleryProp.No3D
					 | GalleryProp.NoMulti
					 | GalleryProp.NoClip
					 | GalleryProp.ConnectedZAxis
					 | GalleryProp.CustomLegend;
			}
			return GalleryProp.MustCluster
				 | GalleryProp.NoDetect
				 | GalleryProp.XY
				 | GalleryProp.Centered
				 | GalleryProp.Axis
				 | GalleryProp.No3D
				 | GalleryProp.NoMulti
				 | GalleryProp.NoClip
				 | GalleryProp.ConnectedZAxis
				 | GalleryProp.CustomLegend;
		}
		object IGalleryType.GetAttr(int numOfPoints, GalleryAttribute ga, object oValue, PaintMarkBase pm)
		{
			switch (ga)
			{
				case GalleryAttribute.DesignObject:
					// WaveDesign's GetRandomData supplies the sample values for this type.
					return new WaveDesign();
				case GalleryAttribute.DesignString:
					// Stores the caption returned by ToString; a value that is not a string clears
					// it.
					this.strCaption = oValue as string;
					return null;
			}
			return null;
		}
		void IGalleryType.Paint(int numOfPoints, PaintMarkBase pm, out int xSize, out int ySize)
		{
			if (pm.m_bFirst)
			{
				// Holds one slot per series plus one, and is reallocated only when the series
				// count changes.
				if (this.ptX == null || this.ptX.Length != (pm.m_scaleInfo.m_seriesCount + 1))
				{
					this.ptX = new Point[pm.m_scaleInfo.m_seriesCount + 1];
				}
				double step = this.GetStep(pm.m_axisY, pm.m_minY, pm.m_maxY);
				// For example, min 0, max 50 and a derived step of 5 give 10 bands.
				this.numY = (int)Math.Abs(Math.Ceiling((pm.m_maxY - pm.m_minY) / step));
			}
			// Colours and the border pen are set up once per pass, on the first point of series 0.
			if (pm.m_currentSeries == 0 && pm.m_currentPoint == pm.m_firstPoint)
			{
				this.InitColor(pm.m_attributesThis.color, pm.m_attributesThis.alternateColor, this.numY);
				if (this.bShowGridLines || this.bShowContourLines)
				{
					// The pen is cloned so that Reset can dispose it without touching the pen
					// owned by pm.
					this.penBorder = (Pen)pm.m_penBorder.Clone();
				}
				else
				{
					this.penBorder = null;
				}
			}
			int xBase = pm.m_p3DMarker.x;
			// -1 marks an unpainted value; PaintSegment skips any cell that touches one.
			int yBase = pm.m_bPaint ? pm.m_xyValue : -1;
			// A cell needs a neighbour in both directions, so the first series and the first point
			// only record positions.
			if (pm.m_bPaint && pm.m_currentSeries != pm.m_firstSeries && pm.m_currentPoint != pm.m_firstPoint)
			{
				// s is the direction in which series are walked, so currentSeries - s is the
				// series already processed for this point.
				int s = ((pm.m_lastSeries < pm.m_firstSeries) ? -1 : 1);
				this.PaintSegment(pm, xBase, this.ptX[pm.m_currentSeries].X, yBase, this.ptX[pm.m_currentSeries].Y, this.py, this.ptX[pm.m_currentSeries
					 - s].Y);
			}
			// Order matters: py must read the old slot before xBase and yBase replace it.
			this.py = this.ptX[pm.m_currentSeries].Y;
			this.ptX[pm.m_currentSeries].X = xBase;
			this.ptX[pm.m_currentSeries].Y = yBase;
			xSize = 1;
			ySize = 0;
			// After the last cell of the pass, the shared pen is released.
			if (pm.m_currentSeries == pm.m_lastSeries && pm.m_currentPoint == pm.m_lastPoint)
			{
				((IGalleryType)this).Reset();
			}
		}

		private void PaintSegment(PaintMarkBase pm, int xValue, int xPrev, int yValue, int yPrev, int yPrevSeriesPrev, int yPrevSeries
			)
		{
			if (yValue == -1 || yPrev == -1 || yPrevSeriesPrev == -1 || yPrevSeries == -1)
			{
				return ;
			}
			IEngine3D engine = pm.m_engine3D;
			Point3D[] ptY = new Point3D[4];
			Point3D[] pt = new Point3D[8];
			int s = ((pm.m_lastSeries < pm.m_firstSeries) ? -1 : 1);
			int currentSeriesDepth = pm.m_p3DMarker.z + GalleryHelpers.GetSeriesDepthOffset(pm.m_zDist, pm.m_currentSeries, pm.m_scaleInfo.m_seriesCount);
			// The other edge of the cell lies one series step away in depth: zDist plus zDist /
			// seriesCount + 1, in the direction opposite to s.
			int nextSeriesDepth = currentSeriesDepth - s * (pm.m_zDist + pm.m_zDist / pm.m_scaleInfo.m_seriesCount + 1);
			// The corners go around the cell: previous point on this series, previous point on the
			// other series, this point on the other series, then this point on this series.
			ptY[0].x = xPrev;
			ptY[0].y = yPrev;
			ptY[0].z = currentSeriesDepth;
			ptY[1].x = xPrev;
			ptY[1].y = yPrevSeriesPrev;
			ptY[1].z = nextSeriesDepth;
			ptY[2].x = xValue;
			ptY[2].y = yPrevSeries;
			ptY[2].z = nextSeriesDepth;
			ptY[3].x = xValue;
			ptY[3].y = yValue;
			ptY[3].z = currentSeriesDepth;
			// In a saddle, corners 0 and 2 both lie above, or both lie below, corners 1 and 3.
			// Such a cell is drawn as two triangles, 0-1-2 and 0-3-2, that share the 0-2 diagonal.
			bool isSaddle = (ptY[0].y > ptY[1].y && ptY[0].y > ptY[3].y && ptY[2].y > ptY[1].y && ptY[2].y > ptY[3].y)
				|| (ptY[0].y < ptY[1].y && ptY[0].y < ptY[3].y && ptY[2].y < ptY[1].y && ptY[2].y < ptY[3].y);
			Axis axon = pm.m_axisY;
			double fMin = pm.m_minY;
			double fMax = pm.m_maxY;
			double step = this.GetStep(axon, fMin, fMax);
			// Pixel row of the current band's lower edge, starting at minY.
			int yAxisPixZeroEquiv = pm.m_minYPix;
			double v = fMin;
			this.StartBlending();
			for (int i = 0; i < this.numY; ++i)
			{
				Color color = this.GetColor(i);
				Brush fm = new System.Drawing.SolidBrush(color);
				// With grid lines on, every band is outlined with the shared border pen; otherwise
				// each band's outline uses its own fill colour.
				Pen pen = this.bShowGridLines ? this.penBorder : new Pen(fm);
				Pen contourPen = (this.bShowContourLines && !this.bShowGridLines) ? this.penBorder : null;
				// The last band is clamped to fMax, so a step that does not divide the range
				// evenly leaves a narrower top band.
				v += step;
				if (v > fMax)
				{
					v = fMax;
				}
				int XOut = yAxisPixZeroEquiv;
				yAxisPixZeroEquiv = axon.ValueToPixel(pm.m_scaleInfo, v);
				// The band spans from one row past the previous level up to the new level's pixel
				// row.
				XOut++;
				if (isSaddle)
				{
					// ptY[1] is restored on every band because drawing the second triangle
					// overwrites it.
					ptY[1].x = xPrev;
					ptY[1].y = yPrevSeriesPrev;
					ptY[1].z = nextSeriesDepth;
					int iPts = Renderer3D.ClipPolygon(ptY, pt, yAxisPixZeroEquiv, XOut, 3);
					if (iPts != 0)
					{
						engine.Polygon3D(pm.m_gx, pt, iPts, fm, pen);
						this.DrawContourLines(pm.m_gx, engine, pt, iPts, XOut, contourPen);
					}
					// Corner 3 is moved into slot 1 so that the first three entries form triangle
					// 0-3-2.
					ptY[1].x = xValue;
					ptY[1].y = yValue;
					ptY[1].z = currentSeriesDepth;
					iPts = Renderer3D.ClipPolygon(ptY, pt, yAxisPixZeroEquiv, XOut, 3);
					if (iPts != 0)
					{
						engine.Polygon3D(pm.m_gx, pt, iPts, fm, pen);
						this.DrawContourLines(pm.m_gx, engine, pt, iPts, XOut, contourPen);
					}
				}
				else
				{
					int iPts = Renderer3D.ClipPolygon(ptY, pt, yAxisPixZeroEquiv, XOut, 4);
					if (iPts != 0)
					{
						engine.Polygon3D(pm.m_gx, pt, iPts, fm, pen);
						this.DrawContourLines(pm.m_gx, engine, pt, iPts, XOut, contourPen);
					}
				}
				fm.Dispose();
				// The shared border pen belongs to the instance and is disposed in Reset, so only
				// the per-band pens are disposed here.
				if (!this.bShowGridLines)
				{
					pen.Dispose();
				}
			}
		}
		private void DrawContourLines(IGraphicsEx g, IEngine3D engine, Point3D[] pt, int iPts, int yLevel, Pen pen)
		{
			// Contours are skipped when grid lines are on, because the grid pen already outlines
			// every edge.
			if (!this.bShowContourLines || this.bShowGridLines)
			{
				return ;
			}
			for (int i = 0; i < iPts; ++i)
			{
				// The modulo wraps the index so that the last edge closes the polygon.
				int next = (i + 1) % iPts;
				// Only edges lying flat on the band's lower row are drawn; these trace where the
				// surface crosses that level.
				if (pt[next].y == pt[i].y && pt[i].y == yLevel)
				{
					engine.DrawLine(g, pen, pt[next].x, pt[next].y, pt[next].z, pt[i].x, pt[i].y, pt[i].z);
				}
			}
		}
		private bool UseColorBlender
		{
			get
			{
				return this.cc == null || this.cc.Length == 0;
			}
		}
		private void InitColor(Color color, Color alternateColor, int count)
		{
			if (this.UseColorBlender)
			{
				if (alternateColor.IsEmpty)
				{
					// With no alternate colour given, the blend runs towards a shaded version of
					// the base colour.
					alternateColor = GalleryHelpers.GetShadedColor(color, 0f);
				}
				this.cb = new ColorBlender(color, alternateColor, count);
			}
		}
		private void StartBlending()
		{
			if (this.UseColorBlender)
			{
				this.cb.StartBlending();
			}
		}
		private Color GetColor(int index)
		{
			if (this.UseColorBlender)
			{
				return this.cb.NextColor();
			}
			// The index wraps: with 3 colours, band 3 gets the same entry as band 0.
			Color color = this.cc[index % this.cc.Length];
			if (color.IsEmpty)
			{
				// Empty entries fall back to the ambient default series colour for the same slot.
				color = this.am.GetDefaultSeriesColor(index % this.cc.Length);
			}
			return color;
		}
		private double GetStep(Axis axis, double min, double max)
		{
			// A value that is not positive is derived again on every call, so only a positive,
			// user-set step persists.
			if (this.fStep <= 0.0)
			{
				this.fStep = -axis.CurrentStep;
				if (this.fStep >= 0.0)
				{
					// With no usable axis step the range is split into ten bands: 0..50 stores -5,
					// which is returned as 5.
					this.fStep = -Math.Abs((max - min) / 10.0);
				}
			}
			return Math.Abs(this.fStep);
		}
		bool ILegendItemCollection.ShowInLegend
		{
			get
			{
				if (this.am != null)
				{
					// Compares references, so only the gallery type currently set in the global
					// attributes shows its bands in the legend.
					return (object)this.am.GlobalAttributes.galleryType == (object)this;
				}
				return false;
			}
		}
		int ILegendItemCollection.CountVisible()
		{
			Axis axis = this.am.GlobalAttributes.axisY;
			double min, max;
			axis.GetScaleBounds(out min, out max, true);
			double step = this.GetStep(axis, min, max);
			// For example, an axis from 0 to 100 with step 25 gives 4 legend items.
			return (int)Math.Ceiling((axis.Max - axis.Min) / step);
		}
		bool ILegendItemCollection.HasKeyLegends
		{
			get
			{
				return false;
			}
		}
		bool ILegendItemCollection.DrawLine(PaintMarkBase pm)
		{
			return false;
		}
		void ILegendItemCollection.BeforeLoop(PaintMarkBase pm, bool forward, bool flag, ref bool handled)
		{
			// Band indices take the place of series so that the legend loop walks the bands.
			int count = ((ILegendItemCollection)this).CountVisible();
			handled = true;
			pm.m_firstSeries = count - 1;
			pm.m_lastSeries = 0;
			if (forward)
			{
				PersistenceHelper.Swap(ref pm.m_firstSeries, ref pm.m_lastSeries);
			}
			pm.m_seriesSign = forward ? 1 : -1;
			// The counter starts one step before the first band so that the first increment in
			// NextItem lands on it.
			pm.m_currentSeries = pm.m_firstSeries - pm.m_seriesSign;
			pm.SelectSeries(0);
			if (forward)
			{
				this.InitColor(pm.m_attributesThis.color, pm.m_attributesThis.alternateColor, count);
			}
			else
			{
				// The blend endpoints are swapped when walking backward, so the blended sequence
				// follows band order.
				this.InitColor(pm.m_attributesThis.alternateColor, pm.m_attributesThis.color, count);
			}
		}
		void ILegendItemCollection.AfterLoop(PaintMarkBase pm)
		{
		}
		bool ILegendItemCollection.NextItem(PaintMarkBase pm, bool flag, out string key, out string text, out ILegendBoxItem item, out int index)
		{
			key = text = null;
			item = null;
			index = -1;
			// Stops once the item for lastSeries has been produced.
			if (pm.m_currentSeries == pm.m_lastSeries)
			{
				return false;
			}
			pm.m_currentSeries += pm.m_seriesSign;
			index = pm.m_currentSeries;
			Axis axis = pm.m_axisY;
			double step = this.GetStep(axis, pm.m_minY, pm.m_maxY);
			ValueFormat format = axis.GetValueFormat();
			StringBuilder sb = new StringBuilder();
			// Both bounds are padded to the length of the longer formatted axis Min or Max, so the
			// items line up.
			int width = Math.Max(format.FormatNumber(axis.Max).Length, format.FormatNumber(axis.Min).Length);
			// Band i covers Min + i*step to Min + (i+1)*step; with Min 0 and step 5, item 2 spans
			// 10 to 15.
			double value = axis.Min + step * pm.m_currentSeries;
			string s = format.FormatNumber(value);
			s = s.PadLeft(width, ' ');
			sb.Append(s);
			sb.Append(" - ");
			value = axis.Min + step * (pm.m_currentSeries + 1);
			s = format.FormatNumber(value);
			s = s.PadLeft(width, ' ');
			sb.Append(s);
			text = sb.ToString();
			// The marker is hidden and the band colour is set before the GDI objects are rebuilt
			// for this item.
			pm.m_attributesThis.markerShape = MarkerShape.None;
			pm.m_attributesThis.color = this.GetColor(pm.m_currentSeries);
			pm.CreateGDIObjects(true);
			return true;
		}
		Size ILegendItemCollection.GetTextExtent(IGraphicsEx g, Font font, out bool fixedWidth, out Size extra)
		{
			extra = Size.Empty;
			Axis axis = this.am.GlobalAttributes.axisY;
			ValueFormat format = axis.GetValueFormat();
			int width = Math.Max(format.FormatNumber(axis.Max).Length, format.FormatNumber(axis.Min).Length);
			// The sample has the same length as a real item: two padded numbers plus " - ". That
			// lets one fixed width fit every entry.
			string sample = string.Empty.PadLeft(width * 2, '9');
			sample += " - ";
			fixedWidth = true;
			return g.MeasureString(sample, font).ToSize();
		}
		bool ILegendItemCollection.GetHighlightArgs(Chart chart, int index, HighlightEventArgs args)
		{
			return false;
		}
		ILabelCollection ILegendItemCollection.Labels
		{
			get
			{
				return null;
			}
		}
		private void Repaint()
		{
			this.Repaint(RepaintFlags.Paint);
		}
		private void Repaint(RepaintFlags flags)
		{
			if (this.am != null)
			{
				this.am.Repaint(flags | RepaintFlags.Gallery);
			}
		}
		public override string ToString()
		{
			if (this.strCaption != null)
			{
				return this.strCaption;
			}
			return "Surface";
		}
		[EldevexDescription("Surface.ShowContourLines")]
		[DefaultValue(false)]
		[NotifyParentProperty(true)]
		public bool ShowContourLines
		{
			get
			{
				return this.bShowContourLines;
			}
			set
			{
				this.bShowContourLines = value;
				this.Repaint();
			}
		}
		[NotifyParentProperty(true)]
		[DefaultValue(false)]
		[EldevexDescription("Surface.ShowGridLines")]
		public bool ShowGridLines
		{
			get
			{
				return this.bShowGridLines;
			}
			set
			{
				this.bShowGridLines = value;
				this.Repaint();
			}
		}
		[Browsable(false)]
		[DefaultValue(null)]
		public Color[] Colors
		{
			get
			{
				return this.cc;
			}
			set
			{
				// A copy is stored, so later changes to the caller's array do not alter the
				// colours.
				if (value == null)
				{
					this.cc = null;
				}
				else
				{
					this.cc = new Color[value.Length];
					value.CopyTo(this.cc, 0);
				}
				// The legend and scale are repainted too, because band colours and band count feed
				// both.
				this.Repaint(RepaintFlags.Legend | RepaintFlags.Paint | RepaintFlags.Scale);
			}
		}
		[EldevexDescription("Surface.Step")]
		[NotifyParentProperty(true)]
		public double Step
		{
			get
			{
				// A derived (negative) step is reported as 0.
				if (this.fStep < 0.0)
				{
					return 0.0;
				}
				return this.fStep;
			}
			set
			{
				this.fStep = value;
				this.Repaint(RepaintFlags.Legend | RepaintFlags.Paint | RepaintFlags.Scale);
			}
		}
		[EditorBrowsable(EditorBrowsableState.Never)]
		public bool ShouldSerializeStep()
		{
			// Only a step set by the user is written out.
			return this.fStep > 0.0;
		}
	}
}
