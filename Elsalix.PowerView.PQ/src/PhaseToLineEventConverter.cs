/*
 * Converts an event to its line equivalent by deep-copying it, marking the copy as Line and
 * scaling its recorded value by the square root of three.
 */
using System;

namespace Elsalix.PowerView.PQ
{
    public class PhaseToLineEventConverter : IEventConverter
    {
        public PQEvent GetConvertedEvent(PQEvent evt)
        {
            // Events already on Line are returned as the same instance and are not scaled.
            if (evt.PhaseType == PhaseType.Line)
                return evt;

            PQEvent phaseToLine = evt.GetUniqueDeepCopy();
            phaseToLine.PhaseType = PhaseType.Line;
            // Example: 230 becomes about 398.4 (230 × 1.732).
            phaseToLine.RecordedValue *= Math.Sqrt(3);
            return phaseToLine;
        }
    }
}
