/*
 * Draws one data series as a pie or doughnut chart and maps mouse positions back to the slice
 * under them. Paint and HitTest both call PrepareClient, which reserves room for point labels and
 * then calls RecoverIntermediaryRectangle to make room for exploded slices and 3D depth and to
 * derive the center and radii, so hit testing uses the same geometry that was drawn. Each slice's
 * value, attributes and brushes come from the PaintMarkBase loop, which is driven by
 * BeginLoop/EndLoop once per point. The option bits and numeric settings live in fields shared by
 * Reset, Serialize and the public properties. Setters repaint through the ambient supplied by
 * SetAmbient.
 */
namespace DravoTec.WinForms.Galleries
{
	using System;
	using System.ComponentModel;
	using System.ComponentModel.Design.Serialization;
	using System.Drawing;

	using DravoTec.WinForms.Internal;
	using DravoTec.WinForms.Adornments;

	/// <summary>
	/// The Gallery that renders data in Pie/Doughnut format.
	/// </summary>
	[DesignerSerializer("DravoTec.Designer.GalleryObjSerializer,DravoTec.Designer, Version=7.0.4770.21933", "System.ComponentModel.Design.Serialization.CodeDomSerializer")]
	public sealed class Pie : IGalleryType, IGalleryTypeHitTest, IPersistable, IRequiresAmbient
	{
		/// <summary>
		/// Bit set stored in m_flags; its values must match the masks 1, 2, 4, 8 and 16 used by the
		/// classic branch of Serialize.
		/// </summary>
		private enum PieOptions
		{
			Square2			= 0x0001, //  1
			Shadows2		= 0x0002, //  2
			LabelsInside2	= 0x0004, //  4
			ShowLines2		= 0x0008, //  8
			Stacked2		= 0x0010, // 16

			/// <summary>
			/// Square, labels inside and leader lines are on; shadows and stacking are off.
			/// </summary>
			Default			= Square2 | LabelsInside2 | ShowLines2, // 13
		}

		/// <summary>
		/// Host supplied through SetAmbient; while it is null, property setters change fields
		/// without repainting.
		/// </summary>
		IAmbient m_ambient;
		/// <summary>
		/// Display name set through GetAttr with DesignString; ToString returns it in place of the
		/// fixed name when it is not null.
		/// </summary>
		string m_designString;
		/// <summary>
		/// Percentage of the chart width or height that labels may take; with 70, the pie keeps at
		/// least 30% of each dimension.
		/// </summary>
		int m_labelMargin = 70;
		PieOptions m_flags = PieOptions.Default;
		ExplodingMode m_exploding = ExplodingMode.None;
		/// <summary>
		/// Percentage of the radius by which exploded slices are pushed out when a point has no
		/// separation of its own.
		/// </summary>
		int m_separation = 20;
		/// <summary>
		/// Ring thickness as a percentage of the radius, used for both the doughnut hole and hit
		/// testing.
		/// </summary>
		int m_thickness = 50;
		/// <summary>
		/// Gap added to the label size when reserving space, and the length of the leader-line
		/// segments outside the pie.
		/// </summary>
		int m_labelBreak = 10;
		/// <summary>
		/// Start angle in degrees; Paint begins at its negation.
		/// </summary>
		int m_startAngle = 90;

		/// <summary>
		/// Constructs a Pie/Doughnut gallery.
		/// </summary>
		public Pie()
		{
			Reset();
		}

		/// <summary>
		/// These values must stay equal to the field initializers, the defaults passed in Serialize
		/// and the DefaultValue attributes on the properties.
		/// </summary>
		void Reset()
		{
			m_labelMargin = 70;
			m_flags = PieOptions.Default;
			m_exploding = ExplodingMode.None;
			m_separation = 20;
			m_thickness = 50;
			m_labelBreak = 10;
			m_startAngle = 90;
		}

		/// <summary>
		/// One routine serves both loading and saving, since each serializer call reads into or
		/// writes from the field it is given. The classic format stores each option bit under its
		/// own name; otherwise the whole bit set is stored as one value.
		/// </summary>
		void IPersistable.Serialize(bool loading, IPersistBase serializer)
		{
			if ((serializer.Flags & PersFlags.ClassicPersist) != 0)
			{
				// The flags are packed into a uint so that SerializeFlag can set or clear a single
				// bit by mask. The first boolean passed for each bit matches whether that bit is
				// part of Default.
				uint packed = unchecked((uint)m_flags);
				packed = PersistenceHelper.SerializeFlag(serializer, "Square", packed, 1u, true, true);
				packed = PersistenceHelper.SerializeFlag(serializer, "Shadows", packed, 2u, false, true);
				packed = PersistenceHelper.SerializeFlag(serializer, "LabelsInside", packed, 4u, true, true);
				packed = PersistenceHelper.SerializeFlag(serializer, "ShowLines", packed, 8u, true, true);
				packed = PersistenceHelper.SerializeFlag(serializer, "Stacked", packed, 16u, false, true);
				m_flags = (PieOptions) unchecked((int)packed);
			}
			else
				m_flags = (PieOptions) serializer.Serialize("Flags", m_flags, PieOptions.Default);
			
			serializer.Serialize("MaximumLabelMargin", ref m_labelMargin, 70);
			serializer.Serialize("SliceSeparation", ref m_separation, 20);
			m_exploding = (ExplodingMode) serializer.Serialize("ExplodingMode", m_exploding, ExplodingMode.None);
			serializer.Serialize("DoughnutThickness", ref m_thickness, 50);
			serializer.Serialize("LabelLineBreak", ref m_labelBreak, 10);
			serializer.Serialize("StartAngle", ref m_startAngle, 90);
		}

