/*
 * Registers the PQ100 post-processing steps with Add in a fixed sequence, opening with the base
 * pre-cleanup and closing with the base post-cleanup.
 */
namespace Elsalix.PowerView.Instrument
{
    internal class PQ100PostProcessing : PostProcessActions
    {
        public PQ100PostProcessing(BaseScaling scaling)
        {
            Add(new BasePreCleanup());
            Add(new PQ100HarmonicTrendChannels());
            Add(new PQ100FixTimeIntervals());
            Add(new PQ100LineValues());
            Add(new PQ100Harmonics());
            Add(new PQ100Symmetry());
            // The RMS step is the only one given the scaling.
            Add(new PQ100RmsValues(scaling));
            Add(new PQ100Events());
            Add(new PQ100Energy());
            Add(new PQ100Temperature());
            Add(new BasePostCleanup());
        }
    }
}
