/*
 * Builds the post-processing step run on parsed power quality data for a given profile. Each
 * nested class implements IPostProcess, and the factory returns a new instance per call. The
 * Limited and Brisatec steps run the percentage harmonics step before doing their own work. The
 * dependent calculators run in a fixed order: TDD, universal power factor, then energy quadrant.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Elsalix.PQ.Calculator;
using Elsalix.PowerView.PQ;
using Elsalix.PowerView.Presentation;
using Elsalix.PowerView.V3.Common.ScalarProcessors.Filters;

namespace Elsalix.PowerView.V3.Common.Base
{
    /// <summary>
    /// Picks the post-processing applied to parsed data by measurement profile; any profile other
    /// than Limited and Brisatec gets the dependent calculators only.
    /// </summary>
    public class PQDataPostProcessFactory : IPQDataPostProcessFactory
    {
        /// <summary>
        /// Runs harmonics percentages first, then the same dependent calculators as the default
        /// step, in that order.
        /// </summary>
        private sealed class LimitedPostProcess : IPostProcess
        {
            public void Process(PQData pqData)
            {
                harmonicsPostProcess.Process(pqData);
                dummyPostProcess.Process(pqData);
            }

            public void Process(PQDataSingleRecord rec)
            {
                throw new NotImplementedException();
            }

            private readonly PercentageHarmonicsPostProcess harmonicsPostProcess = new PercentageHarmonicsPostProcess();
            private readonly DummyPostProcess dummyPostProcess = new DummyPostProcess();
        }

        /// <summary>
        /// Each Process call creates new calculator objects, so no calculator state carries over
        /// between calls.
        /// </summary>
        private sealed class DummyPostProcess : IPostProcess
        {
            public void Process(PQData pqData)
            {
                new TddCalculator().PostProcess(pqData);
                new DependentUniversalPowerFactorCalculator().PostProcess(pqData);
                new DependentEnergyQuadrantCalculator().PostProcess(pqData);
            }

            public void Process(PQDataSingleRecord rec)
            {
                throw new NotImplementedException();
            }
        }

        /// <summary>
        /// Runs harmonics percentages, then removes the measurements the Brisatec profile rules
        /// mark; the dependent calculators are not run for this profile.
        /// </summary>
        private sealed class BrisatecPostProcess : IPostProcess
        {
            public void Process(PQData pqData)
            {
                harmonicsPostProcess.Process(pqData);

                var profileBasedDependencies = new ProfileBasedDependencies(ProfileEnum.Brisatec);
                // Only the first record is filtered, so PQDataRecords must hold at least one
                // record. Both loops walk ToList copies, which lets the code remove measurements
                // and channels from the live collections without breaking the enumeration.
                foreach (var channel in pqData.PQDataRecords[0].PQRecord.PQChannels.ToList())
                {
                    var measurements = channel.PQMeasurements;
                    var orderedMeasurements = measurements;
                    foreach (var measurement in orderedMeasurements.ToList())
                    {
                        if (profileBasedDependencies.MeasurementToRemove(measurement.QuantityInfo, measurement.IntervalType))
                        {
                            measurements.Remove(measurement);
                        }

                        // A channel is dropped as soon as its last measurement is removed; a
                        // channel that had no measurements to start with never enters the inner
                        // loop and is kept.
                        if (measurements.Count == 0)
                        {
                            pqData.PQDataRecords[0].PQRecord.PQChannels.Remove(channel);
                        }
                    }
                }
            }

            public void Process(PQDataSingleRecord rec)
            {
                throw new NotImplementedException();
            }

            private readonly PercentageHarmonicsPostProcess harmonicsPostProcess = new PercentageHarmonicsPostProcess();
        }

        private sealed class PercentageHarmonicsPostProcess : IPostProcess
        {
            public void Process(PQData pqData)
            {
                // Voltage harmonics are handled before current harmonics, each by its own
                // calculator.
                new HarmonicsCalculator(QuantityType.VoltageHarmonic).PostProcess(pqData);
                new HarmonicsCalculator(QuantityType.CurrentHarmonic).PostProcess(pqData);
            }

            public void Process(PQDataSingleRecord rec)
            {
                throw new NotImplementedException();
            }
        }

        /// <summary>
        /// Each call returns a new step object, so callers never share one.
        /// </summary>
        public IPostProcess GetPostProcess(ProfileEnum profileEnumExtensions)
        {
            switch (profileEnumExtensions)
            {
                case ProfileEnum.Limited:
                    return new LimitedPostProcess();
                case ProfileEnum.Brisatec:
                    return new BrisatecPostProcess();
                default:
                    return new DummyPostProcess();
            }
        }
    }
}
