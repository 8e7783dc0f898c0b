// Stand-in for Itenso.TimePeriod.TimeRange: a closed time range [Start, End] with the intersection and overlap tests the program calls.
using System;

namespace Itenso.TimePeriod
{
    public class TimeRange : ITimePeriod
    {
        private DateTime _start;
        private DateTime _end;

        /// <summary>The two moments may come in either order; the earlier one becomes the start.</summary>
        public TimeRange(DateTime start, DateTime end) : this(start, end, false)
        {
        }

        public TimeRange(DateTime start, DateTime end, bool isReadOnly)
        {
            if (end < start)
            {
                var earlier = end;
                end = start;
                start = earlier;
            }

            _start = start;
            _end = end;
            IsReadOnly = isReadOnly;
        }

        /// <summary>A negative duration counts back from the given moment.</summary>
        public TimeRange(DateTime start, TimeSpan duration) : this(start, start.Add(duration), false)
        {
        }

        public bool IsReadOnly { get; }

        /// <summary>A new start past the end moves the end with it.</summary>
        public DateTime Start
        {
            get => _start;
            set
            {
                CheckModify();
                _start = value;
                if (_end < _start)
                    _end = _start;
            }
        }

        /// <summary>A new end before the start moves the start with it.</summary>
        public DateTime End
        {
            get => _end;
            set
            {
                CheckModify();
                _end = value;
                if (_end < _start)
                    _start = _end;
            }
        }

        public TimeSpan Duration => _end - _start;

        /// <summary>True when the moment lies in the range, both ends included.</summary>
        public bool HasInside(DateTime moment)
        {
            return moment >= _start && moment <= _end;
        }

        /// <summary>True when the two ranges share at least one moment; touching ends count.</summary>
        public bool IntersectsWith(ITimePeriod other)
        {
            return _start <= other.End && other.Start <= _end;
        }

        /// <summary>True when the two ranges share more than a touching end.</summary>
        public bool OverlapsWith(ITimePeriod other)
        {
            return _start < other.End && other.Start < _end;
        }

        /// <summary>The common part of the two ranges, or null when they do not intersect.</summary>
        public TimeRange GetIntersection(ITimePeriod other)
        {
            if (!IntersectsWith(other))
                return null;
            var start = _start > other.Start ? _start : other.Start;
            var end = _end < other.End ? _end : other.End;
            return new TimeRange(start, end, IsReadOnly);
        }

        private void CheckModify()
        {
            if (IsReadOnly)
                throw new NotSupportedException("The time range is read-only.");
        }

        public override string ToString()
        {
            return _start + " - " + _end + " | " + Duration;
        }
    }
}
