/*
 * Draws a single series as a stack of pyramid or cone bricks, one brick for each nonzero, visible
 * point, sized from the series total. Paint fits the chart rectangle, picks the direction and
 * drawing order, then works out each brick's vertical span. For each brick it calls the 3D engine
 * and then either checks for a hit or draws a percentage label through PaintLabels. Serialize
 * persists the settings, and each property setter asks the ambient passed to SetAmbient to reset
 * the layout.
 */
using System;
using System.Drawing;
using System.Xml.Serialization;
using System.ComponentModel;
using System.ComponentModel.Design.Serialization;
using DravoTec.WinForms;
using DravoTec.WinForms.Internal;


namespace DravoTec.WinForms.Galleries
{
	[DesignerSerializer("DravoTec.Designer.GalleryObjSerializer,DravoTec.Designer, Version=7.0.4770.21933", "System.ComponentModel.Design.Serialization.CodeDomSerializer")]
	public sealed class Pyramid : IGalleryType, IRequiresAmbient, IPersistable
	{
		/// <summary>
		/// Stays null until SetAmbient is called; while it is null, ResetLayout does nothing.
		/// </summary>
		IAmbient	m_ambient;
		int		faces;
		bool		shadow2D;
		bool		inverted;
		bool		conic;
		int		separation;
		bool		distributeHeight;

		/// <include file='Doc/Galleries.xml' path='Galleries/Pyramid/ctor/*' />
		public Pyramid () 
		{
			// These defaults must match the default values in Serialize and the DefaultValue
			// attributes, or stored files and the designer will disagree.
			faces = 4;
			separation = 5;
		}

		void IRequiresAmbient.SetAmbient(IAmbient ambient)
		{
			m_ambient = ambient;
		}

		void IPersistable.Serialize(bool storing, IPersistBase st)
		{
			st.Serialize("Faces", ref faces, 4);
			st.Serialize("Shadow2D", ref shadow2D, false);
			st.Serialize("Conic", ref conic, false);
			st.Serialize("Inverted", ref inverted, false);
			st.Serialize("Separation", ref separation, 5);
			// Older files have no DistributeHeight entry, so the field keeps its current value.
			if (st.FileVersion >= 9)
				st.Serialize("DistributeHeight", ref distributeHeight, false);
		}

		void IGalleryType.Reset()
		{
		}

		int IGalleryType.GetNumSeries(int numSeries)
		{
			return 1;
		}

		GalleryProp IGalleryType.GetProperties(int numSeries)
		{
			// Percentage together with AcumSeries supplies the running total (m_dAcumMax) and
			// series total (m_dTotalSeries) that Paint divides by.
			return GalleryProp.OneSeries | GalleryProp.NoDetect | GalleryProp.Percentage | GalleryProp.NoCluster | GalleryProp.AcumSeries;
		}

		object IGalleryType.GetAttr(int numSeries, GalleryAttribute gat, object nset, PaintMarkBase pmb)
		{
			switch (gat)
			{
				// Highlighting reuses the pie gallery's point attributes; every other attribute
				// yields null.
				case GalleryAttribute.Highlight: return Chart.GetPointAttributes(Gallery.Pie, nset);
			}
			return null;
		}

