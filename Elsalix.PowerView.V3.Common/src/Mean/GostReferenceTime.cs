/*
 * Two minimal strategies: a grouping function whose key is each record's own timestamp, so only
 * equal times share a group, and a reference time that is the first supplied date, or
 * DateTime.MinValue when there are none.
 */
using System.Collections.Generic;
using System.Linq;

namespace Elsalix.PowerView.V3.Common.Mean
{
	public class DummyGroupingFunction : IGroupingFunction
	{
		public System.Func<IndexedTime, System.DateTime> GetGroupingFunc(System.DayOfWeek startWeekDay)
		{
			System.DateTime GetTime(IndexedTime x)
			{
				return x.Time;
			}
			return GetTime;
		}
	}

	public class GostReferenceTime : IReferenceTime
	{
		private readonly IEnumerable<System.DateTime> _dateTimes;

		public GostReferenceTime(IEnumerable<System.DateTime> dateTimes)
		{
			_dateTimes = dateTimes;
		}

		public System.DateTime Get()
		{
			return _dateTimes.FirstOrDefault();
		}
	}
}