		/// <summary>
		/// Intentionally empty; options are restored by GetAttr when it receives
		/// GalleryAttribute.Reset.
		/// </summary>
		void IGalleryType.Reset()
		{
		}

		/// <summary>
		/// A pie shows one series per paint, which matches seriesPainted being set to 1 in Paint.
		/// </summary>
		int IGalleryType.GetNumSeries(int dataSeries)
		{
			return 1;
		}

		/// <summary>
		/// The stacked or non-stacked property depends on the Stacked flag, so the Stacked setter
		/// recomputes the host's cached typeProp through this method.
		/// </summary>
		GalleryProp IGalleryType.GetProperties(int dataSeries)
		{
			return GalleryProp.OneCurveSeries			|
				   (Stacked ? GalleryProp.StackedSeries :
							  GalleryProp.NonStackedSeries)
							| GalleryProp.AllowLabels | GalleryProp.AllowHighlight;
		}

		/// <summary>
		/// Only Reset and DesignString change state, and both return null. Highlight asks Chart for
		/// the pie's point attributes, and any other attribute returns null.
		/// </summary>
		object IGalleryType.GetAttr(int dataSeries, GalleryAttribute attr, object param, PaintMarkBase pmb)
		{
			switch (attr)
			{
				case GalleryAttribute.Reset:
					Reset();
					break;
				case GalleryAttribute.Highlight:
					return Chart.GetPointAttributes(Gallery.Pie, param);
				case GalleryAttribute.DesignString:
					m_designString = param as string;
					break;
			}
			return null;
		}

		/// <summary>
		/// Shrinks rect so that the farthest exploded slice and the 3D side wall still fit. It then
		/// overwrites the incoming center and radii with values taken from the shrunk rectangle.
		/// </summary>
		private void RecoverIntermediaryRectangle(PaintMarkBase pmb, ref Rectangle rect, out int depth, ref int centerX, ref int centerY, ref int radiusX, ref int radiusY, out int maxOffset)
		{
			maxOffset = 0;
			// This is the same three-way test that Paint and HitTest store in hasExploding.
			if (pmb.m_attributesThis.sliceSeparation != 0 || pmb.IsMulti(MultiFlag.SeparateSlice) || m_exploding != ExplodingMode.None)
			{
				// A separation on the current attributes takes precedence; the gallery-wide
				// m_separation is used only when an exploding mode is set.
				maxOffset = pmb.m_attributesThis.sliceSeparation;
				if (maxOffset == 0 && m_exploding != ExplodingMode.None)
					maxOffset = m_separation;

				// With per-point separation, every point is visited through BeginLoop/EndLoop so
				// that its own sliceSeparation can be read and the largest value kept.
				if (pmb.IsMulti(MultiFlag.SeparateSlice))
				{
					int points = pmb.m_scaleInfo.m_data.Points;
					for (int point = 0; point < points; point++)
					{
						pmb.BeginLoop();
						int separation = pmb.m_attributesThis.sliceSeparation;
						if (separation > maxOffset)
							maxOffset = separation;
						pmb.EndLoop(0, 1);
					}
					// The walk above moves the loop's previous-point and previous-series markers,
					// so they are set back to -1 before painting begins.
					pmb.m_previousPoint = pmb.m_previousSeries = -1;
				}

				if (maxOffset != 0)
				{
					int w2 = rect.Width / 2;
					int h2 = rect.Height / 2;
					// The cut keeps a radius r such that r plus maxOffset% of r equals the
					// original half-size. For example, width 400 gives w2 200; with an offset of
					// 20, hCut is 20*200/120 = 33, leaving a radius of 167, and 167 plus 20% is
					// about 200.
					int hCut = maxOffset * w2 / (100 + maxOffset);
					int vCut = maxOffset * h2 / (100 + maxOffset);
					rect.Inflate(-hCut, -vCut);
				}
			}

			depth = 0;
			if (pmb.IsFlag(AttributesFlags.Show3D))
			{
				// The tilt is the engine's X rotation or 40 degrees, folded into 0..89. For
				// example, 300 becomes 60, 120 becomes 60, and 90 stays 90 after the fold and is
				// then forced to 85.
				int angle = pmb.m_engine3D.Rotated ? pmb.m_engine3D.AngleX : 40;
				if (angle > 180)
					angle = 360 - angle;
				if (angle >= 90)
					angle = 180 - angle;
				if (angle >= 90)
					angle = 85;

				// The ellipse loses height in proportion to the tilt, while the depth is a third
				// of that scale. With height 300 and angle 40, the cut is about 133 and the depth
				// about 44, so the ellipse becomes 167 high and moves down by 44 to center it
				// together with its depth.
				int cut = PersistenceHelper.MulDiv(rect.Height, angle, 90);
				depth = PersistenceHelper.MulDiv(rect.Height / 3, angle, 90);
				rect.Height -= cut;
				rect.Y += (cut - depth) / 2;
			}

			// The center and radii come from the final rectangle, replacing the values given by
			// GetCenterAndRadius.
			radiusX = rect.Width / 2;
			radiusY = rect.Height / 2;
			centerX = (rect.Left + rect.Right) / 2;
			centerY = (rect.Top + rect.Bottom) / 2;
		}