		void IGalleryType.Paint(int numSeries, PaintMarkBase pmb, out int curPoint, out int curCluster)
		{
			curPoint = 1;
			curCluster = 0;

			PercLabelInfo	pli;
			pmb.InitPercentageLabel(out pli);

			IData 		data = pmb.m_scaleInfo.m_data;
			int numPoints = data.Points;

			Rectangle r = pmb.m_rcChart;
			// Width and height both lose the depth displacement, and the top moves down by it,
			// which leaves room for the projected 3D depth.
			r.Width -= pmb.m_scaleInfo.m_zDesp;
			r.Y += pmb.m_scaleInfo.m_zDesp;
			r.Height -= pmb.m_scaleInfo.m_zDesp;

			int	Height = r.Height, Width = r.Width;
			// This is the area of the whole triangle after the gaps are removed. For example,
			// Height 200, Width 100, separation 0 gives 200*100/2 = 10000.
			double	cylinderVolume = (Height - (double)(separation * (numPoints - 1))) * r.Width / 2D;
			// For a triangle of height h, area = h²/(2*proportion), so h =
			// sqrt(2*area*proportion). With proportion 2 and half the area (5000), h = sqrt(20000)
			// ≈ 141.
			double	proportion = Height / (double)Width;

			Face flags = Face.DefaultYAxis | (Face)pmb.m_attributesThis.borderEffect;

			if (!pmb.IsFlag(AttributesFlags.Show3D))
				flags |= Face.NoShadows;

			// With gaps between bricks, every brick needs its own top and bottom caps.
			if (separation != 0)
				flags |= Face.Top | Face.Bottom;

			int totalHeight, step, yBase, yTop;
			// yBase is the apex side and step is the direction in which heights grow: downward
			// from r.Y normally, upward from r.Bottom when inverted.
			if (inverted)
			{
				totalHeight = -Height;
				step = -1;
				yBase = r.Bottom;
				yTop = r.Y;
			}
			else
			{
				totalHeight = Height;
				step = 1;
				yBase = r.Y;
				yTop = r.Bottom;
			}

			Point3D	a, b;
			// The seed values make the first forward brick start at yBase, the apex, because a.y =
			// b.y + step*separation. The first reverse brick ends at yTop.
			a.x = r.Left;
			a.y = yTop + step * separation;
			a.z = 0;
			b.x = r.Right;
			b.y = yBase - step * separation;
			b.z = pmb.m_scaleInfo.m_zMax;
			bool	intersection = false;
			int		x = (r.Right + r.Left) / 2;

			bool reverse;
			// Besides the point order, m_pointSign chooses which height formula the loop uses.
			if (inverted)
				reverse = pmb.m_engine3D.AngleX > 90;
			else
				reverse = pmb.m_engine3D.AngleX <= 90;

			if (reverse)
			{
				pmb.m_pointSign = -1;
				pmb.m_currentPoint = pmb.m_firstPoint = numPoints - 1;
				pmb.m_lastPoint = 0;
			}
			else
			{
				pmb.m_pointSign = 1;
				pmb.m_currentPoint = pmb.m_firstPoint = 0;
				pmb.m_lastPoint = numPoints - 1;
			}

			int numFaces;
			// Without 3D the face count is fixed at 4, whatever Faces is set to.
			if (pmb.IsFlag(AttributesFlags.Show3D))
				numFaces = faces;
			else
				numFaces = 4;

			int brickHeight = 0;
			for (int index = 0; index < numPoints; index++)
			{
				pmb.BeginLoop();

				// Zero and hidden values produce no brick and no label.
				if ((pmb.m_dMarkerValue == 0D) || DataValues.IsHiddenValue(pmb.m_dMarkerValue))
					continue;

				if (pmb.m_pointSign >= 0)
				{
					if (!distributeHeight)
					{
						// Forward order: the height runs from the apex to the accumulated value's
						// share of the area.
						double	areaAcumulated = pmb.m_dAcumMax * cylinderVolume / pmb.m_dTotalSeries;
						brickHeight = (int)Math.Sqrt(Math.Abs(2D * areaAcumulated * proportion));
					}
					else
						brickHeight = (int)(Math.Abs(pmb.m_dValue) / pmb.m_dTotalSeries * Height);

					a.y = b.y + step * separation;
					b.y = yBase + step * brickHeight;
				}
				else
				{
					if (!distributeHeight)
					{
						// Reverse order uses the area left over after the accumulated share and
						// places the brick's near edge that far from the apex.
						double	areaRemaining = cylinderVolume - pmb.m_dAcumMax * cylinderVolume / pmb.m_dTotalSeries;
						brickHeight = (int)Math.Sqrt(Math.Abs(2D * areaRemaining * proportion));
					}
					else
						brickHeight = Height - (int)(pmb.m_dAcumMax / pmb.m_dTotalSeries * Height);

					b.y = a.y - step * separation;
					a.y = yBase + step * brickHeight;
				}

				int offset;
				// Distance from the chart edge on the base side to b.y, passed to the engine along
				// with the signed totalHeight.
				if (inverted)
					offset = r.Y - b.y;
				else
					offset = r.Bottom - b.y;

				Flag3D		flag3DEffects = Flag3D.None;
				if (!pmb.IsFlag(AttributesFlags.Show3D) && !shadow2D)
					flag3DEffects |= Flag3D.NoShadow;

				if (pmb.IsFlag(AttributesFlags.InternalBorder))
					flag3DEffects |= Flag3D.InternalBorder;

				pmb.SelectPoint(pmb.m_currentSeries, pmb.m_currentPoint, false);
				pmb.CreateGDIObjects(true);

				Face	faceFlags = flags;
				// The final brick always gets caps, even when separation is 0.
				if (index == numPoints - 1)
					faceFlags |= Face.Top | Face.Bottom;

				if (conic)
					pmb.m_engine3D.Cone(pmb.m_gx, a, b, pmb.m_brushFill, pmb.m_penBorder, null, faceFlags, flag3DEffects, totalHeight, offset);
				else 
					pmb.m_engine3D.Pyramid(pmb.m_gx, a, b, pmb.m_brushFill, pmb.m_penBorder, null, faceFlags, flag3DEffects, totalHeight, offset, numFaces);

				// Fraction of the total, for example 25 of 100 gives 0.25, later formatted by
				// GetPercentageLabel.
				double	percentage = pmb.m_dMarkerValue / pmb.m_dTotalSeries;

				if (pmb.m_bDetecting)
				{
					if (pmb.DetectCheck())
					{
						intersection = true;
						break;
					}
				}
				else if (pmb.m_attributesThis.pointLabels.visible)
				{
					PaintLabels(pmb, ref pli, Width, Height, ref a, ref b, x, yBase, percentage);
				}

				pmb.EndLoop(0, 1);
			}

			if (intersection)
			{
				// On a hit the loop stops early. Both outputs become 0, and the m_nValues
				// adjustment below is skipped.
				curPoint = curCluster = 0;
				return;
			}

			// removes the drawn pieces from the index
			pmb.m_nValues -= numPoints - 1;
			pmb.m_currentPoint = pmb.m_lastPoint;
		}

