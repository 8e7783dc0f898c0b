using System;
using System.Linq;
using Elsalix.PowerView.PQ;
using Elsalix.PowerView.Reporting.Common;
using Itenso.TimePeriod;
using Xunit;

namespace PowerView.Tests.Reporting
{
    /// <summary>
    /// The event splitter that cuts a record's events to the pieces the mean-measurement and report
    /// splits produce.
    /// </summary>
    public class EventSplitterTests
    {
        private static readonly DateTime T0 = new DateTime(2024, 3, 4, 0, 0, 0);

        private static PQEvent Event(int fromMinute, int toMinute)
        {
            return new PQEvent(EventType.Dip) { StartTime = T0.AddMinutes(fromMinute), EndTime = T0.AddMinutes(toMinute) };
        }

        [Fact]
        public void EventsAreClippedToTheBoundsAndThoseOutsideOrOnlyTouchingAreDropped()
        {
            var overlapping = Event(0, 60);
            var touching = Event(120, 180);
            var outside = Event(200, 210);
            var bounds = new TimeRange(T0.AddMinutes(40), T0.AddMinutes(120));

            var events = new PQEventSplitter(new DummyEventConverter()).GetEvents(new[] { overlapping, touching, outside }, bounds).ToList();

            var clipped = Assert.Single(events);
            Assert.Equal(T0.AddMinutes(40), clipped.StartTime);
            Assert.Equal(T0.AddMinutes(60), clipped.EndTime);
            // The input keeps its times.
            Assert.Equal(T0, overlapping.StartTime);
        }

        [Fact]
        public void SubEventsOfAClippedEventAreClippedToTheBoundsAsWell()
        {
            var parent = Event(0, 60);
            parent.AddSubEvent(Event(0, 20));
            parent.AddSubEvent(Event(30, 60));
            var bounds = new TimeRange(T0.AddMinutes(40), T0.AddMinutes(120));

            var clipped = Assert.Single(new PQEventSplitter(new DummyEventConverter()).GetEvents(new[] { parent }, bounds).ToList());

            // The sub-event before the bounds is dropped and the other one cut at their start, so the
            // event keeps its clipped start.
            Assert.Equal(T0.AddMinutes(40), clipped.StartTime);
            var subEvent = Assert.Single(clipped.SubEvents);
            Assert.Equal(T0.AddMinutes(40), subEvent.StartTime);
            Assert.Equal(T0.AddMinutes(60), subEvent.EndTime);
        }
    }
}
