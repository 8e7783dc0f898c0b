// Stand-in for Itenso.TimePeriod.ITimePeriod: a span between two moments.
using System;

namespace Itenso.TimePeriod
{
    public interface ITimePeriod
    {
        DateTime Start { get; }

        DateTime End { get; }

        TimeSpan Duration { get; }
    }
}
