/*
 * Stores a chart's Y, X and YFrom values as series-by-point arrays and tracks their logical sizes
 * (Series, Points), their allocated sizes, and a ChartResource flag set that records whether data
 * is real, random, uncommitted, resized or rescaled. Writes reach the object through
 * IDataEx.AdjustSize and FitNewValue, which grow the arrays through EnsureSize and ResizeArrays
 * and queue repaints on the ambient unless updates are suspended. CommitChanges later reports size
 * and scale changes to the ambient and trims spare allocation. When no real data exists,
 * RandomIfNeeded fills the arrays with random or file-based sample data. Compacting builds a clone
 * whose sourceData points back at this object, merges each step of points with the arrays' compact
 * formulas, and installs the clone as the ambient's data until UndoCompact restores this object.
 */
using DravoTec.WinForms.Internal;
using System;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.Text;

namespace DravoTec.WinForms
{
	/// <summary>Provides access to the numeric data of a chart.
	/// </summary>
	/// <remarks>
	/// <para>
	/// The DataValues class stores the Y, X and YFrom values of every series 
	/// and the number of series and points they hold.
	/// </para>
	/// </remarks>

	public sealed class DataValues : DravoTec.WinForms.Internal.IPersistable, DravoTec.WinForms.Internal.IDataEx
	{
		/// <summary>
		/// Point count used by GenerateRandomData when no count is passed and the data holds no
		/// points yet.
		/// </summary>
		internal const int MinimumPoints = 10;

		/// <summary>Value that marks a point as hidden.</summary>
		public const double Hidden = 1e+108;

		/// <summary>
		/// Owner of these values: it receives repaint requests and data-change notices, and it
		/// supplies the axes, labels and series attributes used here.
		/// </summary>
		private DravoTec.WinForms.Internal.IDataAmbient ambient;
		/// <summary>
		/// Holds the state bits (Real, Random, Uncommitted, NewSeries, NewPoint, SizeModified,
		/// ScaleModified and others) and also the user options InitHidden, InterpHidden and
		/// AggAllocation.
		/// </summary>
		private ChartResource flags;
		/// <summary>
		/// Logical sizes, as returned by Points and Series. The allocated sizes below are the
		/// dimensions passed to SetSize and may be larger than these.
		/// </summary>
		private int pointCount;
		private int seriesCount;
		private int allocatedPoints;
		private int allocatedSeries;
		/// <summary>
		/// Point allocation granularity for EnsureSize and the slack limit for TrimAllocation. The
		/// constructor sets it to 128.
		/// </summary>
		private int allocationStep;
		/// <summary>
		/// Random options collected by ApplyRandomData until RandomIfNeeded consumes them and
		/// resets this field to None.
		/// </summary>
		private DravoTec.WinForms.Internal.RandomFlags randomFlags;
		/// <summary>
		/// When non-empty, GenerateRandomData reads sample data from this path through a
		/// TextProvider instead of generating random values.
		/// </summary>
		private string randomDataFile;
		/// <summary>
		/// Each array is created with this object as its owner. Serialize reattaches all three
		/// after loading, because they may be replaced by deserialized instances.
		/// </summary>
		private DravoTec.WinForms.Internal.IDataArrayEx yValues;
		private DravoTec.WinForms.Internal.IDataArrayEx yFromValues;
		private DravoTec.WinForms.Internal.IDataArrayEx xValues;
		private RealTimeSettings realTime;
		/// <summary>
		/// Zero means not compacted. Any other value is the step last passed to Compact or assigned
		/// through CompactedBy.
		/// </summary>
		private double compactedBy;
		/// <summary>
		/// Set only on the compacted clone, where it points to the full data the clone was built
		/// from. On the original it stays null, and Compact uses that to choose its path.
		/// </summary>
		private DataValues sourceData;
		/// <summary>
		/// On the original, the clone created by the first Compact call. It is null until then.
		/// </summary>
		private DataValues compactedData;
		/// <summary>
		/// Nesting depth of SuspendUpdate calls. While it is non-zero, RequestRepaint drops
		/// requests and FitNewValue returns immediately.
		/// </summary>
		private int suspendCount;

		/// <summary>
		/// All three arrays start empty. ResizeArrays resizes only arrays that report HasData, so
		/// an unused array is sized only when AdjustArraySize is called for it.
		/// </summary>
		internal DataValues(DravoTec.WinForms.Internal.IDataAmbient ambient)
		{
			this.ambient = ambient;
			allocationStep = 128;
			yValues = new DataArray(this, false);
			xValues = new DataArray(this, true);
			yFromValues = new DataArray(this, false);
			realTime = new RealTimeSettings(this);
			flags = ChartResource.Default;
		}

		/// <summary>
		/// Produces an empty DataValues on the same ambient that keeps only the Inherited flag
		/// bits. Marking it Random and Real makes ApplyRandomData and RandomIfNeeded return early,
		/// so the clone never receives sample data.
		/// </summary>
		internal DataValues Clone()
		{
			DataValues clone = new DataValues(ambient);
			clone.flags = ChartResource.Random | ChartResource.Real | (flags & ChartResource.Inherited);
			return clone;
		}

		/// <summary>
		/// Requests made while updates are suspended are discarded, not queued, so the caller must
		/// request a repaint again after resuming.
		/// </summary>
		internal void RequestRepaint(DravoTec.WinForms.Internal.RepaintFlags repaint)
		{
			if (this.suspendCount == 0) 
			{
				((DravoTec.WinForms.Internal.IAmbient)ambient).Repaint(repaint);
			}
		}

		#region Internal

		/// <summary>
		/// Series count used by GenerateRandomData when no count is passed and no series exist yet.
		/// </summary>
		internal const int MinimumSeries = 3;

		/// <summary> Gets the ambient that owns these values.</summary>
		/// <seealso cref="Chart.Data"/>
		internal DravoTec.WinForms.Internal.IDataAmbient Ambient 
		{
			get { return ambient; }
		}

