// One array of chart values (Y, X or YFrom) indexed by series and point, grown by the data it belongs to.
using System;

namespace DravoTec.WinForms.Internal
{
	/// <summary>Computes one value from a range of points of a series when data is compacted.</summary>
	public delegate double CompactFormulaHandler(IDataArray data, int series, int startIndex, int endIndex);

	/// <summary>
	/// Values of all series and points. Writing a value outside the current size asks the owning
	/// data (IDataEx.AdjustSize) to grow, which calls back SetSize. An X array may be shared: one
	/// row for all series. Reading an unallocated cell gives the hidden value for Y and 0 for X.
	/// </summary>
	public sealed class DataArray : IDataArrayEx, IPersistable
	{
		private IDataEx data;
		private readonly bool isX;
		private double[,] values;
		private bool shared;
		private CompactFormulaHandler compactFormula;

		public DataArray()
		{
		}

		public DataArray(IDataEx data, bool isX)
		{
			this.data = data;
			this.isX = isX;
			this.compactFormula = isX ? CompactFormulas.Min : CompactFormulas.Average;
		}

		public bool HasData
		{
			get { return values != null; }
		}

		public bool Shared
		{
			get { return shared; }
			set { shared = value; }
		}

		public IDataEx Data
		{
			get { return data; }
			set { data = value; }
		}

		public CompactFormulaHandler CompactFormula
		{
			get { return compactFormula; }
			set { compactFormula = value; }
		}

		private int Row(int series)
		{
			return shared ? 0 : series;
		}

		public double this[int series, int point]
		{
			get
			{
				int row = Row(series);
				if (values == null || row >= values.GetLength(0) || point >= values.GetLength(1) || row < 0 || point < 0)
					return isX ? 0 : DataValues.Hidden;
				return values[row, point];
			}
			set
			{
				int row = Row(series);
				// Writing past the data's counts grows them, even inside a larger allocation.
				if (values == null || row >= values.GetLength(0) || point >= values.GetLength(1)
					|| (data != null && (series >= data.Series || point >= data.Points)))
				{
					if (data != null)
						data.AdjustSize(this, series, point);
					else
						SetSize(series + 1, point + 1, true);
				}
				values[row, point] = value;
				if (data != null)
					data.FitNewValue(series, point, isX, value);
			}
		}

		/// <summary>The value of a point of the first (or shared) series.</summary>
		public double this[int point]
		{
			get { return this[0, point]; }
			set { this[0, point] = value; }
		}

		/// <summary>Allocates series x points cells, keeping the values that fit.</summary>
		public void SetSize(int series, int points, bool initializeHidden)
		{
			series = Math.Max(series, 1);
			points = Math.Max(points, 1);
			double[,] old = values;
			if (old != null && old.GetLength(0) == series && old.GetLength(1) == points)
				return;
			double[,] created = new double[series, points];
			double empty = initializeHidden && !isX ? DataValues.Hidden : 0;
			for (int s = 0; s < series; s++)
			{
				for (int p = 0; p < points; p++)
				{
					if (old != null && s < old.GetLength(0) && p < old.GetLength(1))
						created[s, p] = old[s, p];
					else
						created[s, p] = empty;
				}
			}
			values = created;
		}

		/// <summary>Puts the series in the order given: order[i] is the old index of new series i.</summary>
		public void ReorderSeries(int[] order)
		{
			if (values == null || shared)
				return;
			double[,] old = (double[,])values.Clone();
			int points = values.GetLength(1);
			for (int s = 0; s < order.Length && s < values.GetLength(0); s++)
				for (int p = 0; p < points; p++)
					values[s, p] = old[order[s], p];
		}

		/// <summary>Moves every series count points towards the start; the freed cells are emptied.</summary>
		public void ShiftData(int count)
		{
			if (values == null || count == 0)
				return;
			int rows = values.GetLength(0), points = values.GetLength(1);
			double empty = isX ? 0 : DataValues.Hidden;
			for (int s = 0; s < rows; s++)
				for (int p = 0; p < points; p++)
					values[s, p] = p + count < points ? values[s, p + count] : empty;
		}

		public void Clear()
		{
			values = null;
		}

		public void RemoveSeries(int series)
		{
			if (values == null || shared || series >= values.GetLength(0))
				return;
			int rows = values.GetLength(0), points = values.GetLength(1);
			double[,] created = new double[Math.Max(rows - 1, 1), points];
			for (int s = 0, t = 0; s < rows; s++)
			{
				if (s == series)
					continue;
				for (int p = 0; p < points; p++)
					created[t, p] = values[s, p];
				t++;
			}
			values = created;
		}

		void IPersistable.Serialize(bool saving, IPersistBase persist)
		{
			int rows = values == null ? 0 : values.GetLength(0);
			int points = values == null ? 0 : values.GetLength(1);
			persist.Serialize("Series", ref rows, 0);
			persist.Serialize("Points", ref points, 0);
			persist.Serialize("Shared", ref shared, false);
			if (!saving)
				values = rows == 0 ? null : new double[rows, points];
			for (int s = 0; s < rows; s++)
			{
				for (int p = 0; p < points; p++)
				{
					double v = values[s, p];
					persist.Serialize("V" + s.ToString(System.Globalization.CultureInfo.InvariantCulture) + "_" + p.ToString(System.Globalization.CultureInfo.InvariantCulture), ref v, double.NaN);
					values[s, p] = v;
				}
			}
		}
	}
}
