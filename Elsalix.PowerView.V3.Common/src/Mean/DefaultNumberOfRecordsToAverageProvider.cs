/*
 * Finds how many records to average by integer-dividing the span's whole seconds by a fixed record
 * duration: 600 s at 3 s gives 200.
 */
using System;
using Elsalix.PowerView.Presentation.TreeModel;

namespace Elsalix.PowerView.V3.Common.Mean
{
	public class DefaultNumberOfRecordsToAverageProvider : INumberOfRecordsToAverageProvider
	{
		private readonly int _durationSeconds;

		public DefaultNumberOfRecordsToAverageProvider(int durationSeconds)
		{
			_durationSeconds = durationSeconds;
		}

		public int Get(TimeSpan timeSpan, DataNode loggingData)
		{
			return (int)timeSpan.TotalSeconds / _durationSeconds;
		}
	}
}