		internal string RandomDataFile
		{
			get { return randomDataFile; }
			set 
			{ 
				randomDataFile = value;
				// In design mode, clearing Random and Modified lets the next RandomIfNeeded call
				// regenerate sample data from the new file when DesignNew is also clear.
				if (Ambient.DesignMode) 
				{
					flags &= ~(ChartResource.Random | ChartResource.Modified);
					RequestRepaint(DravoTec.WinForms.Internal.RepaintFlags.Recalculate | DravoTec.WinForms.Internal.RepaintFlags.ReCreateLegend | DravoTec.WinForms.Internal.RepaintFlags.ValuesInternal);
				}
			}
		}

		/// <summary>
		/// Set by the Series and Points setters, by AdjustSize and by Clone, and possibly restored
		/// by Serialize. While it is set, random data is never generated over the values.
		/// </summary>
		internal bool HasRealData
		{
			get { return (flags & ChartResource.Real) != 0; }
		}

		/// <summary>
		/// Passing zero sizes keeps the current series and point counts.
		/// </summary>
		internal void Randomize(DravoTec.WinForms.Internal.RandomFlags random)
		{
			this.ApplyRandomData(0, 0, random);
		}

		/// <summary>
		/// Does not generate data itself. It records RandomRequested and merges the options, and
		/// RandomIfNeeded produces the values later.
		/// </summary>
		internal void ApplyRandomData(int series, int points, DravoTec.WinForms.Internal.RandomFlags random)
		{
			// Real data is never replaced by random data.
			if ((flags & ChartResource.Real) != 0) 
			{
				return;
			}
			flags |= ChartResource.RandomRequested;
			if (series > 0) 
			{
				Series = series;
			}
			if (points > 0) 
			{
				Points = points;
			}
			flags &= ~ChartResource.Modified;
			randomFlags |= random;
			RequestRepaint(DravoTec.WinForms.Internal.RepaintFlags.Recalculate | DravoTec.WinForms.Internal.RepaintFlags.ReCreateLegend | DravoTec.WinForms.Internal.RepaintFlags.ValuesInternal);
		}

		/// <summary>
		/// Compares by exact equality, so only the Hidden constant itself counts; a value that is
		/// merely close to it is shown.
		/// </summary>
		internal static bool IsHiddenValue(double value)
		{
			return value == DataValues.Hidden;
		}

		/// <summary>
		/// Counts a hidden point as zero in totals. For example, Hidden becomes 0, while 5 and -2
		/// pass through unchanged.
		/// </summary>
		internal static double NormalizeValue(double value)
		{
			return IsHiddenValue(value) ? 0 : value;
		}

		internal RealTimeSettings RealTime
		{
			get { return realTime; }
		}

		#endregion

		/// <summary>
		/// Writes the values as tab-separated text. The first column holds point labels when they
		/// exist; each series then takes one Y column, or an X column followed by a Y column when
		/// includeX is set and X holds data. With two series A and B, X and point labels, the
		/// header row is tab, tab, A, tab, tab, B, which places each label above its Y column.
		/// Hidden values leave an empty cell but keep the tab. Values are read by raw index, with
		/// no real-time buffer mapping. The writer is flushed but not closed, so the caller's
		/// stream stays open.
		/// </summary>
		internal void ExportValues(Stream stream, Encoding encoding, bool includeX)
		{
			TextWriter writer = new StreamWriter(stream, encoding);
			DravoTec.WinForms.Internal.ILabelCollection seriesLabels = ambient.GetSeriesAttributes(this);
			DravoTec.WinForms.Internal.ILabelCollection pointLabels = ambient.GetValuesLegend(this, false);
			bool hasSeriesLabels = seriesLabels != null && seriesLabels.Count != 0;
			bool hasPointLabels = pointLabels != null && pointLabels.Count != 0;
			bool hasX = includeX && xValues.HasData;
			if (hasSeriesLabels) 
			{
				if (hasPointLabels) 
				{
					writer.Write('\t');
				}
				for (int series = 0; series < seriesCount; series++) 
				{
					if (hasX) 
					{
						writer.Write('\t');
					}
					writer.Write(seriesLabels[series]);
					if (series + 1 < seriesCount) 
					{
						writer.Write('\t');
					}
				}
				writer.WriteLine();
			}
			for (int point = 0; point < pointCount; point++) 
			{
				if (hasPointLabels) 
				{
					writer.Write(pointLabels[point]);
					writer.Write('\t');
				}
				for (int series = 0; series < seriesCount; series++) 
				{
					AxisX axisX;
					AxisY axisY;
					// Each series is formatted with the number format of its own X and Y axes.
					ambient.GetSeriesAxes(series, out axisX, out axisY);
					double value;
					if (hasX) 
					{
						value = ((IDataArray)xValues)[series, point];
						if (!IsHiddenValue(value)) 
						{
							writer.Write(axisX.GetValueFormat().FormatNumber(value));
						}
						writer.Write('\t');
					}
					value = ((IDataArray)yValues)[series, point];
					if (!IsHiddenValue(value)) 
					{
						writer.Write(axisY.GetValueFormat().FormatNumber(value));
					}
					if (series + 1 < seriesCount) 
					{
						writer.Write('\t');
					}
				}
				writer.WriteLine();
			}
			writer.Flush();
		}

		/// <summary>
		/// Only grows, never shrinks. The series allocation always equals the new count. With
		/// aggressive allocation, a request of 300 points over a 128 allocation doubles to 256 and
		/// then 512; a request of at most 128 gets exactly 128. Reactive growth rounds up to the
		/// next multiple of the step, so 300 gives (2+1)*128 = 384, and 128 gives 256.
		/// </summary>
		private void EnsureSize(int series, int points)
		{
			bool resize = false;
			if (series > seriesCount) 
			{
				this.allocatedSeries = (seriesCount = series);
				flags |= ChartResource.SizeModified;
				resize = true;
			}
			if (points > pointCount) 
			{
				if (points > allocatedPoints) 
				{
					if (AggressiveAllocation) 
					{
						if (points <= allocationStep) 
						{
							allocatedPoints = allocationStep;
						} 
						else 
						{
							// Aggressive growth doubles the allocation, starting from at least one
							// step, until it covers the request.
							allocatedPoints = Math.Max(allocatedPoints, allocationStep);
							while (allocatedPoints < points) 
							{
								allocatedPoints *= 2;
							}
						}
					} 
					else 
					{
						allocatedPoints = (points / allocationStep + 1) * allocationStep;
					}
					resize = true;
				}
				// The logical count grows even when the existing allocation already covers it; in
				// that case no resize is needed.
				pointCount = points;
				flags |= ChartResource.SizeModified;
			}
			if (resize) 
			{
				ResizeArrays();
			}
		}

