/*
 * Builds an EventMap from events placed in minutes after a fixed start and checks how it lays them
 * out as chart bars. An event nested in a longer one on the same phase splits the outer one into a
 * bar before it and a bar after it. Every bar maps back to its source event, and events on a phase
 * outside zero to three are dropped.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Elsalix.LorneDex.Controls;
using Elsalix.PowerView.Controls;
using Xunit;

namespace PowerView.Tests.Controls
{
    /// <summary>
    /// The event chart's layout of events of several types over a time range: overlapping events on
    /// a phase become non-overlapping bars that map back to their source events.
    /// </summary>
    public class EventMapTests
    {
        private static readonly DateTime T0 = new DateTime(2024, 1, 1, 10, 0, 0);

        /// <summary>
        /// The name also serves as the description, and level, minute offsets from T0 and phase go
        /// straight to EventInfo.
        /// </summary>
        private static EventInfo Event(string name, int level, int fromMin, int toMin, int phase)
        {
            return new EventInfo(name, name, level, T0.AddMinutes(fromMin), T0.AddMinutes(toMin), phase);
        }

        [Fact]
        public void AnEventInsideAnotherSplitsTheOuterOneAroundIt()
        {
            // The swell covers minutes 0..30 and the dip 10..20 on phase 1, so the swell shows as
            // 0..10 and 20..30, while the interruption on phase 2 overlaps neither.
            var swell = Event("swell", 0, 0, 30, 1);
            var dip = Event("dip", -1, 10, 20, 1);
            var otherPhase = Event("interruption", -2, 5, 6, 2);

            var map = EventMap.CreateFrom(new List<IEventInfo> { swell, dip, otherPhase });

            var bars = map.MapToChart(swell).Select(b => (b.Start, b.Stop)).ToList();
            Assert.Equal(new[] { (T0, T0.AddMinutes(10)), (T0.AddMinutes(20), T0.AddMinutes(30)) }, bars);
            Assert.Equal(new[] { dip }, map.MapToChart(dip));
            Assert.Same(swell, map.MapToActual(map.MapToChart(swell)[1]));
            Assert.Same(otherPhase, map.MapToActual(otherPhase));
            // Two swell bars, the dip and the interruption make four chart events.
            Assert.Equal(4, map.GetChartEvents().Count());
        }

        [Fact]
        public void AnEventInsideAnEarlierInnerOneGivesNoBarEndingBeforeItStarts()
        {
            // The short dip 15..18 lies inside the dip 10..20, which itself lies inside the swell,
            // so splitting must not yield a bar whose stop comes before its start.
            var swell = Event("swell", 0, 0, 30, 1);
            var dip = Event("dip", -1, 10, 20, 1);
            var shortDip = Event("short dip", -2, 15, 18, 1);

            var map = EventMap.CreateFrom(new List<IEventInfo> { swell, dip, shortDip });

            Assert.All(map.GetChartEvents(), bar => Assert.True(bar.Start <= bar.Stop, bar.Start + " > " + bar.Stop));
        }

        [Fact]
        public void EventsOutsidePhasesZeroToThreeAreDroppedAndUnknownEventsMapToEmpty()
        {
            // Phase 4 is outside the range of phases the map keeps.
            var outside = Event("swell", 0, 0, 1, 4);
            var map = EventMap.CreateFrom(new List<IEventInfo> { outside });

            Assert.Empty(map.MapToChart(outside));
            // An event the map does not hold maps to no bars and back to EventInfo.Empty.
            Assert.Same(EventInfo.Empty, map.MapToActual(outside));
        }
    }
}
