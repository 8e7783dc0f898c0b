/*
 * Decide whether a batch is long enough to keep. One trimmer accepts every batch; the other needs
 * interval seconds divided by record duration records, so 600 s at 3 s needs 200.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace Elsalix.PowerView.V3.Common.Mean
{
	public class DummyIndexTrimmer: IBatchIndexTrimmer
	{
		public bool CheckLength(IEnumerable<IndexedTime> array)
		{
			return true;
		}
	}

	public class BatchIndexTrimmer: IBatchIndexTrimmer
	{
		private readonly TimeSpan _interval;
		private readonly int _duration;

		public BatchIndexTrimmer(TimeSpan interval, int duration)
		{
			_interval = interval;
			_duration = duration;
		}

		public bool CheckLength(IEnumerable<IndexedTime> array)
		{
			if (_duration == 0)
			{
				// A zero duration is rejected here because it would divide by zero.
				throw new NotSupportedException();
			}
			int requiredRecords = (int)_interval.TotalSeconds / _duration;
			if (array.Count() < requiredRecords)
			{
				return false;
			}
			return true;
		}
	}
}