		/// <summary>
		/// Starts from the chart rectangle and reserves label space on all four sides when labels
		/// are visible. The Square option is applied next, then explosion and 3D. rcL is the chart
		/// rectangle grown by one pixel; Paint uses it as a clip when label space had to be capped.
		/// </summary>
		private Rectangle PrepareClient(PaintMarkBase pmb, out PercLabelInfo pli, out int centerX, out int centerY, out int radiusX, out int radiusY, out Rectangle rcL, out bool usedSpaceForm, out int depth, out int maxOffset)
		{
			Rectangle rect = pmb.m_rcChart;			
			pmb.InitPercentageLabel(out pli);
			usedSpaceForm = false;
			rcL = rect;
			++rcL.Width;
			++rcL.Height;
			
			if (pmb.m_attributesThis.pointLabels.visible)
			{
				// Label width plus gap is reserved on both the left and the right, and label
				// height plus gap on the top and the bottom.
				int labWidth = pli.m_szSizeLabel.Width + m_labelBreak;
				int labHeight = pli.m_szSizeLabel.Height + m_labelBreak;
				int minWidth = rect.Width * (100 - m_labelMargin) / 100;

				// Caps the reserved space so the pie keeps minWidth. For example, with width 500,
				// a margin of 70 and labWidth 200: minWidth is 150, 500 - 400 < 150, so labWidth
				// becomes 175 and the pie is 150 wide.
				if (rect.Width - labWidth * 2 < minWidth)
				{
					labWidth = (rect.Width - minWidth) / 2;
					usedSpaceForm = true;
				}
				rect.Width -= labWidth * 2;
				rect.X += labWidth;

				int minHeight = rect.Height * (100 - m_labelMargin) / 100;
				if (rect.Height - labHeight * 2 < minHeight)
				{
					labHeight = (rect.Height - minHeight) / 2;
					usedSpaceForm = true;
				}
				rect.Height -= labHeight * 2;
				rect.Y += labHeight;
			}

			// The last argument passes the Square option.
			PersistenceHelper.GetCenterAndRadius(ref rect, out centerX, out centerY, out radiusX, out radiusY, (m_flags & PieOptions.Square2) != 0);
			RecoverIntermediaryRectangle(pmb, ref rect, out depth, ref centerX, ref centerY, ref radiusX, ref radiusY, out maxOffset);
			
			return rect;
		}
		
		/// <summary>
		/// A nonzero per-point separation always wins. Otherwise the exploding mode decides: All
		/// gives every slice m_separation, First gives it only to index 0, and Last only to index
		/// slices-1 (index 4 of 5). Every other slice gets the zero that was passed in.
		/// </summary>
		private int AdvanceSeparation(int separation, int index, int slices)
		{
			if (separation != 0)
				return separation;

			switch (m_exploding)
			{
			case ExplodingMode.All:
				return m_separation;
			case ExplodingMode.First:
				return index == 0 ? m_separation : separation;
			case ExplodingMode.Last:
				return index == slices - 1 ? m_separation : separation;
			default:
				return separation;
			}
		}

