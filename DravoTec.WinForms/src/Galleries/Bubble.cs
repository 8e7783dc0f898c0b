/*
 * Describes bubble charts, where each bubble uses two series: the painted series gives the
 * position and the next series gives the size. Paint is called for both series, and the
 * m_bPaintMarker toggle, cleared by Reset, makes one call in each pair draw while the other is
 * skipped. The size is the next series' value scaled over its Y axis bounds and MaximumBubbleSize.
 * RandomDataDesign supplies random design-time values for the size slot.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;
using System.ComponentModel.Design;
using System.ComponentModel.Design.Serialization;

using DravoTec.WinForms;
using DravoTec.WinForms.Internal;

namespace DravoTec.WinForms.Galleries
{
	///<summary>Represents the Bubble gallery type.</summary>
	///<remarks>See also <see cref="Gallery.Bubble"/>.</remarks>
	///<qualifiers>
	///<group Values types/>
	///<item>XY</item>
	///<group Chart types/>
	///<item>Bubble</item>
	///<group Designer/>
	///<item>Designable</item><item>RuntimeDesigner</item><item>DesignerSerialized</item>
	///<group Samples/>
	///<item><a href="Samples_.htm#Bubble">Bubble</a></item>
	///</qualifiers>
	///<include file='qualifiers.xml' path='qualifiers'/>
	public sealed class Bubble: IGalleryType, IRequiresAmbient, IPersistable
	{
		// constants ---------------------------------------------------
		const int DefaultBubbleSize = 20;
		// members --------------------------------------------------------------------
		IAmbient	ambient;

		int			m_nMaximumBubbleSize;
		bool		m_bPaintMarker;
		// construction ---------------------------------------------------------------
		///<summary>Default constructor.</summary>
		public Bubble()
		{
			// default
			m_nMaximumBubbleSize = DefaultBubbleSize;
		}
		// implementation -------------------------------------------------------------
		void IRequiresAmbient.SetAmbient(IAmbient ambient)
		{
			this.ambient = ambient;
		}
		void IPersistable.Serialize(bool bStoring,IPersistBase persist)
		{
			// Only MaximumBubbleSize is persisted; the toggle is transient state.
			persist.Serialize("MaximumBubbleSize",ref m_nMaximumBubbleSize,DefaultBubbleSize);
		}
		void IGalleryType.Reset()
		{
			m_bPaintMarker = false;
		}
		GalleryProp IGalleryType.GetProperties(int nSubType)
		{
			return GalleryProp.Horz | GalleryProp.Marker |
				GalleryProp.XY | GalleryProp.Centered | 
				GalleryProp.Axis;
		}
		int IGalleryType.GetNumSeries(int nSubType)
		{
			return 2;
		}
		object IGalleryType.GetAttr(int nSubType,GalleryAttribute attribute,object param,PaintMarkBase markPaint)
		{
			switch(attribute)
			{
				case GalleryAttribute.DesignObject:
					return new RandomDataDesign();
			}
			return null;
		}
		void IGalleryType.Paint(int nSubType,PaintMarkBase p,out int nMembersDone,out int nHLMembersDone)
		{
			int x,y;
			AxisY axisY;
			double value;
			int factor;
			Point3D points;
			AxisX axisX;

			// When series run upward, calls with the toggle set are skipped; when they run
			// downward, calls with it clear are skipped. When the first and last series are equal,
			// no call is skipped. A skipped call still flips the toggle and clears p.m_bPaint.
			if (((p.m_firstSeries < p.m_lastSeries) && m_bPaintMarker) ||
				((p.m_firstSeries > p.m_lastSeries) && !m_bPaintMarker))
			{
				p.m_bPaint = false;
				nMembersDone = 1;
				nHLMembersDone = 0;
				m_bPaintMarker = !m_bPaintMarker;
				return;
			}

			m_bPaintMarker = !m_bPaintMarker;

			x = p.m_p3DMarker.x;
			y = p.m_p3DMarker.y;
			// Uses the axes of the size series, so bubbles are scaled against that series' own Y
			// axis.
			ambient.GetSeriesAxes(p.m_currentSeries+1,out axisX,out axisY);

			// Without a following series the size value is 0.
			if (p.m_currentSeries + 1 < p.m_scaleInfo.m_seriesCount)
				value = DataValues.NormalizeValue(p.m_scaleInfo.m_data.Y[p.m_currentSeries+1,p.m_currentPoint]);
			else 
				value = 0;
			int shortestSide = System.Math.Min(p.m_rcThisPane.Width,p.m_rcThisPane.Height);
			double a;
			double b;
			axisY.GetScaleBounds(out a,out b,true);
			// The factor runs from 0 at the lower bound to MaximumBubbleSize*side/200 at the upper
			// bound. For example, value 50 on 0..100 with size 20 and a 400-pixel side gives
			// 0.5*40 = 20.
			factor = (int)((value -a)/(b-a)*(m_nMaximumBubbleSize*shortestSide/200.0));

			// Partly clipped bubbles are not drawn at all.
			if (p.m_bPaint && (p.m_clippedFlags == 0))
			{
				points = new Point3D();
				points.x = x; points.y = y;
				// Half the depth distance centres the bubble in its depth slot.
				points.z = p.m_p3DMarker.z + p.m_zDist/2;
				// The clip region applies only while drawing this marker and is reset to
				// m_regionFull afterwards.
				if (p.m_regionClip != null)
					p.m_gx.Clip = p.m_regionClip;

				p.DrawMarker(points.x,points.y,points.z,factor);

				if (p.m_regionClip != null)
					p.m_gx.Clip = p.m_regionFull;
			}
			
			nMembersDone = 1;
			nHLMembersDone = 0;
		}
		///<summary>Rerenders the chart when draw properties are changed.</summary>
		void Invalidate()
		{
			if (ambient != null)
				ambient.Repaint((RepaintFlags)0x01000020);
		}
		///<summary>Returns the graphic type as a string.</summary>
		public override string ToString()
		{
			return "Bubble";
		}
		//
		/// <summary>The maximum size of a bubble.</summary>
		[System.ComponentModel.DefaultValue(DefaultBubbleSize)]
		[EldevexDescription("Bubble.MaximumBubbleSize")]
		public int MaximumBubbleSize
		{
			get
			{
				return this.m_nMaximumBubbleSize;
			}
			set
			{
				// The value is stored without range checks.
				this.m_nMaximumBubbleSize = value;
				Invalidate();
			}
		}
	}
	///<summary>Represent the Bubble gallery design object.</summary>
	internal sealed class RandomDataDesign: IGalleryDesign
	{
		double m_dAmplitude;
		double m_dBaseline;
		//
		public RandomDataDesign()
		{
		}
		void IGalleryDesign.GetRandomData(double[] values,Random random,int nX,int nSeries,int nPoint,int n3DPoint)
		{
			// With SetRange(0,100) the baseline is 50 and the amplitude 100, so the value falls in
			// [50,100). Only index 1, the size slot, is written.
			double value = m_dBaseline + random.NextDouble()*(m_dAmplitude-m_dBaseline);
			values[1] = value;
		}
		void IGalleryDesign.SetRange(double min,double max)
		{
			m_dBaseline = min + (max-min)/2;
			m_dAmplitude = max-min;
		}
		int IGalleryDesign.DesiredSeries
		{
			get {return -1;}
		}
		int IGalleryDesign.DesiredPoints
		{
			get {return -1;}
		}
		string IGalleryDesign.GetLabel(int nSeries)
		{
			return null;
		}
	}
}
