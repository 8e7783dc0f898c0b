/*
 * Produces timestamps spaced ten seconds apart from the given start time, one per sample.
 */
using System;

namespace Elsalix.PowerView.PQ
{
    public class Frequency10sDetailedTimeLineGenerator
    {
        private readonly DateTime _startTime;

        public Frequency10sDetailedTimeLineGenerator(DateTime actualStartTime)
        {
            _startTime = actualStartTime;
        }

        public DateTime[] GetTimeLine(int count)
        {
            DateTime[] timeline = new DateTime[count];

            for (int i = 0; i < count; i++)
            {
                // Sample 3 lands 30 seconds after the start; a count of zero gives an empty array.
                timeline[i] = _startTime.AddSeconds(10 * i);
            }
            return timeline;
        }
    }
}