		void IGalleryType.Paint(int dataSeries, PaintMarkBase pmb, out int seriesPainted, out int reserved)
		{
			// Gathers PieHole and InternalBorder for the 3D engine; InternalBorder is recomputed
			// for each slice.
			Flag3D shadeFlags = Flag3D.None;
			// Y position of the bottom of the last leader-line label on each side, so that the
			// next label on that side is placed at or below it.
			int leftLabelBottom = 0;
			int rightLabelBottom = 0;

			seriesPainted = 1;
			reserved = 0;

			bool show3D = pmb.IsFlag(AttributesFlags.Show3D);
			bool hasExploding = pmb.m_attributesThis.sliceSeparation != 0 ||
								pmb.IsMulti(MultiFlag.SeparateSlice) ||
								m_exploding != ExplodingMode.None;

			PercLabelInfo pli;
			int centerX, centerY, radiusX, radiusY, depth, maxOffset;
			Rectangle rcLabels;
			bool usedSpaceForm;
			Rectangle rcPie = PrepareClient(pmb, out pli, out centerX, out centerY, out radiusX, out radiusY, out rcLabels, out usedSpaceForm, out depth, out maxOffset);

			// Draws nothing for a collapsed pie or a non-positive total; this also guards the
			// divisions by the total below.
			if (radiusX == 0 || radiusY == 0 || pmb.m_dTotalSeries <= 0d)
				return;

			if (depth <= 0)
				show3D = false;

			IData data = pmb.m_scaleInfo.m_data;
			int points = data.Points;
			// Starts as 1 (forward) and becomes -1 once a slice ends in the 90..270 band.
			int step = 1;

			// A 3D pie with exploded slices starts at -90 and ignores StartAngle.
			double angle = (hasExploding && show3D) ? -90 : -m_startAngle;
			int firstPoint = 0;

			int viewAngle = 0;
			if (!hasExploding && show3D && pmb.m_engine3D.Rotated)
				viewAngle = pmb.m_engine3D.AngleY;

			// start with the slice that lies at the back of the rotated pie
			if (viewAngle != 0)
			{
				// Converts the view angle into value units, then adds slice values until the sum
				// passes the total; that slice comes first and the angle starts at its beginning.
				// For example, with total 100, a view of 90 and values 40, 30, 30, the sums are
				// 25, 65, 95, 125, so firstPoint is 2 and the angle is -start + 342.
				double accumulated = viewAngle * pmb.m_dTotalSeries / 360d;
				for (int i = 0; i < points; i++)
				{
					double value = System.Math.Abs(DataValues.NormalizeValue(data.Y[pmb.m_currentSeries, i]));
					accumulated += value;
					if (accumulated > pmb.m_dTotalSeries)
					{
						angle = -m_startAngle + (accumulated - value) / pmb.m_dTotalSeries * 360d;
						firstPoint = i;
						break;
					}
				}
			}

			// Kept so the backward pass can restart from the same edge.
			double initialAngle = angle;

			Rectangle rcHole;
			// The hole is the pie rectangle inset by thickness% of each radius; radius 100 with
			// thickness 50 leaves a hole of radius 50.
			if (pmb.m_attributesThis.gallery == Gallery.Doughnut)
			{
				rcHole = rcPie;
				rcHole.Inflate(-(radiusX * m_thickness / 100), -(radiusY * m_thickness / 100));
				shadeFlags |= Flag3D.PieHole;
			}
			else
				rcHole = Rectangle.Empty;

			Rectangle lastLabel = Rectangle.Empty;
			Rectangle rcLabel = Rectangle.Empty;
			Region oldClip = null;
			Region clipRegion = null;

			// When label space was capped, labels are clipped to the chart area; the previous clip
			// is restored after the loop.
			if (usedSpaceForm)
			{
				clipRegion = new Region(rcLabels);
				oldClip = pmb.m_gx.Clip;
				pmb.m_gx.Clip = clipRegion;
			}

			int point = firstPoint;
			// Adding points + step before the modulo lets a step of -1 wrap from index 0 to index
			// points-1 without going negative.
			for (int count = 0; count < points; count++, point += points + step)
			{
				point %= points;
				pmb.m_currentPoint = point;
				pmb.BeginLoop();

				// The walk can begin past the first point, so the running sum is brought back
				// within one series total.
				if (pmb.m_dAcumMax > pmb.m_dTotalSeries)
					pmb.m_dAcumMax -= pmb.m_dTotalSeries;

				// Slices of zero or negative share are skipped, but EndLoop is still called so the
				// loop stays paired.
				double percent = pmb.m_dMarkerValue / pmb.m_dTotalSeries;
				if (percent <= 0d)
				{
					pmb.EndLoop(0, 0);
					continue;
				}

				// The sweep takes the sign of step, so the backward pass draws negative sweeps.
				// The end and middle angles are normalized for the band test and label placement.
				double sweep = step * (percent * 360d);
				double endAngle = angle + sweep;
				double midAngle = angle + sweep / 2d;
				GeometryHelper.NormalizeAngle(ref endAngle);
				GeometryHelper.NormalizeAngle(ref midAngle);

				// once a slice reaches the back, paint the remaining slices backwards
				if (step > 0 && endAngle > 90d && endAngle < 270d)
				{
					step = -1;
					point = firstPoint;
					angle = initialAngle;
					pmb.m_dAcumMax = 0d;
					count--;
					pmb.EndLoop(0, 0);
					continue;
				}

				// Uses the point's index in the full series, so First and Last refer to data
				// order, not drawing order.
				int separation = AdvanceSeparation(pmb.m_attributesThis.sliceSeparation, point, points);
				pmb.SelectPoint(pmb.m_currentSeries, point, false);
				pmb.CreateGDIObjects(true);

				Rectangle rcSlice = rcPie;
				Rectangle rcSliceHole = rcHole;
				int offsetX = 0, offsetY = 0;

				if (separation != 0)
				{
					// Pushes the slice outward along its middle angle by separation% of radiusX,
					// scaled vertically by the aspect ratio. For example, 20% with radii 100 and
					// 50 gives an offset of 20 by 10.
					int offset = separation * radiusX / 100;
					GeometryHelper.PointOnEllipse(midAngle, offset, offset * radiusY / radiusX, 0, 0, out offsetX, out offsetY);
					rcSlice.Offset(offsetX, offsetY);
					rcSliceHole.Offset(offsetX, offsetY);
				}

				if (pmb.IsFlag(AttributesFlags.InternalBorder) || hasExploding)
					shadeFlags |= Flag3D.InternalBorder;
				else
					shadeFlags &= ~Flag3D.InternalBorder;

				double sliceStart, sliceSweep, labelAngle;
				// On a circle the angles are used as they are. On an ellipse they are mapped
				// through SolveEllipseAngle, and the sweep is wrapped by 360 so its sign matches
				// step; 1e-13 absorbs rounding near zero.
				if (radiusX == radiusY)
				{
					sliceSweep = sweep;
					sliceStart = angle;
					labelAngle = midAngle;
				}
				else
				{
					sliceStart = GeometryHelper.SolveEllipseAngle(angle, radiusX, radiusY);
					// A full circle keeps 360 because the mapped start and end angles would
					// coincide.
					if (sweep != 360d)
						sliceSweep = GeometryHelper.SolveEllipseAngle(angle + sweep, radiusX, radiusY) - sliceStart;
					else
						sliceSweep = 360d;

					if (step < 0 && sliceSweep + 1e-13 > 0d)
						sliceSweep -= 360d;
					if (step > 0 && sliceSweep - 1e-13 < 0d)
						sliceSweep += 360d;

					labelAngle = GeometryHelper.SolveEllipseAngle(midAngle, radiusX, radiusY);
				}

				// Shadows apply only to solid and gradient fills.
				bool shadows = false;
				if (pmb.m_attributesThis.fillMode == FillMode.Solid || pmb.m_attributesThis.fillMode == FillMode.Gradient)
					shadows = (m_flags & PieOptions.Shadows2) != 0;

				pmb.m_engine3D.PieSlice(pmb.m_gx, ref rcSlice, sliceStart, sliceSweep, pmb.m_brushFill, pmb.m_penBorder, shadeFlags, depth, ref rcSliceHole, hasExploding, shadows);

				string text = null;
				if (pmb.m_attributesThis.pointLabels.visible)
				{
					// The event may replace the percentage text, or set it to null to suppress the
					// label.
					text = pmb.GetPercentageLabel(pli, percent);
					text = pmb.GetPointLabelFromEvent(pmb.m_axisY, text, pmb.m_currentSeries, pmb.m_currentPoint);
				}

				if (text != null)
				{
					StringAlignment alignH = StringAlignment.Near;
					StringAlignment alignV = StringAlignment.Near;
					int textX = 0;
					int textY = 0;
					bool showLines = (m_flags & PieOptions.ShowLines2) != 0;
					SizeF sizeF = pmb.m_gx.MeasureString(text, pmb.m_labelFont);
					Size size = sizeF.ToSize();
					Pen pen = new Pen(pmb.m_attributesThis.pointLabels.textColor);
					bool placed = false;

					// try to fit the label inside the slice
					if (rcHole.IsEmpty && (m_flags & PieOptions.LabelsInside2) != 0)
					{
						double angle0 = sliceStart;
						double angle1 = sliceStart + sliceSweep;
						GeometryHelper.NormalizeAngle(ref angle0);
						GeometryHelper.NormalizeAngle(ref angle1);
						if (sweep < 0d)
							PersistenceHelper.OrderAngles(ref angle0, ref angle1);

						double tan0 = System.Math.Tan(GeometryHelper.ToRadians(angle0));
						double tan1 = System.Math.Tan(GeometryHelper.ToRadians(angle1));
						double labelX, labelY;

						// A slice wider than 270 degrees puts the label's corner at the center.
						if (System.Math.Abs(sweep) > 270d)
						{
							labelX = labelY = 0d;
						}
						else if (angle0 >= 270d && angle1 >= 270d)
						{
							labelY = (size.Width * tan0 * tan1 - size.Height * tan0) / (tan0 - tan1);
							labelX = labelY / tan0;
						}
						else if (angle0 >= 270d && angle1 <= 90d)
						{
							labelX = size.Height / (tan1 - tan0);
							labelY = labelX * tan0;
						}
						else if (angle0 >= 270d)
						{
							labelX = labelY = 0d;
						}
						else if (angle0 <= 90d && angle1 <= 90d)
						{
							labelX = (size.Width * tan0 + size.Height) / (tan1 - tan0);
							labelY = labelX * tan1 - size.Height;
						}
						else if (angle0 <= 90d && angle1 <= 180d)
						{
							labelX = -(size.Width * tan0) / (tan0 - tan1);
							labelY = labelX * tan1;
						}
						else if (angle0 <= 90d)
						{
							labelX = -size.Width;
							labelY = 0d;
						}
						else if (angle0 <= 180d && angle1 <= 180d)
						{
							labelX = (size.Height - size.Width * tan0) / (tan0 - tan1);
							labelY = labelX * tan1;
						}
						else if (angle0 <= 180d && angle1 <= 270d)
						{
							labelY = -(size.Height * tan1) / (tan1 - tan0);
							labelX = labelY / tan1 - size.Width;
						}
						else if (angle0 <= 180d)
						{
							labelX = -size.Width;
							labelY = -size.Height;
						}
						else if (angle1 <= 180d)
						{
							labelX = 0d;
							labelY = -size.Height;
						}
						else
						{
							labelY = -((size.Width * tan0 + size.Height) * tan1) / (tan1 - tan0);
							labelX = (labelY + size.Height) / tan0;
						}

						rcLabel.X = (int)labelX + centerX + offsetX;
						rcLabel.Y = (int)labelY + centerY + offsetY;
						rcLabel.Size = size;

						if (GeometryHelper.TryMoveRectangleClear(ref rcLabel, ref rcSlice, GeometryHelper.ToRadians(labelAngle)))
						{
							textX = rcLabel.X;
							textY = rcLabel.Y;
							placed = true;
						}
					}

					if (!placed)
					{
						// The side is chosen from the middle angle and decides alignment and which
						// label-bottom tracker is used.
						bool leftSide = midAngle > 90d && midAngle < 270d;

						if (showLines)
						{
							// The gap is converted to physical units, and gapY is scaled by the
							// aspect ratio. Text sits beyond the pie edge plus the largest
							// explosion offset, no higher than the last label on that side.
							int gapX = pmb.m_scaleInfo.LogicalToPhysical(m_labelBreak);
							int gapY = radiusY * gapX / radiusX;
							int direction = midAngle > 180d ? 1 : -1;
							int edgeX;
							alignV = StringAlignment.Center;

							if (leftSide)
							{
								alignH = StringAlignment.Far;
								textX = rcPie.Left - gapX - maxOffset;
								textY = leftLabelBottom;
								edgeX = rcPie.Left;
							}
							else
							{
								alignH = StringAlignment.Near;
								textX = rcPie.Right + gapX + maxOffset;
								textY = rightLabelBottom;
								edgeX = rcPie.Right;
							}

							int innerX, innerY, outerX, outerY;
							GeometryHelper.PointOnEllipse(midAngle, radiusX - gapX, radiusY - gapY, centerX + offsetX, centerY + offsetY, out innerX, out innerY);
							GeometryHelper.PointOnEllipse(midAngle, radiusX + gapX, radiusY + gapY, centerX + offsetX, centerY + offsetY, out outerX, out outerY);

							// If the natural point lies at or below the previous label, a straight
							// two-segment line reaches the label at that point.
							if (outerY >= textY)
							{
								textY = outerY;
								pmb.m_gx.DrawLine(pen, innerX, innerY, outerX, outerY);
								pmb.m_gx.DrawLine(pen, outerX, outerY, textX, textY);
							}
							else
							{
								int elbowX, elbowY;
								GeometryHelper.PointOnEllipse(midAngle, radiusX + 2, radiusY + 2, centerX, centerY, out elbowX, out elbowY);

								// Otherwise the label has been pushed down. Depending on which
								// side of the rim the label row lies, the line runs either through
								// an elbow just outside the rim or along the ray from the center.
								if (direction * textY >= direction * elbowY)
								{
									pmb.m_gx.DrawLine(pen, innerX, innerY, elbowX, elbowY);
									// If the label sits within a third of its height of the elbow,
									// a single horizontal line is enough; otherwise the line bends
									// at the pie edge.
									if (textY - elbowY <= size.Height / 3)
										pmb.m_gx.DrawLine(pen, elbowX, elbowY, textX, elbowY);
									else
									{
										pmb.m_gx.DrawLine(pen, elbowX, elbowY, edgeX, elbowY);
										pmb.m_gx.DrawLine(pen, edgeX, elbowY, textX, textY);
									}
								}
								else
								{
									int lineX, lineY;
									// Finds where the center-to-outer ray meets the label row, or
									// the label column when the ray is horizontal. The point is
									// clamped to the pie edge if it would fall beyond it.
									if (outerY == centerY)
									{
										lineY = (textX - centerX) * (outerY - centerY) / (outerX - centerX) + centerY;
										lineX = textX;
									}
									else
									{
										lineX = (textY - centerY) * (outerX - centerX) / (outerY - centerY) + centerX;
										lineY = textY;
									}

									if ((leftSide && lineX < edgeX) || (!leftSide && lineX > edgeX))
									{
										lineX = edgeX;
										lineY = (lineX - centerX) * (outerY - centerY) / (outerX - centerX) + centerY;
									}

									pmb.m_gx.DrawLine(pen, innerX, innerY, lineX, lineY);
									pmb.m_gx.DrawLine(pen, lineX, lineY, textX, textY);
								}
							}

							// The next label on this side starts below this one.
							if (leftSide)
								leftLabelBottom = textY + size.Height;
							else
								rightLabelBottom = textY + size.Height;
						}
						else
						{
							// Without lines, the label is anchored at the rim point, and the box
							// is placed outward from it with alignment to match.
							GeometryHelper.PointOnEllipse(midAngle, radiusX, radiusY, centerX + offsetX, centerY + offsetY, out textX, out textY);
							rcLabel.Size = size;

							if (leftSide)
							{
								alignH = StringAlignment.Far;
								rcLabel.X = textX - size.Width;
							}
							else
							{
								alignH = StringAlignment.Near;
								rcLabel.X = textX;
							}

							if (midAngle > 180d)
							{
								alignV = StringAlignment.Far;
								rcLabel.Y = textY - size.Height;
							}
							else
							{
								alignV = StringAlignment.Near;
								rcLabel.Y = textY;
							}

							// On a 3D pie, labels in the lower half are moved below the side wall.
							if (show3D && midAngle < 180d)
							{
								rcLabel.Y += depth + 1;
								textY += depth + 1;
							}

							// keep the label clear of the previous one
							Rectangle overlap = Rectangle.Intersect(lastLabel, rcLabel);
							if (!overlap.IsEmpty)
							{
								int shift;
								if (midAngle >= 45d && midAngle < 135d)
								{
									shift = System.Math.Abs(lastLabel.Bottom - rcLabel.Top) + 1;
									textY += shift;
									rcLabel.Y += shift;
								}
								else if (midAngle >= 135d && midAngle < 225d)
								{
									shift = System.Math.Abs(lastLabel.Left - rcLabel.Right) + 1;
									textX -= shift;
									rcLabel.X -= shift;
								}
								else if (midAngle >= 225d && midAngle < 315d)
								{
									shift = System.Math.Abs(lastLabel.Top - rcLabel.Bottom) + 1;
									textY -= shift;
									rcLabel.Y -= shift;
								}
								else
								{
									shift = System.Math.Abs(lastLabel.Right - rcLabel.Left) + 1;
									textX += shift;
									rcLabel.X += shift;
								}
							}

							lastLabel = rcLabel;
						}
					}

					pen.Dispose();

					DrawTextStyles drawStyle = DrawTextStyles.None;
					if (pmb.m_attributesThis.pointLabels.richText)
						drawStyle = DrawTextStyles.RichText;

					DrawText textDraw = new DrawText(pmb.m_attributesThis.pointLabels.textColor, alignH, alignV, drawStyle);
					pmb.PaintPointLabel(textDraw, text, new Point(textX, textY));
					textDraw.Dispose();
				}

				angle += sweep;
				pmb.EndLoop(0, 0);
			}

			// Restores the clip saved before the loop and frees the region created for it.
			if (clipRegion != null)
			{
				pmb.m_gx.Clip = oldClip;
				clipRegion.Dispose();
			}

			pmb.m_nValues -= points - 1;
			pmb.m_currentPoint = pmb.m_lastPoint;
		}
		