		/// <summary>
		/// Runs after CommitChanges sees a size change, and only when no real-time buffer exists
		/// and at least a full step is spare. For example, with 384 points allocated and 200 in
		/// use, the slack of 184 reaches the 128 step and the allocation shrinks to exactly 200.
		/// </summary>
		private void TrimAllocation()
		{
			if (!HasRealTimeBuffer && allocatedPoints - pointCount >= allocationStep) 
			{
				allocatedPoints = pointCount;
				allocatedSeries = seriesCount;
				ResizeArrays();
			}
		}

		/// <summary>
		/// Brings every array that holds data to the allocated dimensions and passes along the
		/// InitializeHidden option. The real-time buffer is reset after every resize.
		/// </summary>
		private void ResizeArrays()
		{
			bool initializeHidden = InitializeHidden;
			if (this.yValues.HasData) 
			{
				yValues.SetSize(allocatedSeries, allocatedPoints, initializeHidden);
			}
			if (this.xValues.HasData) 
			{
				xValues.SetSize(allocatedSeries, allocatedPoints, initializeHidden);
			}
			if (this.yFromValues.HasData) 
			{
				yFromValues.SetSize(allocatedSeries, allocatedPoints, initializeHidden);
			}
			realTime.ResetBuffer();
		}

		private bool HasRealTimeBuffer
		{
			get { return realTime.BufferSize != 0; }
		}

		private bool HasRealTimeLoop
		{
			get { return realTime.Mode == RealTimeMode.Loop; }
		}

		/// <summary>
		/// Without a real-time buffer, a point index maps to itself.
		/// </summary>
		private int GetBufferIndex(int point, bool loop)
		{
			return this.HasRealTimeBuffer ? realTime.ToBufferIndex(point, loop) : point;
		}
		
		/// <summary>
		/// Sizes of zero or less fall back to the current counts, then to MinimumSeries and
		/// MinimumPoints, so empty data gets 3 series by 10 points. A missing file, missing
		/// directory or denied access leaves the data as it was. Modified is cleared either way,
		/// and other exceptions propagate to the caller.
		/// </summary>
		private void GenerateRandomData(int series, int points)
		{
			if (series <= 0) 
			{
				series = (seriesCount > 0) ? seriesCount : MinimumSeries;
			}
			if (points <= 0) 
			{
				points = (pointCount > 0) ? pointCount : MinimumPoints;
			}
			DravoTec.WinForms.Internal.IDataProvider provider;
			if (String.IsNullOrEmpty(randomDataFile)) 
			{
				provider = new DravoTec.WinForms.DataProviders.RandomDataProvider(ambient, series, points, ambient.CurrentDataSourceColumns);
			} 
			else 
			{
				provider = new DravoTec.WinForms.DataProviders.TextProvider(randomDataFile);
			}
			try 
			{
				ambient.ReadFromDataProvider(provider);
			} 
			catch (DirectoryNotFoundException) 
			{
			} 
			catch (FileNotFoundException) 
			{
			} 
			catch (UnauthorizedAccessException) 
			{
			} 
			catch (System.Security.SecurityException) 
			{
			}
			flags &= ~ChartResource.Modified;
		}

		#region DravoTec.WinForms.Internal.IData Members

		/// <summary>
		/// Both members delegate to the ambient and pass this object, so a compacted clone gets its
		/// own attributes and labels.
		/// </summary>
		SeriesAttributesCollection DravoTec.WinForms.Internal.IData.GetSeriesAttributes()
		{
			return ambient.GetSeriesAttributes(this);
		}

		DravoTec.WinForms.Internal.ILabelCollection DravoTec.WinForms.Internal.IData.GetValuesLegend(bool create)
		{
			return ambient.GetValuesLegend(this, create);
		}

		#region Real Time Utility

		/// <summary>
		/// Maps a logical point to its storage index and honours loop mode when a real-time buffer
		/// exists.
		/// </summary>
		int DravoTec.WinForms.Internal.IData.GetPointIndex(int point)
		{
			return GetBufferIndex(point, HasRealTimeLoop);
		}

		/// <summary>
		/// Used by the indexer setter. While values are being added, or when a buffer exists, the
		/// real-time settings translate the offset; otherwise it is used as is.
		/// </summary>
		int DravoTec.WinForms.Internal.IData.GetPointIndexFromOffset(int offset)
		{
			return (realTime.AddingValues || this.HasRealTimeBuffer) ? realTime.GetRealIndex(offset) : offset;
		}

		#endregion

		/// <summary>
		/// Sums one point across all series, with hidden values counted as zero. Positive values
		/// add to positiveTotal, and zero or negative values to negativeTotal. The result is the
		/// combined magnitude: for values 4, -3 and Hidden, the totals are 4 and -3 and the result
		/// is 7.
		/// </summary>
		double DravoTec.WinForms.Internal.IData.GetPointTotal(int point, out double positiveTotal, out double negativeTotal)
		{
			double zero;
			positiveTotal = zero = 0;
			negativeTotal = zero;
			for (int series = 0; series < seriesCount; series++) 
			{
				double value = NormalizeValue(((IDataArray)yValues)[series, point]);
				if (value > 0) positiveTotal += value;
				else negativeTotal += value;
			}
			return (positiveTotal) - (negativeTotal);
		}

		/// <summary>
		/// Passing -1 covers every series; any other index covers that series alone. The outputs
		/// are the largest positive sum and the most negative sum found, which can come from
		/// different series. For series A = 5, -2 and B = 3, -4, positiveTotal is 5, negativeTotal
		/// is -4 and the return value is 7, the largest single-series span.
		/// </summary>
		double DravoTec.WinForms.Internal.IData.GetSeriesTotal(int series, out double positiveTotal, out double negativeTotal)
		{
			int first = 0;
			int last = this.seriesCount - 1;
			if (series != -1) 
			{
				first = last = series;
			}
			double maxTotal = 0;
			positiveTotal = negativeTotal = 0;
			for (int current = first; current <= last; current++)
			{
				double positive = 0;
				double negative = 0;
				for (int point = 0; point < pointCount; point++)
				{
					double value = NormalizeValue(((IDataArray)yValues)[current, point]);
					if (value > 0) positive += value;
					else negative += value;
				}
				positiveTotal = Math.Max(positiveTotal, positive); 
				negativeTotal = Math.Min(negativeTotal, negative);
				double total = positive - negative;
				maxTotal = Math.Max(maxTotal, total);
			}
			return maxTotal;
		}

