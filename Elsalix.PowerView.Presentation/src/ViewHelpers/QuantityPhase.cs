namespace Elsalix.PowerView.Presentation.ViewHelpers
{
    /// <summary>
    /// Column slots of the phase table in ViewTransform: a value's phase number is its slot, and
    /// the average over the phases takes the last one.
    /// </summary>
    public enum QuantityPhase
    {
        N,
        L1N,
        L2N,
        L3N,
        L4N,
    }
}