		/// <summary>
		/// Repeats the painting geometry, turns the mouse position into an angle and a distance
		/// from the center, walks slices to find the one whose angular range holds the angle, then
		/// checks the distance against that slice's ring. On a hit it stores the point in
		/// m_currentPoint.
		/// </summary>
		bool IGalleryTypeHitTest.HitTest(int gallery, PaintMarkBase pmb, int mousePosX, int mousePosY, out IUIObject uiObj)
		{
			uiObj = null;

			if (pmb.m_dTotalSeries == 0d)
				return false;

			bool show3D = pmb.IsFlag(AttributesFlags.Show3D);

			PercLabelInfo pli;
			int centerX, centerY, radiusX, radiusY, depth, maxOffset;
			Rectangle rcLabels;
			bool usedSpaceForm;
			PrepareClient(pmb, out pli, out centerX, out centerY, out radiusX, out radiusY, out rcLabels, out usedSpaceForm, out depth, out maxOffset);

			if (radiusX == 0 || radiusY == 0)
				return false;

			bool hasExploding = pmb.m_attributesThis.sliceSeparation != 0 ||
								pmb.IsMulti(MultiFlag.SeparateSlice) ||
								m_exploding != ExplodingMode.None;

			// The Y axis is flipped so that up is positive, making angles counterclockwise.
			int yGrab = centerY - mousePosY;
			int xGrab = mousePosX - centerX;
			int distance = (int)System.Math.Sqrt((double)(xGrab * xGrab) + (double)(yGrab * yGrab));

			// Dividing by the radii maps the ellipse onto a unit circle before the angle is taken.
			double angle = GeometryHelper.AngleOfVector(xGrab / (double)radiusX, yGrab / (double)radiusY);
			GeometryHelper.NormalizeAngle(ref angle);

			IData data = pmb.m_scaleInfo.m_data;

			int viewAngle = 0;
			if (!hasExploding && show3D && pmb.m_engine3D.Rotated)
				viewAngle = pmb.m_engine3D.AngleY;

			// Mirrors the start chosen by Paint: 90 for exploded 3D, otherwise StartAngle less the
			// view rotation. Slices then run clockwise, so the angle decreases.
			double startAngle = (hasExploding && show3D) ? 90d : m_startAngle - viewAngle;
			GeometryHelper.NormalizeAngle(ref startAngle);

			int point = 0;
			// If the mouse angle is above the start, the walk finds the slice that crosses 0 and
			// adds 360 to its start. For example, with a start of 90 and values 25, 25, 50 of 100,
			// the start becomes 360 at point 1, and a mouse angle of 120 then lands in point 2.
			if (angle > startAngle)
			{
				while (startAngle >= 0d)
				{
					startAngle -= System.Math.Abs(DataValues.NormalizeValue(data.Y[pmb.m_currentSeries, point]) / pmb.m_dTotalSeries * 360d);
					point++;
				}

				point--;
				startAngle += System.Math.Abs(DataValues.NormalizeValue(data.Y[pmb.m_currentSeries, point]) / pmb.m_dTotalSeries * 360d);
				startAngle += 360d;
			}

			for (; point < data.Points; point++)
			{
				double value = DataValues.NormalizeValue(data.Y[pmb.m_currentSeries, point]);
				startAngle -= System.Math.Abs(value / pmb.m_dTotalSeries * 360d);

				// A slice is found once its end angle drops below the mouse angle.
				if (!(startAngle < angle))
					continue;

				int innerRadius = 0;
				int offsetX = 0;
				int offsetY = 0;

				pmb.SelectPoint(pmb.m_currentSeries, point, false);
				int separation = AdvanceSeparation(pmb.m_attributesThis.sliceSeparation, point, data.Points);
				if (separation != 0)
				{
					// The explosion offset is scaled separately on each axis by the radii.
					offsetX = separation * radiusX / 100;
					offsetY = separation * radiusY / 100;
				}

				int outerX, outerY;
				GeometryHelper.PointOnEllipse(angle, radiusX + offsetX, radiusY + offsetY, 0, 0, out outerX, out outerY);
				int outerRadius = (int)System.Math.Sqrt((double)(outerX * outerX + outerY * outerY));

				// The doughnut's inner edge adds (100 - thickness)% of the radius; radius 100 with
				// thickness 50 gives an inner radius of 50.
				if (gallery == (int)Gallery.Doughnut)
				{
					offsetX += radiusX * (100 - m_thickness) / 100;
					offsetY += radiusY * (100 - m_thickness) / 100;
				}

				if (offsetX != 0 || offsetY != 0)
				{
					int innerX, innerY;
					GeometryHelper.PointOnEllipse(angle, offsetX, offsetY, 0, 0, out innerX, out innerY);
					innerRadius = (int)System.Math.Sqrt((double)(innerX * innerX + innerY * innerY));
				}

				// Outside the ring, a hit is possible only on a 3D pie, by comparing the vertical
				// position with depth.
				if (distance > outerRadius || distance < innerRadius)
				{
					// the side of a 3D slice
					if (!show3D || !(angle >= System.Math.PI))
						return false;

					pmb.m_currentPoint = point;
					return mousePosY + (outerY - centerY) <= depth;
				}

				pmb.m_currentPoint = point;
				return true;
			}

			return false;
		}

