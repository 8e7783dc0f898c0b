/*
 * Builds the key function that puts each record into a time bucket, chosen from the interval in
 * this order: a whole-hour count of 1, a whole-day count of 7, under 60 seconds, a whole-minute
 * count under 60, or a whole-day count of 1. Any other interval throws NotImplementedException.
 * Hour and minute keys are the end of the bucket; week and day keys are its start.
 */
using System;

namespace Elsalix.PowerView.V3.Common.Mean
{
	public class GroupingFunction : IGroupingFunction
	{
		private readonly TimeSpan _groupingInterval;
		/// <summary>
		/// This is subtracted before bucketing, so a record stamped up to 350 ms after a boundary
		/// counts toward the bucket that ends there.
		/// </summary>
		internal static readonly TimeSpan EndStampOffset = TimeSpan.FromMilliseconds(350);
		private readonly long _offset = EndStampOffset.Ticks;

		public GroupingFunction(TimeSpan groupingInterval)
		{
			_groupingInterval = groupingInterval;
		}

		public Func<IndexedTime, DateTime> GetGroupingFunc(DayOfWeek dayOfWeek)
		{
			var func = new Func<IndexedTime, DateTime>(x => new DateTime(x.Time.Year, x.Time.Month, x.Time.Day));
			
			if ((int)_groupingInterval.TotalHours == 1)
			{
				func = x =>
					{
						var date = x.Time.AddTicks(-_offset);
						var dateTime = new DateTime(date.Year, date.Month, date.Day, date.Hour, date.Minute, 0);
						dateTime = new DateTime(dateTime.Year, dateTime.Month, dateTime.Day, dateTime.Hour, 0, 0);
												
						// For example, 10:00:00.2 shifts to 09:59:59.85, truncates to 09:00 and
						// gets key 10:00.
						return dateTime.AddHours(_groupingInterval.TotalHours);
					};
			}
			else if ((int)_groupingInterval.TotalDays == 7)
			{
				func = x =>
					{
						var date = x.Time.AddTicks(-_offset);

						var dayOfWeekOffset = (int)date.DayOfWeek - (int)dayOfWeek;
						if (dayOfWeekOffset < 0)
						{
							dayOfWeekOffset += 7;
						}

						// With Monday as the start, a Sunday record is 6 days past it and maps to
						// the previous Monday at midnight.
						return new DateTime(date.Year, date.Month, date.Day).AddDays(-1 * dayOfWeekOffset);
					};
			}
			else if (_groupingInterval.TotalSeconds < 60)
			{
				func = x =>
					{
						var date = x.Time;
						// Rounds up to the next multiple of the interval's seconds, with no
						// offset: at 10 s, second 13 becomes 20, and the following lines drop the
						// fraction of a second.
						var diff = (_groupingInterval.Seconds - date.Second % _groupingInterval.Seconds) % _groupingInterval.Seconds;
						date = date.AddSeconds(diff);
						date = date.AddMilliseconds(-date.Millisecond);
						date = date.AddTicks(-(date.Ticks % 10000));
						return date;
					};
			}
			else if ((int)_groupingInterval.TotalMinutes < 60)
			{
				func = x =>
					{
						var time = x.Time - TimeSpan.FromTicks(_offset);

						var startMinute = time.Minute - time.Minute % _groupingInterval.Minutes;

						var dateTime = new DateTime(time.Year, time.Month, time.Day, time.Hour, 0, 0);
						
						return dateTime.AddMinutes(startMinute + _groupingInterval.Minutes);
					};
			}
			else if ((int)_groupingInterval.TotalDays == 1)
			{
				func = x =>
					{
						var date = x.Time.AddTicks(-_offset);
						return new DateTime(date.Year, date.Month, date.Day);
					};
			}
			else
			{
				throw new NotImplementedException();
			}
			return func;
		}
	}
}