		private void PaintLabels(PaintMarkBase pmb, ref PercLabelInfo pli, int dx, int dy, ref Point3D begin, ref Point3D end, int xCenter, int yAxis, double value)
		{
			System.Drawing.StringAlignment	textAlignment = pmb.m_attributesThis.pointLabels.alignment;
			System.Drawing.StringAlignment	textLineAlignment = pmb.m_attributesThis.pointLabels.lineAlignment;

			// In 3D a centered label is moved to Near, which places it beside the slope instead of
			// on the brick face.
			if (pmb.IsFlag(AttributesFlags.Show3D) && (textAlignment == StringAlignment.Center))
				textAlignment = StringAlignment.Near;

			Point3D	markerPos = new Point3D();
			switch (textLineAlignment)
			{
				case StringAlignment.Near:
				{
					if (inverted)
						markerPos.y = end.y;
					else
						markerPos.y = begin.y;
					break;
				}

				case StringAlignment.Far:
				{
					if (inverted)
						markerPos.y = begin.y;
					else
						markerPos.y = end.y;
					break;
				}

				default:
				{
					markerPos.y = (begin.y + end.y) / 2;
					break;
				}
			}

			if (textAlignment == StringAlignment.Center)
				markerPos.x = xCenter;
			else
			{
				// Scales the half-width of the pyramid linearly with distance from the apex. For
				// example, 100 px below the apex with dx 100 and dy 200 gives 100*50/200 = 25.
				int halfWidth = PersistenceHelper.MulDiv(markerPos.y - yAxis, dx / 2, dy);
				bool left;
				// Inverting mirrors which alignment means the left side.
				if (inverted)
					left = textAlignment == StringAlignment.Near;
				else
					left = textAlignment == StringAlignment.Far;

				if (left)
					markerPos.x = xCenter - halfWidth;
				else
					markerPos.x = xCenter + halfWidth;

				// Shifts the label horizontally by half the label height, toward or away from the
				// center depending on alignment.
				if (textAlignment == StringAlignment.Far)
					markerPos.x = markerPos.x - pmb.m_cyLabel / 2;
				else
					markerPos.x = markerPos.x + pmb.m_cyLabel / 2;
			}

			// Labels sit at mid-depth before projection to screen coordinates.
			markerPos.z = pmb.m_scaleInfo.m_zMax / 2;
			Point	markerPoint = pmb.m_engine3D.Project(ref markerPos);
			string s = pmb.GetPercentageLabel(pli, value);
			s = pmb.GetAxisLabelFromEvent(pmb.m_axisY, s);
			DrawTextStyles	textStyles = DrawTextStyles.None;
			if (pmb.m_attributesThis.pointLabels.richText)
				textStyles = DrawTextStyles.RichText;
			DrawText	dt = new DrawText(pmb.m_attributesThis.pointLabels.textColor, textAlignment, 
				textLineAlignment, textStyles);
			pmb.PaintPointLabel(dt, s, markerPoint);
			// The DrawText is disposed once this single label is painted.
			dt.Dispose();
		}