		void IRequiresAmbient.SetAmbient(IAmbient ambient)
		{
			m_ambient = ambient;
		}

		private void Repaint()
		{
			if (m_ambient != null)
				m_ambient.Repaint(RepaintFlags.OptimizePage | RepaintFlags.Data | RepaintFlags.Scale);
		}

		/// <summary>
		/// Clearing goes through int because the enum has no complement operator of its own; each
		/// change repaints.
		/// </summary>
		private void SetFlag(PieOptions bits, bool state)
		{
			if (state)
				m_flags |= bits;
			else
				m_flags = unchecked((PieOptions)(unchecked((int)m_flags) & ~(int)bits));

			Repaint();
		}

		/// <summary>
		/// Retrieves the string representation of this gallery.
		/// </summary>
		/// <returns>The display name of this gallery.</returns>
		public override string ToString()
		{
			if (m_designString != null)
				return m_designString;
			return "Pie/Doughnut";
		}

		#region properties

		/// <summary>
		/// Gets and sets the maximum percentage of the chart area that point labels may take up (0 to 100).
		/// </summary>
		[DefaultValue(70)]		
		[NotifyParentProperty(true), EldevexDescription("Pie.MaximumLabelMargin")]
		public int MaximumLabelMargin
		{
			get { return m_labelMargin; }
			// Clamped to 0..100, so 150 becomes 100 and -5 becomes 0; this setter does not
			// repaint.
			set { m_labelMargin = Math.Max(0, Math.Min(value, 100)); }
		}

