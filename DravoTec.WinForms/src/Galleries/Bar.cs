/*
 * Describes how a bar series is set up and drawn. GetProperties combines subtype-specific flags
 * with SideBySide, which is added unless Overlap is set. Paint places each bar within its category
 * slot, narrows it when series sit side by side, and picks which faces to draw for stacked 3D
 * segments. It then hands the geometry to PaintBarShape, which turns it into a cuboid, cylinder,
 * cone or pyramid call on the 3D engine. The Overlap setter relies on SetAmbient having been
 * called first; without an ambient it only stores the flag.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.ComponentModel.Design.Serialization;

using DravoTec.WinForms;
using DravoTec.WinForms.Internal;

namespace DravoTec.WinForms.Galleries
{
	///<summary>Represents the Bar gallery type.</summary>
	///<remarks>See also <see cref="Gallery.Bar"/>.</remarks>
	///<qualifiers>
	///<group Values types/>
	///<item>Class</item><item>Point</item>
	///<group Chart types/>
	///<item>Bar</item>
	///<group Designer/>
	///<item>Designable</item><item>RuntimeDesigner</item><item>DesignerSerialized</item>
	///<group Samples/>
	///<item><a href="Samples_.htm#Bar">Bar</a></item>
	///<item><a href="Samples_.htm#Bar3D">Bar3D</a></item>
	///</qualifiers>
	///<include file='qualifiers.xml' path='qualifiers'/>
	[System.ComponentModel.Design.Serialization.DesignerSerializer("DravoTec.Designer.GalleryObjSerializer,DravoTec.Designer, Version=7.0.4770.21933", "System.ComponentModel.Design.Serialization.CodeDomSerializer")]
	public sealed class Bar: IGalleryType, IRequiresAmbient, IPersistable
	{
		// members --------------------------------------------------------------------
		IAmbient	ambient;
		string		designString;

		bool		m_bOverlap = false;
		// construction ---------------------------------------------------------------
		///<summary>Default constructor.</summary>
		public Bar()
		{
		}
		// implementation -------------------------------------------------------------
		void IRequiresAmbient.SetAmbient(IAmbient ambient)
		{
			this.ambient = ambient;
		}
		void IPersistable.Serialize(bool bStoring,IPersistBase persist)
		{
			// Only Overlap is persisted, with false as the default, so a non-overlapping bar
			// writes nothing.
			persist.Serialize("Overlap",ref m_bOverlap,false);
		}
		void IGalleryType.Reset()
		{}
		GalleryProp IGalleryType.GetProperties(int nSubType)
		{
			GalleryProp galleryProp = new GalleryProp();
			// Only subtypes 2, 12 and 20 get base flags; any other subtype starts from the empty
			// default value.
			switch(nSubType)
			{
				case 2:
					galleryProp = GalleryProp.Stacked | GalleryProp.Horz |
						GalleryProp.Cylinder | GalleryProp.Axis |
						GalleryProp.UseIniValues;
					break;
				case 12:
					galleryProp = GalleryProp.Horz |
						GalleryProp.Cylinder | GalleryProp.Axis;
					break;
				case 20:
					galleryProp = GalleryProp.Stacked | GalleryProp.Horz |
						GalleryProp.Cylinder | GalleryProp.Axis |
						GalleryProp.UseIniValues | GalleryProp.AlwaysHorz;
					break;
			}

			// SideBySide is added for every subtype, including those with no base flags, whenever
			// Overlap is false.
			if (!m_bOverlap)
				galleryProp |= GalleryProp.SideBySide;
			
			return galleryProp;
		}
		int IGalleryType.GetNumSeries(int nSubType)
		{
			return 1;
		}
		object IGalleryType.GetAttr(int nSubType,GalleryAttribute attribute,object param,PaintMarkBase markPaint)
		{
			switch(attribute)
			{
				case GalleryAttribute.DesignString:
					// A param that is not a string stores null here, which makes ToString fall
					// back to "Bar".
					designString = param as String;
					break;
				case GalleryAttribute.Highlight:
					return Chart.GetPointAttributes(Gallery.Bar,param);
				case GalleryAttribute.NumSeriesPaint:
					break;
			}
			return null;
		}
		void IGalleryType.Paint(int nSubType,PaintMarkBase p,out int nMembersDone,out int nHLMembersDone)
		{
			int nValue = p.m_xyValue;
			// Offset that centres the bar in its slot; with m_xyDist 20 and m_xyWidth 10 this
			// gives (20-10+1)/2 = 5, and m_xSign sets the direction.
			int nX = (p.m_xyDist-p.m_xyWidth+1)/2;
			int nXValue = p.m_xyIndex+p.m_scaleInfo.m_xSign*nX;
			int localBarWidth;

			// With several side-by-side series, the two MulDiv results mark where this series'
			// share of m_xyWidth starts and where the next one starts, and their distance becomes
			// the bar width.
			if ((p.m_nSideBySide > 1))
			{
				int nSeriesX = nXValue + p.m_scaleInfo.m_xSign*
					PersistenceHelper.MulDiv(p.m_nSide+1,p.m_xyWidth,p.m_nSideBySide);
				nXValue += p.m_scaleInfo.m_xSign*
					PersistenceHelper.MulDiv(p.m_nSide,p.m_xyWidth,p.m_nSideBySide);
				localBarWidth = Math.Abs(nSeriesX-nXValue);
			}
			else
				localBarWidth = Math.Max(p.m_xyWidth/p.m_nSideBySide,1);

			if (p.m_bPaint)
			{
				Face facesBar;
				// In stacked 3D the four side faces are always drawn. Top and bottom go only to
				// the segment that counts as first, and later segments get one of two extra bits
				// chosen by the sign of value times PixelsPerUnit.
				if ((p.m_attributesThis.stacked != 0) && p.IsFlag(AttributesFlags.Show3D))
				{
					facesBar = Face.Front|Face.Back|Face.Right|Face.Left;
					// While detecting, only the last series gets this face adjustment; the others
					// keep the four side faces.
					if (!p.m_bDetecting || (p.m_currentSeries == p.m_lastSeries))
					{
						bool bFirst;
						if (p.m_scaleInfo.m_multiStacked)
							bFirst = p.m_dMarkerValue == p.m_dValue;
						else
							bFirst = p.m_currentSeries == p.m_firstSeries;

						if (bFirst)
							facesBar |= Face.Top|Face.Bottom;
						else if (p.m_dValue*p.m_axisY.PixelsPerUnit > 0)
							facesBar = (Face)((int)facesBar|0x100000);
						else
							facesBar = (Face)((int)facesBar|0x200000);
					}
				}
				else
					facesBar = Face.All;

				// Border effect bits are merged only for real drawing, not for hit detection.
				if (!p.m_bDetecting)
					facesBar = (Face)((int)facesBar|(int)p.m_attributesThis.borderEffect);

				PaintBarShape(p,nXValue,nValue,localBarWidth,p.m_xyZero,p.m_p3DMarker.z,p.m_zWidth,facesBar);
			}

			// Moves the point index to the bar's centre, so GetPointPos reports the middle of the
			// bar. The expression is (sign*width)/2, so sign -1 and width 10 give -5.
			p.m_xyIndex = nXValue+p.m_scaleInfo.m_xSign*localBarWidth/2;
			p.GetPointPos();

			// Unclustered 3D, stacked or multi-stacked bars report one member done; every other
			// case reports one highlight member instead.
			if ((!p.IsFlag(AttributesFlags.Cluster) && p.IsFlag(AttributesFlags.Show3D)) ||
				(p.m_attributesThis.stacked != 0) || p.m_scaleInfo.m_multiStacked)
			{
				nMembersDone = 1;
				nHLMembersDone = 0;
				return;
			}

			nMembersDone = 0;
			nHLMembersDone = 1;
		}

		internal static void PaintBarShape(PaintMarkBase p,int x1,int y1,int width,int y2,int z,int depth,Face faces)
		{
			// Clamps the depth start to zero or more and the width to at least one pixel.
			z = Math.Max(z,0);
			width = Math.Max(width,1);

			// A zero-height 2D bar without borders is stretched by one pixel so it remains
			// visible.
			if ((y1 == y2) && !p.IsFlag(AttributesFlags.Show3D) && !p.m_bBorders)
				y2++;

			bool bCube = p.m_attributesThis.gallery == Gallery.Cube;

			// A cube's far edge is the last value pushed one width further, in the direction from
			// y1 towards y2.
			int yCube = p.m_xyLastValue + ((y2 < y1) ? -width : width);

			if (p.m_scaleInfo.m_bHorizontal)
			{
				if (bCube)
				{
					// Keeps the cube edge between m_maxYPix and m_minYPix, and skips drawing when
					// the cube would have no height.
					y2 = Math.Min(yCube,p.m_minYPix);
					y2 = Math.Max(y2,p.m_maxYPix);
					if (y2 == y1)
						return;
				}
				// For horizontal charts the axes are swapped. For example, with x1 50, width 10,
				// y1 100, y2 200 and sign 1, this yields width -100, y1 58, x1 200 and y2 49.
				int nWidth = width-1;
				width = y1-y2;
				y1 = x1+p.m_scaleInfo.m_xSign*nWidth;
				PersistenceHelper.Swap(ref x1,ref y2);
				y1--;
				y2--;
			}
			else if (bCube)
			{
				y2 = Math.Min(yCube,p.m_minYPix);
				y2 = Math.Max(y2,p.m_maxYPix);
				if (y2 == y1)
					return;
			}

			Point3D points1 = new Point3D();
			points1.x = x1;points1.y = y1;points1.z = z;
			Point3D points2 = new Point3D();
			points2.x = x1+width;points2.y = y2; points2.z = z+depth;

			// The clipped brush is passed only when some clipping flag is set.
			Brush brushClipped = null;
			if (p.m_clippedFlags != 0)
				brushClipped = p.m_brushClipped;

			Flag3D flags = Flag3D.None;
			if (p.m_scaleInfo.m_bHorizontal)
				flags |= Flag3D.Horizontal;
			if (p.IsFlag(AttributesFlags.InternalBorder))
				flags |= Flag3D.InternalBorder;

			switch(p.m_attributesThis.barShape)
			{
				case BarShape.Rectangle:
					p.m_engine3D.Cuboid(p.m_gx,points1,points2,p.m_brushFill,p.m_penBorder,brushClipped,faces,flags);
					break;
				case BarShape.Cylinder:
					p.m_engine3D.Cylinder(p.m_gx,points1,points2,p.m_brushFill,p.m_penBorder,brushClipped,faces,flags);
					break;
				case BarShape.Cone:
				case BarShape.Pyramid:
				{
					int axisZero = 0, axisValue = 0;
					// Stacked cones and pyramids taper across the whole stack. axisZero is the
					// pixel length of the reference total (1 or 100 for Stacked100, depending on
					// percentage labels, otherwise the negative or positive total), and axisValue
					// is the length of value minus marker value. Unstacked shapes pass 0 for both.
					if (p.m_attributesThis.stacked != 0)
					{
						double value;
						if (p.m_attributesThis.stacked == Stacked.Stacked100)
							value = p.m_axisY.LabelsFormat.IsPercentage ? 1 : 100;
						else if (p.m_dValue < 0)
							value = p.m_dTotalValueN;
						else
							value = p.m_dTotalValueP;
						axisZero = p.m_axisY.DistanceToPixel(value);
						axisValue = p.m_axisY.DistanceToPixel(p.m_dValue-p.m_dMarkerValue);
					}

					if (p.m_attributesThis.barShape == BarShape.Cone)
						p.m_engine3D.Cone(p.m_gx,points1,points2,p.m_brushFill,p.m_penBorder,brushClipped,faces,flags,axisZero,axisValue);
					else
						p.m_engine3D.Pyramid(p.m_gx,points1,points2,p.m_brushFill,p.m_penBorder,brushClipped,faces,flags,axisZero,axisValue,4);
					break;
				}
			}
		}

		///<summary>Returns the graphic type as a string.</summary>
		public override string ToString()
		{
			if (designString != null)
				return designString;
			return "Bar";
		}

		/// <summary>Overlap Bar and LineBar</summary>
		[NotifyParentProperty(true)]
		[System.ComponentModel.DefaultValue(false)]
		[EldevexDescription("Bar.Overlap")]
		public bool Overlap
		{
			get
			{
				return m_bOverlap;
			}
			set
			{
				// Recomputes the global typeProp so that the SideBySide flag follows the new
				// setting, then repaints.
				m_bOverlap = value;
				if (ambient != null)
				{
					AttributesBase att = ambient.GlobalAttributes;
					att.typeProp = att.galleryType.GetProperties((int)att.gallery);
					ambient.Repaint((RepaintFlags)0x01000030);
				}
			}
		}
	}
}
