/*
 * Builds a preview's cached time data by copying one window of the record's timestamps, starting
 * slightly before a manually set offset.
 */
using System;
using System.Drawing.Drawing2D;

namespace Elsalix.PowerView.Presentation.TreeModel.LongWaveformNodeView
{
	public class LongWaveformDataNodePreview : LongWaveformDataNodeView
	{
		public LongWaveformDataNodePreview(IDataNodeView recordNode, IWindowProperties windowProperties) 
			: base(recordNode, windowProperties)
		{
		}

		public int ManualWindowOffset { private get; set; }

		protected override void CacheTimeData()
		{
			DateTime[] actualDateTimes = RecNode.TimeData.ActualDateTime;
			int offset = ManualWindowOffset;
			int length = WindowProperties.GetWindowLength(SelectedWindow);

			int offsetOld = offset;

			// Shifts the start back by 30% of the window length. For example, offset 100 and
			// length 200 give 40, while offset 50 would give -10, so it falls back to 50.
			offset = (int)(offset - 0.3 * length);
			if(offset < 0)
			{
				offset = offsetOld;
			}

			DateTime[] measurementSamples = new DateTime[length];

			Array.Copy(actualDateTimes, offset, measurementSamples, 0, length);

			// The reference time is the record's first timestamp, not the window's first.
			TimeData = new TimeMeasurement(measurementSamples, actualDateTimes[0], true);
		}
	}
}
