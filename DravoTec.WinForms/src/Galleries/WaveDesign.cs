/*
 * Produces sample values shaped as a wave across points and series, scaled into the range given by
 * SetRange; GetRandomData ignores rnd.
 */
using DravoTec.WinForms.Internal;
using System;
namespace DravoTec.WinForms.Galleries
{
	internal sealed class WaveDesign : Internal.IGalleryDesign
	{
		private double rangeStart;
		private double rangeEnd;
		public WaveDesign()
		{
		}
		void Internal.IGalleryDesign.GetRandomData(double[] data, Random rnd, int iPoint, int iMaxPoints, int iSeries, int iMaxSeries)
		{
			int n = iMaxPoints;
			                // (1 + sin·cos) lies between 0 and 2, so multiplying by half the span
			                // keeps each value between rangeStart and rangeEnd. Adding 5 to the
			                // series index shifts the phase of the cosine.
			                data[0] = this.rangeStart + (1.0 + (Math.Sin((((double)iPoint) * 2 * Math.PI) / (n - 1)) * Math.Cos((((double)iSeries + 5) * 2 * Math.PI) / (n - 1))))
			                     * (this.rangeEnd - this.rangeStart) / 2;
		}
		void Internal.IGalleryDesign.SetRange(double start, double end)
		{
			this.rangeStart = start;
			this.rangeEnd = end;
		}
		string Internal.IGalleryDesign.GetLabel(int pointIndex)
		{
			return null;
		}
		int Internal.IGalleryDesign.DesiredSeries
		{
			get
			{
				return -1;
			}
		}
		int Internal.IGalleryDesign.DesiredPoints
		{
			get
			{
				return -1;
			}
		}
	}
}
