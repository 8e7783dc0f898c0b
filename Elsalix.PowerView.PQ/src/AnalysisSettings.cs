/*
 * Carries the options an analysis run reads, with a nominal voltage of 230, a nominal frequency of
 * 50 and a three-minute long-interruption threshold set by the constructor.
 */
using System;

namespace Elsalix.PowerView.PQ
{
    public class AnalysisSettings
    {
        public double NominalVoltage { get; set; }
        public double NominalFrequency { get; set; }
        public QuantityInfo SignalingInfo1 { get; set; }
        public QuantityInfo SignalingInfo2 { get; set; }
        public TimeSpan LongInterruptionTimeThreshold { get; set; }
        public bool ShouldIgnoreFlaggedIntervals { get; set; }
        public bool ShouldIgnoreInterrupts { get; set; }

        /// <summary>
        /// A system without a synchronous connection to a grid; the GOST frequency limits widen.
        /// </summary>
        public bool IsFrequencyIsolated { get; set; }
        
        /// <summary>
        /// ShouldIgnoreInterrupts and IsFrequencyIsolated are not set here and so start as false;
        /// the two signaling infos keep their type's default.
        /// </summary>
        public AnalysisSettings()
        {
            NominalVoltage = 230;
            NominalFrequency = 50;
            LongInterruptionTimeThreshold = TimeSpan.FromMinutes(3);
            ShouldIgnoreFlaggedIntervals = false;
        }
    }
}
