/*
 * Holds a harmonic channel, an optional interharmonic channel and the first harmonic as a vector
 * value, all fixed at construction; the properties return only what the constructor stored.
 */
using System.ComponentModel;
using System.Diagnostics;
using Elsalix.PowerView.PQ;

namespace Elsalix.PowerView.Instrument
{
    public class HarmonicCalculation
    {
        private readonly PQChannel harmonicChannel;

        private readonly PQChannel interHarmonicChannel;

        private readonly VectorValue firstHarmonic;

        /// <summary>
        /// Stores all three arguments as given, without null checks.
        /// </summary>
        [DebuggerStepThrough]
        public HarmonicCalculation(PQChannel harmonicChannel, PQChannel iHarmonicChannel, VectorValue vector)
        {
            this.harmonicChannel = harmonicChannel;
            interHarmonicChannel = iHarmonicChannel;
            firstHarmonic = vector;
        }

        [DebuggerStepThrough]
        public HarmonicCalculation(PQChannel harmonicChannel, VectorValue vector)
        {
            this.harmonicChannel = harmonicChannel;
            firstHarmonic = vector;
        }

        [Description("Indicates the channel containing a list of harmonics.")]
        public PQChannel HarmonicChannel
        {
            [DebuggerStepThrough]
            get { return harmonicChannel; }
        }

        [Description("Indicates the channel containing a list of interharmonics.")]
        public PQChannel InterHarmonicChannel
        {
            [DebuggerStepThrough]
            get { return interHarmonicChannel; }
        }

        [Description("Indicates the 1st harmonic complex value.")]
        public VectorValue FirstHarmonic
        {
            [DebuggerStepThrough]
            get { return firstHarmonic; }
        }
    }
}
