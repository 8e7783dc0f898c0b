/*
 * Splits a time axis into grouped batches of record indexes for averaging. Samples strictly after
 * the range start and up to and including its end are paired with their position in the whole
 * axis. They are grouped by keys from the supplied grouping function, and a short first or last
 * group can be dropped as judged by the trimmer. The result is computed on the first call and
 * cached, so later changes to the axis are not seen.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using Itenso.TimePeriod;
using Elsalix.PowerView.Common;
using Elsalix.PowerView.PQ;

namespace Elsalix.PowerView.V3.Common.Mean
{
	public class GroupedBatchIndexProvider : IGroupedBatchIndexProvider
	{
		private readonly PQTimeAxis _timeAxis;
		private readonly IBatchIndexTrimmer _checker;
		private readonly DateTime _actualStartTime;
		private readonly DateTime _actualStopTime;
		private readonly IGroupingFunction _groupingFunction;
		private readonly bool _defaultDayAsWeekStart;
		private readonly bool _trimStart;
		private readonly bool _trimEnd;
		private bool _complete;
		private IGrouping<DateTime, IndexedTime>[] _resultList;
		
		public GroupedBatchIndexProvider(PQTimeAxis timeAxis, IBatchIndexTrimmer checker, ITimePeriod range, 
										IGroupingFunction groupingFunction, 
										bool defaultDayAsWeekStart, bool trimStart, bool trimEnd)
		{
			_timeAxis = timeAxis;
			_checker = checker;
			_actualStartTime = range.Start;
			_actualStopTime = range.End;
			_groupingFunction = groupingFunction;
			_defaultDayAsWeekStart = defaultDayAsWeekStart;
			_trimStart = trimStart;
			_trimEnd = trimEnd;
		}

		public IGrouping<DateTime, IndexedTime>[] GetAllBatchIndexes()
		{
			if (_complete)
			{
				return _resultList;
			}

			_complete = true;
			_resultList = CalculateIndexes();

			return _resultList;
		}

		private IGrouping<DateTime, IndexedTime>[] CalculateIndexes()
		{
			var recordList = GetApplicableIndexes(_timeAxis.ActualDateTime);
			if (EnumerableHelper.IsEmpty(recordList))
			{
				return Array.Empty<IGrouping<DateTime, IndexedTime>>();
			}

			DayOfWeek dayOfWeek = CultureInfo.CurrentCulture.DateTimeFormat.FirstDayOfWeek;
			
			if (!_defaultDayAsWeekStart)
			{
				// Otherwise the week starts on the day after the first record's weekday, so a
				// first record on a Wednesday gives Thursday.
				dayOfWeek = (DayOfWeek)((int)recordList.FirstOrDefault().Time.DayOfWeek + 1);
			}

			var groupingFunc = _groupingFunction.GetGroupingFunc(dayOfWeek);
			var groupedRecords = recordList.GroupBy(groupingFunc).ToArray();
			
			// Only one group can be dropped at each end. A single group that fails both checks is
			// dropped once, leaving no batch.
			var skipOffset = 0;
			var batchCount = groupedRecords.Count();

			if (_trimStart && !_checker.CheckLength(groupedRecords.First()))
			{
				skipOffset += 1;
			}

			if (_trimEnd && !_checker.CheckLength(groupedRecords.Last()))
			{
				batchCount -= 1;
			}

			// With five groups, a short first and a short last give skip 1 and count 4, so groups
			// 1 to 3 remain.
			return groupedRecords.SubArray(skipOffset, Math.Max(0, batchCount - skipOffset));
		}

		private IEnumerable<IndexedTime> GetApplicableIndexes(IEnumerable<DateTime> actualDateTime)
		{
			// The index is taken before filtering, so it stays the sample's position in the full
			// axis and not in the filtered range.
			return actualDateTime
					.Select((time, index) => new IndexedTime(time, index))
					.Where(x => x.Time > _actualStartTime && x.Time <= _actualStopTime);
		}
	}
}
