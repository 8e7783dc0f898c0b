/*
 * Holds a start and an end value, each with its own UnitPrefix; only the constructors set the
 * properties.
 */
using Elsalix.PowerView.PQ;

namespace Elsalix.PowerView.V3.Common.NominalVoltageLogic.Helpers
{
    public class NominalVoltageBoundryInfo
    {
        public UnitPrefix StartPrefix { get; private set; }
        public UnitPrefix EndPrefix { get; private set; }
        public float Start { get; private set; }
        public float End { get; private set; }

        public NominalVoltageBoundryInfo(float start, UnitPrefix startPrefix, float end, UnitPrefix endPrefix)
        {
            Start = start;
            End = end;
            StartPrefix = startPrefix;
            EndPrefix = endPrefix;
        }

        /// <summary>
        /// Both prefixes become UnitPrefix.None; DefaultNominalVoltageFacade returns this form
        /// after expanding kilo values.
        /// </summary>
        public NominalVoltageBoundryInfo(float start, float end) : this(start, UnitPrefix.None, end, UnitPrefix.None) { }
    }
}
