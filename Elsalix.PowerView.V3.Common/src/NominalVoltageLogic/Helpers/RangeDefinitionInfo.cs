/*
 * Describes one value range: inclusive bounds in a unit prefix, plus the number of decimal places
 * a value is rounded to before it is compared.
 */
using Elsalix.PowerView.PQ;

namespace Elsalix.PowerView.V3.Common.NominalVoltageLogic.Helpers
{
    public class RangeDefinitionInfo
    {
        /// <summary>
        /// Shared instance returned when no range matches. With no Equals override, callers can
        /// only test for it by reference.
        /// </summary>
        public static readonly RangeDefinitionInfo EmptyRange = new RangeDefinitionInfo(0, 0, UnitPrefix.None, 0);

        public RangeDefinitionInfo(float start, int decimalPlaces, UnitPrefix prefix, float end)
        {
            Start = start;
            End = end;
            DecimalPlaces = decimalPlaces;
            Prefix = prefix;
        }

        public float Start { get; private set; }
        public float End { get; private set; }
        public int DecimalPlaces { get; private set; }
        public UnitPrefix Prefix { get; private set; }
    }
}
