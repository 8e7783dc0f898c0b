/*
 * Declared with no access modifier, so it is internal; it exposes three lookup arrays, two of
 * QuantityType and one of PhaseType.
 */
using Elsalix.PowerView.PQ;

namespace Elsalix.PowerView.Instrument
{
    interface IQuantityLookupTables
    {
        QuantityType[] Totals { get; }
        QuantityType[] PhaseQuantity { get; }
        PhaseType[] PhaseType { get; }
    }
}