		private void ResetLayout()
		{
			if (m_ambient != null)
				m_ambient.Repaint(RepaintFlags.ResetLayout | RepaintFlags.MeasureAxes);
		}

		public override string ToString()
		{
			return "Pyramid";
		}

		/// <include file='Doc/Galleries.xml' path='Galleries/Pyramid/Faces/*' />
		[DefaultValue(4), EldevexDescription("Pyramid.Faces"), NotifyParentProperty(true)]
		public int Faces
		{
			get
			{
				return faces;
			}
			set
			{
				// Values below 3 are clamped, so 2 becomes 3. Serialize writes the field directly
				// and does not apply this clamp.
				faces = Math.Max(value, 3);
				ResetLayout();
			}
		}

		/// <include file='Doc/Galleries.xml' path='Galleries/Pyramid/Shadow2D/*' />
		[DefaultValue(false), EldevexDescription("Pyramid.Shadow2D"), NotifyParentProperty(true)]
		public bool Shadow2D
		{
			get
			{
				return shadow2D;
			}
			set
			{
				shadow2D = value;
				ResetLayout();
			}
		}

		/// <include file='Doc/Galleries.xml' path='Galleries/Pyramid/Inverted/*' />
		[DefaultValue(false), EldevexDescription("Pyramid.Inverted"), NotifyParentProperty(true)]
		public bool Inverted
		{
			get
			{
				return inverted;
			}
			set
			{
				inverted = value;
				ResetLayout();
			}
		}
		
		/// <include file='Doc/Galleries.xml' path='Galleries/Pyramid/Conic/*' />
		[DefaultValue(false), EldevexDescription("Pyramid.Conic"), NotifyParentProperty(true)]
		public bool Conic
		{
			get
			{
				return conic;
			}
			set
			{
				conic = value;
				ResetLayout();
			}
		}
		
		/// <include file='Doc/Galleries.xml' path='Galleries/Pyramid/Separation/*' />
		[DefaultValue(5), EldevexDescription("Pyramid.Separation"), NotifyParentProperty(true)]
		public int Separation
		{
			get
			{
				return separation;
			}
			set
			{
				separation = value;
				ResetLayout();
			}
		}

		/// <summary>
		/// Hidden from the property grid and from IntelliSense, but it is still persisted and still
		/// triggers a layout reset.
		/// </summary>
		[DefaultValue(false), Browsable(false), EditorBrowsable(EditorBrowsableState.Never), NotifyParentProperty(true)]
		public bool DistributeHeight
		{
			get
			{
				return distributeHeight;
			}
			set
			{
				distributeHeight = value;
				ResetLayout();
			}
		}
	}
}