		/// <summary>
		/// Gets and sets whether the pie should be rendered a perfect circle, irrespective of chart area's width and height..
		/// </summary>
		[NotifyParentProperty(true)]
		[DefaultValue(true), EldevexDescription("Pie.Square")]
		public bool Square
		{
			get { return (m_flags & PieOptions.Square2) != 0; }
			set { SetFlag(PieOptions.Square2, value); }
		}

		/// <summary>
		/// Gets and sets whether shadows should be rendered or not.
		/// </summary>
		[DefaultValue(false), EldevexDescription("Pie.Shadows")]
		[NotifyParentProperty(true)]
		public bool Shadows
		{
			get { return (m_flags & PieOptions.Shadows2) != 0; }
			set { SetFlag(PieOptions.Shadows2, value); }
		}

		/// <summary>
		/// Gets and sets whether labels should be rendered inside or outside the pie.
		/// </summary>
		[DefaultValue(true), EldevexDescription("Pie.LabelsInside")]
		[NotifyParentProperty(true)]
		public bool LabelsInside
		{
			get { return (m_flags & PieOptions.LabelsInside2) != 0; }
			set { SetFlag(PieOptions.LabelsInside2, value); }
		}

		/// <summary>
		/// Gets and sets whether lines should be drawn between a slice of pie and its label.
		/// </summary>
		[DefaultValue(true), EldevexDescription("Pie.ShowLines")]
		[NotifyParentProperty(true)]
		public bool ShowLines
		{
			get { return (m_flags & PieOptions.ShowLines2) != 0; }
			set { SetFlag(PieOptions.ShowLines2, value); }
		}

