/*
 * Identifies a point within a series by two indices. Equality and hashing use only those two and
 * ignore inBetween.
 */
using System;
namespace DravoTec.WinForms.Internal
{
	public sealed class SeriesPointIndex
	{
		/// <summary>
		/// Index to a Series
		/// </summary>
		public int series;
		public int point;
		public bool inBetween;

		public SeriesPointIndex(int seriesIndex, int pointIndex)
		{
			series = seriesIndex;
			point = pointIndex;
		}
		public enum InternalEnum {All = 0}

		public override bool Equals(object obj)
		{
			SeriesPointIndex spi = obj as SeriesPointIndex;
			if(spi == null) return false;
			return spi.series == series && spi.point == point;
		}
		public override int GetHashCode()
		{
			// For example, series 2 and point 5 give 2*65535+5 = 131075.
			return series * 65535 + point;
		}

		/// <summary>
		/// A negative series index is reported as InternalEnum.All instead of the number.
		/// </summary>
		public object SeriesInternal 
		{
			get 
			{
				if(series >= 0)
					return series;
				return InternalEnum.All;
			}
		}
	}
}
