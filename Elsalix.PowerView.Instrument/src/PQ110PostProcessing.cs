/*
 * Builds the PQ110 post-processing chain from PQ100 and PQ110 steps, registered between
 * BasePreCleanup and BasePostCleanup. The given scaling reaches only the RMS step, and the
 * circular-record, temperature and trigger-position steps are added after the energy step.
 */
using Elsalix.PowerView.PQ;

namespace Elsalix.PowerView.Instrument
{
    internal class PQ110PostProcessing : PostProcessActions
    {
        public PQ110PostProcessing(BaseScaling scaling)
        {
            Add(new BasePreCleanup());
            Add(new PQ100HarmonicTrendChannels());
            Add(new PQ110FixTimeIntervals());
            Add(new PQ100LineValues());
            Add(new PQ100Harmonics());
            Add(new PQ100Symmetry());
            Add(new PQ100RmsValues(scaling));
            Add(new PQ100Events());
            Add(new PQ100Energy());

            Add(new PQ110CircularRecordCleanup());
            Add(new PQ100Temperature());
            Add(new PQ110TriggerPositionFix());

            Add(new BasePostCleanup());
        }
    }
}