		/// <summary>
		/// Gets and sets which slices are affected by the <i>SliceSeparation</i>.
		/// </summary>
		[System.ComponentModel.DefaultValue(DravoTec.WinForms.Galleries.ExplodingMode.None)]
		[System.ComponentModel.NotifyParentProperty(true), EldevexDescription("Pie.ExplodingMode")]
		public ExplodingMode ExplodingMode
		{
			get { return m_exploding; }
			set { m_exploding = value; Repaint(); }
		}

		/// <summary>
		/// Gets and sets the distance in proportion between slices/doughnuts attributed by the <i>ExplodingMode</i> option.
		/// It ranges from 0% to 100%.
		/// </summary>
		[System.ComponentModel.DefaultValue(20)]
		[System.ComponentModel.NotifyParentProperty(true), EldevexDescription("Pie.SliceSeparation")]
		public int SliceSeparation
		{
			get { return m_separation; }
			set { m_separation = value; Repaint(); }
		}

		/// <summary>
		/// Gets and sets whether doughnuts should be stacked on top of each other.
		/// </summary>
		[System.ComponentModel.DefaultValue(false)]
		[System.ComponentModel.NotifyParentProperty(true), EldevexDescription("Pie.Stacked")]
		public bool Stacked
		{
			get
			{
				return (m_flags & PieOptions.Stacked2) != 0;
			}
			// GetProperties depends on Stacked, so the host's cached typeProp is recomputed before
			// a second repaint that also passes DataKnown.
			set
			{
				SetFlag(PieOptions.Stacked2, value);

				if (m_ambient != null)
				{
					AttributesBase att = m_ambient.GlobalAttributes;
					att.typeProp = att.galleryType.GetProperties((int)att.gallery);
					m_ambient.Repaint(RepaintFlags.OptimizePage | RepaintFlags.Data | RepaintFlags.Scale | RepaintFlags.DataKnown);
				}
			}
		}

		/// <summary>
		/// Gets and sets the thickness of the slices of a doughnut.
		/// It ranges between 0% (all hole) to 100% (solid pie like).
		/// </summary>
		[System.ComponentModel.NotifyParentProperty(true), EldevexDescription("Pie.DoughnutThickness")]
		[System.ComponentModel.DefaultValue(50)]
		public int DoughnutThickness
		{
			get { return m_thickness; }
			// Clamped to 0..100; 0 makes the hole reach the rim, and 100 closes it.
			set { m_thickness = Math.Max(0, Math.Min(value, 100)); Repaint(); }
		}

		/// <summary>
		/// Gets and sets the gap between the pie and its labels.
		/// </summary>
		[DefaultValue(10), EldevexDescription("Pie.LabelLineBreak")]
		[NotifyParentProperty(true)]
		public int LabelLineBreak
		{
			get { return m_labelBreak; }
			set { m_labelBreak = value; Repaint(); }
		}

		/// <summary>
		/// Gets and sets the angle the first slice is positionned.
		/// </summary>
		[System.ComponentModel.NotifyParentProperty(true), EldevexDescription("Pie.StartAngle")]
		[System.ComponentModel.DefaultValue(90)]
		public int StartAngle
		{
			get { return m_startAngle; }
			set { m_startAngle = value; Repaint(); }
		}
		#endregion
	}
}