		/// <summary>
		/// A point is hidden when its Y value is hidden or, if X holds data, when its X value is
		/// hidden.
		/// </summary>
		bool DravoTec.WinForms.Internal.IData.IsHidden(int series, int point)
		{
			return IsHiddenValue(((IDataArray)yValues)[series, point]) ? true : xValues.HasData ? IsHiddenValue(((IDataArray)xValues)[series, point]) : false;
		}

		/// <summary>
		/// Calls nest, and repaints resume only after every SuspendUpdate has been matched by a
		/// ResumeUpdate.
		/// </summary>
		void DravoTec.WinForms.Internal.IData.SuspendUpdate()
		{
			this.suspendCount++;
		}

		void DravoTec.WinForms.Internal.IData.ResumeUpdate()
		{
			this.suspendCount--;
		}

		#endregion

		#region DravoTec.WinForms.Internal.IDataEx Members

		/// <summary>
		/// Marks the data as real, random-protected and uncommitted. It also clears DesignNew and
		/// RandomRequested, so a pending random fill is abandoned once a value is written, and then
		/// sizes the given array.
		/// </summary>
		void DravoTec.WinForms.Internal.IDataEx.AdjustSize(DravoTec.WinForms.Internal.IDataArrayEx array, int series, int point)
		{
			flags |= ChartResource.Random | ChartResource.Real | ChartResource.Uncommitted;
			flags &= ~(ChartResource.DesignNew | ChartResource.RandomRequested);
			this.AdjustArraySize(array, series, point);
		}

		/// <summary>
		/// First, if the Series or Points setters changed the counts, the allocation snaps to
		/// exactly those counts (or to the buffer size) and every array is resized. Next, without a
		/// real-time buffer, an index beyond the counts grows the data: writing [4, 12] into 3
		/// series by 10 points calls EnsureSize(5, 13), which resizes all arrays itself, so the
		/// full resize is cancelled. The target array is then always sized, because ResizeArrays
		/// skips arrays that hold no data yet.
		/// </summary>
		private void AdjustArraySize(DravoTec.WinForms.Internal.IDataArrayEx array, int series, int point)
		{
			bool resizeAll = false;
			bool sizeChanged = false;
			if ((this.flags & (ChartResource.NewSeries | ChartResource.NewPoint)) != 0) 
			{
				if (this.HasRealTimeBuffer) 
				{
					this.allocatedPoints = this.realTime.BufferSize;
				} 
				else 
				{
					this.allocatedPoints = this.pointCount;
				}
				this.allocatedSeries = this.seriesCount;
				this.flags |= ChartResource.SizeModified;
				this.flags &= ~(ChartResource.NewSeries | ChartResource.NewPoint);
				resizeAll = true;
				sizeChanged = true;
			}
			if (!this.HasRealTimeBuffer && (series >= this.seriesCount || point >= this.pointCount)) 
			{
				this.EnsureSize(series + 1, point + 1);
				resizeAll = false;
				sizeChanged = true;
			}
			array.SetSize(this.allocatedSeries, this.allocatedPoints, this.InitializeHidden);
			if (resizeAll) 
			{
				this.ResizeArrays();
			}
			if (sizeChanged) 
			{
				RequestRepaint(DravoTec.WinForms.Internal.RepaintFlags.NewPoint | DravoTec.WinForms.Internal.RepaintFlags.SeriesChanged);
			}
			// On compacted data, any write marks compaction as pending so that CommitChanges
			// rebuilds it.
			if (this.compactedBy != 0) 
			{
				this.compactPending = true;
			}
		}

		/// <summary>
		/// Asks the ambient whether the new value changes the axis scale of its series. If it does,
		/// ScaleModified makes the next CommitChanges readjust the axes, and a series-level repaint
		/// is requested instead of a values-only repaint.
		/// </summary>
		void DravoTec.WinForms.Internal.IDataEx.FitNewValue(int series, int point, bool isX, double value)
		{
			AxisX axisX;
			AxisY axisY;
			Axis axis;
			bool changed;
			if (this.suspendCount != 0) 
			{
				return;
			}
			ambient.GetSeriesAxes(series, out axisX, out axisY);
			if (isX) 
			{
				axis = axisX;
			} 
			else 
			{
				axis = axisY;
			}
			changed = ambient.FitNewValue(axis, series, point, value);
			if (changed) 
			{
				flags |= ChartResource.ScaleModified;
				RequestRepaint(DravoTec.WinForms.Internal.RepaintFlags.NewPoint | DravoTec.WinForms.Internal.RepaintFlags.SeriesChanged);
			} 
			else 
			{
				RequestRepaint(DravoTec.WinForms.Internal.RepaintFlags.NewPoint | DravoTec.WinForms.Internal.RepaintFlags.ValuesInternal);
			}
		}

		/// <summary>
		/// These three properties pass the real-time buffer positions through unchanged.
		/// </summary>
		int DravoTec.WinForms.Internal.IData.RealTimeDataOffset
		{
			get { return this.realTime.DataOffset; }
		}

		int DravoTec.WinForms.Internal.IData.RealTimeLabelOffset
		{
			get { return this.realTime.LabelOffset; }
		}

		int DravoTec.WinForms.Internal.IData.RealTimeHeadPosition
		{
			get { return this.realTime.BufferHead; }
		}

		/// <summary>
		/// When neither Random nor DesignNew is set, data is always generated. When either is set,
		/// data is generated only if the values are not real and a random fill was requested. The
		/// request and the collected options are cleared first, and the current counts are passed
		/// so that GenerateRandomData can apply its defaults when they are zero.
		/// </summary>
		void DravoTec.WinForms.Internal.IDataEx.RandomIfNeeded(DravoTec.WinForms.Internal.RandomFlags random)
		{
			if ((flags & (ChartResource.Random | ChartResource.DesignNew)) != 0) 
			{
				if ((flags & ChartResource.Real) != 0) 
				{
					return;
				}
				if ((flags & ChartResource.RandomRequested) == 0) 
				{
					return;
				}
			}
			random |= randomFlags;
			flags &= ~ChartResource.RandomRequested;
			flags |= ChartResource.Random;
			randomFlags = DravoTec.WinForms.Internal.RandomFlags.None;
			GenerateRandomData(seriesCount, pointCount);
		}

