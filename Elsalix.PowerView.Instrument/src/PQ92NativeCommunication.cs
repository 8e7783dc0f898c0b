/*
 * Builds this instrument's post-processing chain from shared base steps and instrument-specific
 * steps. The RMS and scaling classes add nothing to their bases.
 */
using Elsalix.PowerView.Connections;
using Elsalix.PowerView.Instrument;
using Microsoft.Win32.SafeHandles;

namespace Elsalix.PowerView.Instrument
{
    class PQ92PostProcessing : PostProcessActions
    {
        /// <summary>
        /// Registers ten actions in the order written, from pre-cleanup to post-cleanup. Only the
        /// RMS step receives the scaling object.
        /// </summary>
        public PQ92PostProcessing(BaseScaling scaling)
        {
            Add(new BasePreCleanup());
            Add(new PQ92HarmonicTrendChannels());
            Add(new PQ92FixTimeIntervals());
            Add(new PQ92LineValues());
            Add(new PQ92Harmonics());
            Add(new PQ92Symmetry());
            Add(new PQ92RmsValues(scaling));
            Add(new PQ92Events());
            Add(new PQ92Energy());
            Add(new BasePostCleanup());
        }
    }
    class PQ92RmsValues : BaseRmsValues
    {
        public PQ92RmsValues(BaseScaling scaling) : base(scaling)
        { }
    }
    class PQ92Scaling : BaseScaling
    {
        public PQ92Scaling()
        { }
    } 
}
