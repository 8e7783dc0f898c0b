using Itenso.TimePeriod;
using System;
using System.Linq;

namespace Elsalix.PowerView.Reporting.Curves
{
    public class EventInfo : IEquatable<EventInfo>
    {

        /// <summary>
        /// Phase number
        /// </summary>
        public byte PhaseNo { get; set; }

        /// <summary>
        /// Recorded value. In percents
        /// </summary>
        public double RecordedValue { get; set; }

        /// <summary>
        /// Event duration in seconds
        /// </summary>
        public double DurationSeconds { get; set; }

        /// <summary>
        /// Used to store references to external objects,
        /// that are not directly related with data defined in this class.
        /// </summary>
        public object Tag { get; set; }

        /// <inheritdoc />
        public bool Equals(EventInfo other)
        {
            if (other == null)
                return false;
            if (ReferenceEquals(this, other))
                return true;

            // Doubles are compared exactly, so levels computed by different arithmetic may not
            // match. Tag takes no part in equality.
            return this.PhaseNo == other.PhaseNo &&
                this.RecordedValue == other.RecordedValue &&
                this.DurationSeconds == other.DurationSeconds;
        }

        /// <inheritdoc />
        public override bool Equals(object obj)
        {
            return Equals(obj as EventInfo);
        }

        /// <inheritdoc />
        public override int GetHashCode()
        {
            // Hashes the same three fields that Equals compares, so equal events always hash
            // alike.
            return (((unchecked(17 * 31) +
                PhaseNo) * 31 +
                RecordedValue.GetHashCode()) * 31 +
                DurationSeconds.GetHashCode());
        }

        /// <summary>
        /// Returns an instance of <see cref="EventInfo"/> created from <see cref="PQ.PQEvent"/>.
        /// </summary>
        public static EventInfo FromPQEvent(PQ.PQEvent evt, double nominalVoltage)
        {
            // For example, DurationMs 1500 gives 1.5 seconds, and a scaled value of 115 on a
            // nominal 230 gives 50 percent. A nominal voltage of zero yields infinity or NaN
            // rather than an exception.
            var ret = new EventInfo
            {
                DurationSeconds = evt.DurationMs / 1000.0,
                PhaseNo = evt.PhaseNo,
                RecordedValue = evt.ScaledRecordedValue / nominalVoltage * 100.0,
                Tag = evt
            };

            return ret;
        }

    }
}