		/// <summary>
		/// The same order is applied to all three arrays so their rows stay aligned per series.
		/// </summary>
		void DravoTec.WinForms.Internal.IDataEx.ReorderSeries(int[] order)
		{
			yValues.ReorderSeries(order);
			xValues.ReorderSeries(order);
			yFromValues.ReorderSeries(order);
		}

		/// <summary>
		/// All three arrays shift by the same count so that X, Y and YFrom stay matched per point.
		/// </summary>
		void DravoTec.WinForms.Internal.IDataEx.ShiftData(int count)
		{
			yValues.ShiftData(count);
			xValues.ShiftData(count);
			yFromValues.ShiftData(count);
		}

		/// <summary>
		/// Null until Compact has been called on this object.
		/// </summary>
		DravoTec.WinForms.Internal.IDataEx DravoTec.WinForms.Internal.IDataEx.CompactedData
		{
			get { return this.compactedData; }
		}

		#endregion

		/// <summary>Gets or sets the number of series in this object instance.</summary>
		/// <value>The number of series in current data.</value>
		/// <seealso cref="Points"/>
		[Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public int Series
		{
			get
			{
				return seriesCount;
			}
			// Records only the count and NewSeries. The arrays are resized later by
			// AdjustArraySize, from CommitChanges or from a write. Real is set even when the value
			// is unchanged, so any assignment blocks random data.
			set
			{
				if (seriesCount != value) 
				{
					seriesCount = value;
					flags |= ChartResource.NewSeries | ChartResource.Uncommitted;
					RequestRepaint(DravoTec.WinForms.Internal.RepaintFlags.SeriesChanged);
				}
				flags |= ChartResource.Real;
			}
		}

		/// <summary>Gets or sets the number of points (or records) in each 
		/// <see cref="DataValues"/> series.</summary>
		/// <remarks>
		/// <para>
		/// The same number of points applies to all series inside this 
		/// object.
		/// </para>
		/// </remarks>
		/// <value>Current number of points per series.</value>
		[Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public int Points
		{
			get
			{
				return pointCount;
			}
			// Like Series, this only records the count and NewPoint; the arrays are resized later
			// by AdjustArraySize. Any assignment also sets Real.
			set
			{
				if (pointCount != value) 
				{
					pointCount = value;
					flags |= ChartResource.NewPoint | ChartResource.Uncommitted;
					RequestRepaint(DravoTec.WinForms.Internal.RepaintFlags.SeriesChanged);
				}
				flags |= ChartResource.Real;
			}
		}

		/// <summary>Y dependent values array.</summary>
		/// <value>An <see cref="IDataArray"/> containing the Y values.</value>
		/// <seealso cref="X"/>
		/// <seealso cref="YFrom"/>
		[Browsable(false), 
		DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public IDataArray Y
		{
			get
			{
				return yValues;
			}
		}
		
		/// <summary>X independent values array.</summary>
		/// <value>An <see cref="IDataArray"/> containing the X values. </value>
		/// <seealso cref="Y"/>
		/// <seealso cref="YFrom"/>
		[Browsable(false), 
		DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public IDataArray X
		{
			get
			{
				return xValues;
			}
		}
		
		/// <summary>YFrom bottom values for area and similar charts.</summary>
		/// <value>An <see cref="IDataArray"/> containing the starting
		/// values. </value>
		/// <seealso cref="Y"/>
		/// <seealso cref="X"/>
		[Browsable(false), 
		DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public IDataArray YFrom
		{
			get
			{
				return yFromValues;
			}
		}

		/// <summary>Gets or sets an individual Y value by series and point 
		/// index.</summary>
		/// <value>A <see cref="Double"/> value. </value>
		[Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public double this[int series, int point]
		{
			get
			{
				// Reads map the point through the buffer with loop mode, while writes map it
				// through GetPointIndexFromOffset. The two mappings can differ while real-time
				// values are being added.
				return ((IDataArray)yValues)[series, GetBufferIndex(point, HasRealTimeLoop)];
			}
			set
			{
				((IDataArray)yValues)[series, ((DravoTec.WinForms.Internal.IData)this).GetPointIndexFromOffset(point)] = value;
			}
		}

		/// <summary>Gets the <see cref="LabelCollection"/> collection, which 
		/// stores the point labels.</summary>
		/// <seealso cref="LabelCollection"/>
		[Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public LabelCollection Labels
		{
			// The ambient's label collection is cast to LabelCollection.
			get
			{
				return (LabelCollection)ambient.GetValuesLegend(this, false);
			}
		}

		/// <summary>Controls whether new points are initialized to the 
		/// <see cref="DataValues.Hidden"/> value.</summary>
		/// <remarks>
		/// <para>
		/// A hidden value is not displayed on the chart and allows series 
		/// with different numbers of points.
		/// </para>
		/// </remarks>
		/// <value>A <see cref="Boolean"/> value (true or false).</value>
		/// <seealso cref="DataValues.Hidden"/>
		[Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public bool InitializeHidden
		{
			// Affects only cells created by later resizes. The setter requests no repaint.
			get
			{
				return (flags & ChartResource.InitHidden) != 0;
			}
			set
			{
				if (value) 
				{
					flags |= ChartResource.InitHidden;
				} 
				else 
				{
					flags &= ~ChartResource.InitHidden;
				}
			}
		}

		/// <summary>Controls whether hidden points are interpolated when the 
		/// chart is drawn.</summary>
		/// <value>A <see cref="Boolean"/> value (true or false). </value>
		/// <seealso cref="DataValues.Hidden"/>
		[Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public bool InterpolateHidden
		{
			get
			{
				return (flags & ChartResource.InterpHidden) != 0;
			}
			set
			{
				if (value) 
				{
					flags |= ChartResource.InterpHidden;
				} 
				else 
				{
					flags &= ~ChartResource.InterpHidden;
				}
				RequestRepaint(DravoTec.WinForms.Internal.RepaintFlags.ValuesInternal);
			}
		}

		/// <summary>
		/// Property to indicate to the DataValues object that you want 
		/// aggressive allocation instead of reactive allocation, to prevent 
		/// constant data re-allocation</summary>
		/// <value>
		/// A <see cref="Boolean"/> value (true or false). 
		/// </value>
		[Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public bool AggressiveAllocation
		{
			// Read by EnsureSize to choose between doubling growth and step-rounded growth.
			get
			{
				return (flags & ChartResource.AggAllocation) != 0;
			}
			set
			{
				if (value) 
				{
					flags |= ChartResource.AggAllocation;
				} 
				else 
				{
					flags &= ~ChartResource.AggAllocation;
				}
			}
		}

		/// <summary>
		/// Value indicating that the data is compacted
		/// </summary>
		/// <value>
		/// True if the data is compacted otherwise false
		/// </value>
		[Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public bool Compacted
		{
			get
			{
				return this.compactedBy != 0;
			}
		}

		/// <summary>
		/// Gets or sets the step by which the data is compacted.
		/// </summary>
		/// <value>The compacting step. Zero indicates no compacting.
		/// </value>
		/// <seealso cref="DataValues.Compact"/>
		/// <seealso cref="DataValues.UndoCompact"/>
		[Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public double CompactedBy
		{
			get { return compactedBy; }
			// Compaction is deferred: it runs on the next CommitChanges, or at once through
			// Compact.
			set
			{
				compactedBy = value;
				compactPending = true;
				flags |= ChartResource.Uncommitted;
				RequestRepaint(DravoTec.WinForms.Internal.RepaintFlags.ReCreateLegend | 
					DravoTec.WinForms.Internal.RepaintFlags.SeriesChanged);
			}
		}
		/// <summary>
		/// Set by CompactedBy, by writes to compacted data and by loading. CommitChanges calls
		/// Compact while it is set.
		/// </summary>
		private bool compactPending;

		/// <summary>Commit changes made to values</summary>
		/// <remarks>
		/// <para>
		/// Applies pending changes to the data, adjusting its size and the 
		/// axes scale as needed.
		/// </para>
		/// </remarks>
		/// <returns><b>True</b> when pending changes were applied, otherwise 
		/// <b>false</b>.
		/// </returns>
		/// <seealso cref="DataValues.Y"/>
		/// <seealso cref="DataValues.X"/>
		/// <seealso cref="DataValues.YFrom"/>
		public bool CommitChanges()
		{
			// Returns false when nothing is uncommitted. A pending compaction is handled alone:
			// Compact runs and the method returns true without the size and scale steps below.
			if ((this.flags & ChartResource.Uncommitted) == 0) 
			{
				return false;
			}
			if (this.compactPending) 
			{
				this.Compact(this.compactedBy);
				return true;
			}
			if ((this.flags & (ChartResource.NewSeries | ChartResource.NewPoint)) != 0) 
			{
				// Passes the last valid indexes, so 4 series by 20 points becomes (3, 19) and the
				// arrays take the recorded counts.
				this.AdjustArraySize(this.yValues, this.seriesCount - 1, this.pointCount - 1);
			}
			// Both states are captured before their flags are cleared. The ambient is told about
			// the size change before trimming, and axis scaling comes after.
			bool sizeChanged = (this.flags & (ChartResource.NewSeries | 
				ChartResource.NewPoint | ChartResource.SizeModified)) != 0;
			bool scaleChanged = (this.flags & ChartResource.ScaleModified) != 0;
			this.flags &= ~(ChartResource.ScaleModified | 
				ChartResource.Uncommitted | ChartResource.SizeModified);
			if (sizeChanged) 
			{
				ambient.DataSizeChanged(this);
				this.TrimAllocation();
			}
			if (scaleChanged) 
			{
				ambient.AdjustAxesScale();
			}
			ambient.DataChanged(this);
			return true;
		}

		/// <summary>Compacts the data by the given step.</summary>
		/// <remarks>
		/// <para>
		/// The points of each step are merged into one using the compact 
		/// formulas of the <see cref="DataValues.X"/> and 
		/// <see cref="DataValues.Y"/> arrays. A step of zero undoes the 
		/// compacting.
		/// </para>
		/// </remarks>
		/// <seealso cref="DataValues.UndoCompact"/>
		/// <seealso cref="CompactFormulaHandler"/>
		public void Compact(double step) 
		{
			// A step of zero undoes compaction instead.
			if (step == 0) 
			{
				UndoCompact();
				return;
			}
			((DravoTec.WinForms.Internal.IDataEx)this).RandomIfNeeded(DravoTec.WinForms.Internal.RandomFlags.None);
			this.compactedBy = step;
			this.compactPending = false;
			// On the original, a clone is built, linked back through sourceData and compacted. The
			// recursive call takes the path below because the clone's sourceData is set. The clone
			// is then installed as the ambient's data.
			if (this.sourceData == null) 
			{
				ambient.UpdateScaleInfo(null, false, Rectangle.Empty);
				this.compactedData = this.Clone();
				this.compactedData.sourceData = this;
				this.compactedData.Compact(step);
				ambient.SetData(this.compactedData);
				ambient.DataChanged(this);
				return;
			}
			// On the clone, a first pass walks the scale steps only to count the output points,
			// and a second pass fills them. The start is the first X value of series 0, or the
			// axis minimum; double.MaxValue is treated as 0.
			int sourcePoints = this.sourceData.Points;
			Axis axis = ambient.GlobalAttributes.axisX;
			double start = this.sourceData.xValues.HasData ? ((IDataArray)this.sourceData.xValues)[0, 0] : axis.Min;
			if (start == double.MaxValue) 
			{
				start = 0;
			}
			double end = start + sourcePoints;
			bool stepFlag = false;
			double extra = 0;
			AxisScaleCalculator scale = axis.CreateDataSource(Ambient.ScaleInfo, (DravoTec.WinForms.Internal.IData)this.sourceData);
			double stepSize = scale.GetStep(start, start, step, ref stepFlag);
			int count = 0;
			double position = start;
			int index = 0;
			while (index < sourcePoints - 1) 
			{
				if (stepSize > 0) 
				{
					index += (int)stepSize;
					position += stepSize;
					count++;
				}
				stepSize = scale.GetNextStep(position, end, out stepFlag, out stepFlag, ref extra);
			}
			position = start;
			int sourceIndex = 0;
			int target = 0;
			stepSize = scale.GetStep(start, start, step, ref stepFlag);
			this.Series = this.sourceData.Series;
			// Setting the counts also marks the clone as real, so it never receives random data.
			this.Points = count;
			bool hasX = this.sourceData.xValues.HasData;
			if (hasX) 
			{
				axis.SetExtent(step);
			}
			CompactFormulaHandler xFormula = this.sourceData.xValues.CompactFormula;
			CompactFormulaHandler yFormula = this.sourceData.yValues.CompactFormula;
			while (target < count) 
			{
				if (stepSize > 0) 
				{
					int seriesStart = sourceIndex;
					position += stepSize;
					for (int series = 0; series < this.seriesCount; series++) 
					{
						// Every series restarts at the same source index, so all series merge the
						// same range of points for this output point.
						sourceIndex = seriesStart;
						int width = (int)stepSize;
						int from = sourceIndex;
						// With X, ranges after the first skip their start point so neighbouring
						// groups do not share it; without X, the end is exclusive. For a width of
						// 5, no X gives 0–4 then 5–9, and X gives 0–5 then 6–10. Ends are clamped
						// to the last source point.
						if (hasX && from > 0) 
						{
							from++;
						}
						int to = sourceIndex + width;
						if (!hasX) 
						{
							to--;
						}
						to = Math.Min(to, sourcePoints - 1);
						((IDataArray)yValues)[series, target] = yFormula(this.sourceData.Y, series, from, to);
						// Shared X values are written once, from series 0.
						if (hasX && (series == 0 || !xValues.Shared)) 
						{
							((IDataArray)xValues)[series, target] = xFormula(this.sourceData.X, series, from, to);
						}
						sourceIndex += width;
					}
					target++;
				}
				stepSize = scale.GetNextStep(position, end, out stepFlag, out stepFlag, ref extra);
			}
			// Values written while compacting leave no compact pending.
			this.compactPending = false;
			RequestRepaint(DravoTec.WinForms.Internal.RepaintFlags.Recalculate | 
				DravoTec.WinForms.Internal.RepaintFlags.ScaleInfo | 
				DravoTec.WinForms.Internal.RepaintFlags.ReCreateLegend | 
				DravoTec.WinForms.Internal.RepaintFlags.ValuesInternal);
		}

		/// <summary>Undoes data compacting</summary>
		/// <remarks>
		/// <para>
		/// <see cref="UndoCompact"/> restores the data that was compacted 
		/// previously by a call to the <see cref="DataValues.Compact"/> method.
		/// </para>
		/// </remarks>
		/// <seealso cref="DataValues"/>
		public void UndoCompact() 
		{
			// Puts this object back as the ambient's data and removes the X axis extent set while
			// compacting.
			this.ambient.SetData(this);
			this.compactPending = false;
			this.compactedBy = 0;
			ambient.GlobalAttributes.axisX.SetExtent(0);
			ambient.DataChanged(this);
			RequestRepaint(DravoTec.WinForms.Internal.RepaintFlags.Recalculate | 
				DravoTec.WinForms.Internal.RepaintFlags.ScaleInfo | 
				DravoTec.WinForms.Internal.RepaintFlags.ReCreateLegend | 
				DravoTec.WinForms.Internal.RepaintFlags.ValuesInternal);
		}

		/// <summary>
		/// Recalculates the axes scale based on the data and the series 
		/// attributes of the chart.
		/// </summary>
		/// <seealso cref="Chart"/>
		/// <seealso cref="Axis"/>
		/// <seealso cref="DataValues"/>
		public void RecalculateScale()
		{
			// Does nothing when Y holds no data. Accumulated-scale charts take their Y limits from
			// GetSeriesTotal over all series, and AutoScale is set to true again after Min and Max
			// are assigned.
			if (!this.yValues.HasData) 
			{
				return;
			}
			if ((this.ambient.ScaleInfo.m_dwTypeProp & DravoTec.WinForms.Internal.GalleryProp.AcumScale) != 0) 
			{
				Axis accumulatedAxis = ambient.GlobalAttributes.axisY;
				if (accumulatedAxis.AutoScale) 
				{
					double max;
					double min;
					((DravoTec.WinForms.Internal.IData)this).GetSeriesTotal(-1, out max, out min);
					accumulatedAxis.Min = min;
					accumulatedAxis.Max = max;
					accumulatedAxis.AutoScale = true;
				}
				return;
			}
			Stacked stacked;
			if ((this.ambient.GlobalAttributes.typeProp &
				DravoTec.WinForms.Internal.GalleryProp.Stacked) != 0) 
			{
				stacked = this.ambient.GlobalAttributes.stacked;
			} 
			else 
			{
				stacked = Stacked.No;
			}
			// For 100% stacking, the top is 1 when labels use percentage format and 100 otherwise.
			// A negative range is kept only when Min is already below zero, giving 0..100 or
			// -100..100.
			if (stacked == Stacked.Stacked100) 
			{
				Axis percentAxis = ambient.GlobalAttributes.axisY;
				if (percentAxis.AutoScale) 
				{
					double top = (percentAxis.LabelsFormat.Format == AxisFormat.Percentage) ? 1 : 100;
					percentAxis.Min = (percentAxis.Min < 0) ? -top : 0;
					percentAxis.Max = top;
					percentAxis.AutoScale = true;
				}
				return;
			}
			// Other charts rebuild the scale point by point, keeping running totals per Y axis.
			// For a stacked series, positive values add to Sum and negative values to Minimum, and
			// each running total is included, so stacked values 3, 4, -2 include 3, 7 and -2. A
			// non-stacked series replaces its axis entry, so a stacked series after it on the same
			// axis builds on its value. Hidden Y values are skipped, and X is included for every
			// visible series.
			this.ambient.ResetAxesScale();
			System.Collections.Generic.Dictionary<AxisY, DataValues.AxisTotals> totals = 
				new System.Collections.Generic.Dictionary<AxisY, DataValues.AxisTotals>();
			for (int point = 0; point < this.pointCount; point++) 
			{
				// Totals restart at each point, so stacks never carry across points.
				totals.Clear();
				for (int series = 0; series < this.seriesCount; series++) 
				{
					if (this.ambient.IsSeriesVisible(series)) 
					{
						AxisX axisX;
						AxisY axisY;
						this.ambient.GetSeriesAxes(series, out axisX, out axisY);
						double value = ((IDataArray)yValues)[series, point];
						if (axisY.AutoScale && !IsHiddenValue(value)) 
						{
							DataValues.AxisTotals axisTotals;
							if (this.ambient.IsSeriesStacked(series)) 
							{
								totals.TryGetValue(axisY, out axisTotals);
								if (axisTotals == null) 
								{
									axisTotals = new DataValues.AxisTotals();
									totals[axisY] = axisTotals;
								}
								if (value >= 0) 
								{
									axisTotals.Sum += value;
									axisY.IncludeValue(axisTotals.Sum);
								} 
								else 
								{
									axisTotals.Minimum += value;
									axisY.IncludeValue(axisTotals.Minimum);
								}
							} 
							else 
							{
								totals[axisY] = axisTotals = new DataValues.AxisTotals();
								if (value >= 0) 
								{
									axisTotals.Sum = value;
								} 
								else 
								{
									axisTotals.Minimum = value;
								}
								axisY.IncludeValue(value);
								if (this.yFromValues.HasData) 
								{
									axisY.IncludeValue(((IDataArray)yFromValues)[series, point]);
								}
							}
						}
						if (this.xValues.HasData) 
						{
							axisX.IncludeValue(((IDataArray)xValues)[series, point]);
						}
					}
				}
			}
			this.ambient.AdjustAxesScale();
		}
		
		/// <summary>Clears all data within the object.</summary>
		/// <remarks>
		/// <para>
		/// <see cref="Clear"/> removes all series and points and resets the 
		/// axes scale.
		/// </para>
		/// </remarks>
		/// <seealso cref="DataValues"/>
		/// <seealso cref="DataValues.RemoveSeries(int)"/>
		public void Clear()
		{
			// Allocation sizes and the Real flag are not reset. Repaint is called directly on the
			// ambient, so it runs even while updates are suspended.
			this.flags |= ChartResource.DesignNew;
			yValues.Clear();
			xValues.Clear();
			yFromValues.Clear();
			realTime.ResetBuffer();
			seriesCount = pointCount = 0;
			flags &= ~(ChartResource.Random | ChartResource.Modified);
			ambient.ResetAxesScale();
			ambient.Repaint(DravoTec.WinForms.Internal.RepaintFlags.ReCreateLegend);
		}

		/// <summary>Removes a specific series from the object.</summary>
		/// <remarks>
		/// <para>
		/// <see cref="RemoveSeries(int)"/> removes the series values from the 
		/// <see cref="X"/>, <see cref="Y"/> and <see cref="YFrom"/> arrays 
		/// together with its attributes.
		/// </para>
		/// </remarks>
		/// <seealso cref="DataValues"/>
		/// <seealso cref="DataValues.Clear()"/>
		public void RemoveSeries(int seriesIndex)
		{
			// An index at or beyond Series throws. The ambient's series attributes are removed
			// together with the array rows so they stay aligned, while the allocated series count
			// is left unchanged.
			if (seriesIndex >= seriesCount) 
			{
				throw new ArgumentOutOfRangeException("seriesIndex");
			}
			seriesCount--;
			yValues.RemoveSeries(seriesIndex);
			xValues.RemoveSeries(seriesIndex);
			yFromValues.RemoveSeries(seriesIndex);
			ambient.RemoveSeriesAttributes(seriesIndex);
			ambient.Repaint(DravoTec.WinForms.Internal.RepaintFlags.Recalculate | DravoTec.WinForms.Internal.RepaintFlags.ReCreateLegend | DravoTec.WinForms.Internal.RepaintFlags.ValuesInternal);
		}

		#region IPersist Members

		void DravoTec.WinForms.Internal.IPersistable.Serialize(bool saving, 
			DravoTec.WinForms.Internal.IPersistBase persist)
		{
			// The same call sequence serves saving and loading. Allocation sizes default to the
			// logical counts.
			flags = (ChartResource)persist.Serialize("Flags", flags, ChartResource.Default);
			persist.Serialize("Point", ref pointCount, 0);
			persist.Serialize("Series", ref seriesCount, 0);
			persist.Serialize("PointAllocated", ref allocatedPoints, pointCount);
			persist.Serialize("SeriesAllocated", ref allocatedSeries, seriesCount);
			// Arrays are persisted only for real data. A load without real data clears Random so
			// that sample data is regenerated.
			if (this.HasRealData) 
			{
				yValues = (DravoTec.WinForms.Internal.IDataArrayEx)persist.Serialize("Y", yValues, null, DravoTec.WinForms.Internal.ObjFlags.None);
				xValues = (DravoTec.WinForms.Internal.IDataArrayEx)persist.Serialize("X", xValues, null, DravoTec.WinForms.Internal.ObjFlags.None);
				yFromValues = (DravoTec.WinForms.Internal.IDataArrayEx)persist.Serialize("YFrom", yFromValues, null, DravoTec.WinForms.Internal.ObjFlags.None);
			}
			else if (!saving) 
			{
				this.flags &= ~ChartResource.Random;
			}
			realTime = (RealTimeSettings)persist.Serialize("RealTime", realTime, "RealTimeSettings", DravoTec.WinForms.Internal.ObjFlags.None);
			persist.Serialize("CompactedBy", ref compactedBy, 0d);
			// After loading, the arrays and real-time settings are reattached to this object, a
			// non-zero step schedules compaction, and any random request restored from the saved
			// flags is dropped.
			if (!saving) 
			{
				this.yValues.Data = this;
				this.xValues.Data = this;
				this.yFromValues.Data = this;
				if (this.realTime != null) 
				{
					realTime.Attach(this);
				}
				if (this.compactedBy != 0) 
				{
					this.compactPending = true;
				}
				this.flags &= ~ChartResource.RandomRequested;
			}
		}

		#endregion

		/// <summary>
		/// Per-axis running sums of positive values and of negative values for one point in
		/// RecalculateScale. It is a class so that updates made through the dictionary entry
		/// persist.
		/// </summary>
		private class AxisTotals
		{
			public double Minimum;
			public double Sum;
		}
	}
}
