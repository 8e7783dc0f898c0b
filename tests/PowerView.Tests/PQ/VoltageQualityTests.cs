/*
 * Runs small synthetic records through the power-quality calculators and checks the verdict for
 * each standard. Each test builds a record with known voltage and frequency values through
 * PQTestRecords.Create and analyses it with Analyse: the default criteria for the standard, a
 * full-interval provider and then VoltageQualityCalculator. It then filters the results by
 * quantity type and asserts pass, fail or interval counts. The last test supplies its own two
 * criteria and calls CurrentQualityCalculator directly, because Analyse only knows the default
 * criteria.
 */
using System.Linq;
using Elsalix.PowerView.PQ;
using Xunit;

namespace PowerView.Tests.PQ
{
    public class VoltageQualityTests
    {
        /// <summary>
        /// One criteria provider feeds both the intervals provider and the calculator, so intervals
        /// are cut and judged against the same criteria. includeFlaggedData passes straight through
        /// to FullIntervalsProvider and decides whether flagged intervals reach the calculator.
        /// </summary>
        private static IPQAnalysisResults Analyse(PQDataSingleRecord rec, PQStandard standard, ITargetPhaseType targetPhaseType, bool includeFlaggedData = true)
        {
            var criteria = CriteriaProviderFactory.CreateDefaultCriteriaProvider(standard, rec);
            var intervals = new FullIntervalsProvider(rec, criteria, new DefaultFlagIntervalChecker(), targetPhaseType, includeFlaggedData);
            return new VoltageQualityCalculator(intervals, criteria, new IgnorableCriteriaProvider().GetCriteria()).CalculateResults();
        }

        [Fact]
        public void En50160PassesNominalVoltageAndFailsHighFrequency()
        {
            // 144 intervals: voltage cycles through 228, 229, 230, 231 and 232 V by i % 5, while
            // frequency stays at 52.5 Hz throughout.
            var rec = PQTestRecords.Create(144, i => 228f + (i % 5), i => 52.5f);

            var results = Analyse(rec, PQStandard.EN50160, new En50160TargetPhaseType(rec)).Results;

            var voltage = results.Where(r => r.QuantityInfo.QuantityType == QuantityType.Voltage).ToList();
            var frequency = results.Where(r => r.QuantityInfo.QuantityType == QuantityType.Frequency).ToList();
            Assert.NotEmpty(voltage);
            Assert.All(voltage, r => Assert.True(r.Passed));
            Assert.NotEmpty(frequency);
            // Contains needs only one failing frequency result with intervals outside its limits,
            // so another frequency criterion passing does not break the test.
            Assert.Contains(frequency, r => !r.Passed && r.NumberOfIntervalsOutsideLimits > 0);
        }

        [Fact]
        public void GostFrequencyFailsNarrowLimitButPassesWideOne()
        {
            var rec = PQTestRecords.Create(144, i => 230f, i => 50.3f);

            var frequency = Analyse(rec, PQStandard.GOST_P_54149_2010, new TargetPhaseType(rec)).Results
                .Where(r => r.QuantityInfo.QuantityType == QuantityType.Frequency).ToList();

            // 50.3 Hz is 0.3 Hz off 50 Hz, beyond 0.2 but within 0.4. Single throws unless exactly
            // one frequency criterion has each threshold, and the double is matched with ==, so it
            // must equal the literal exactly.
            Assert.False(frequency.Single(r => r.PQCriteria.MaxThreshold == 0.2).Passed);
            Assert.True(frequency.Single(r => r.PQCriteria.MaxThreshold == 0.4).Passed);
        }

        /// <summary>
        /// A V3 record's 10 s frequency intervals (RmsAvgOn, on their own 10 s stamps, one flag per value) are what the
        /// EN 50160 frequency criteria judge; with flagged data left out, a flagged 10 s value no longer counts.
        /// </summary>
        [Fact]
        public void V3TenSecondFrequencyIsJudgedWithoutItsFlaggedValuesWhenFlaggedDataIsLeftOut()
        {
            // Six 10-minute intervals make one hour, which the 360 ten-second values below cover
            // exactly: 360 × 10 s = 3600 s.
            var rec = PQTestRecords.Create(6, i => 230f, i => 50f, Family.PowerPV);
            // Only value 130 leaves 50 Hz, and the flag array marks that same index with a nonzero
            // flag, so the one outlier is also the one flagged value.
            var values = Enumerable.Range(0, 360).Select(i => i == 130 ? 53f : 50f).ToArray();
            var flags = Enumerable.Range(0, 360).Select(i => i == 130 ? 32 : 0).ToArray();
            // The range starts at 1, so stamps run from 10 s to 3600 s after the record start, one
            // per value.
            var stamps = Enumerable.Range(1, 360).Select(i => PQTestRecords.Start.AddSeconds(10 * i)).ToArray();
            var channel = new PQChannel(new QuantityInfo(QuantityType.Frequency, PhaseType.Totals), new PQMeasurement(IntervalType.RmsAvgOn, Unit.Hertz, values, flags, stamps));
            // The same channel instance is stored as the record's 10 s frequency data and also
            // added to its channel list.
            rec.PQRecord.PQVoltageQualityData.Frequency10sIntervals = channel;
            rec.PQRecord.AddChannel(channel);

            var included = Analyse(rec, PQStandard.EN50160, new En50160TargetPhaseType(rec)).Results.Where(r => r.QuantityInfo.QuantityType == QuantityType.Frequency).ToList();
            var leftOut = Analyse(rec, PQStandard.EN50160, new En50160TargetPhaseType(rec), false).Results.Where(r => r.QuantityInfo.QuantityType == QuantityType.Frequency).ToList();

            Assert.NotEmpty(included);
            Assert.All(included, r => Assert.Equal(360, r.AllDeltas.Length));
            Assert.Contains(included, r => !r.Passed);
            Assert.NotEmpty(leftOut);
            // 359 is 360 minus the single flagged value; without the 53 Hz outlier every frequency
            // result passes.
            Assert.All(leftOut, r => Assert.Equal(359, r.AllDeltas.Length));
            Assert.All(leftOut, r => Assert.True(r.Passed));
        }

        /// <summary>
        /// The EVMENO 15-minute frequency may stray 0.6 % either way from the nominal 50 Hz: at 50.1 Hz (+0.2 %) no
        /// interval is outside its limits.
        /// </summary>
        [Fact]
        public void EvmenoFifteenMinuteFrequencyWithinItsBandPasses()
        {
            var rec = PQTestRecords.Create(144, i => 230f, i => 50f);
            // Adds a 144-value channel at a constant 50.1 Hz beside the frequency channel that
            // Create already gives the record.
            rec.PQRecord.AddChannel(new PQChannel(new QuantityInfo(QuantityType.Frequency15MinOver10sDetailed, PhaseType.Totals, 0),
                new PQMeasurement(IntervalType.RmsAvg, Unit.Hertz, Enumerable.Repeat(50.1f, 144).ToArray())));

            var result = Analyse(rec, PQStandard.EVMENO, new TargetPhaseType(rec)).Results
                .Single(r => r.QuantityInfo.QuantityType == QuantityType.Frequency15MinOver10sDetailed);

            // A 0.6 % band around 50 Hz spans 49.7 to 50.3 Hz, so all 144 values of 50.1 Hz fall
            // inside it.
            Assert.Equal(0, result.NumberOfIntervalsOutsideLimits);
            Assert.True(result.Passed);
        }

        /// <summary>
        /// The GB report's current quality check weighs each side by its own limit: against +10 % and -5 % of 230 V, a
        /// drop to 218 V (-5.2 %) fails although the rise to 250 V (+8.7 %) is the larger one; a limit with no lower
        /// side (THD up to 8 %) is judged on its rise.
        /// </summary>
        [Fact]
        public void CurrentQualityJudgesEachSideAgainstItsOwnLimit()
        {
            // Four intervals of 230, 250, 218 and 230 V at 50 Hz; the THD channel below never
            // exceeds 3 %.
            var rec = PQTestRecords.Create(4, i => new[] { 230f, 250f, 218f, 230f }[i], i => 50f);
            rec.PQRecord.AddChannel(new PQChannel(new QuantityInfo(QuantityType.VoltageTHD, PhaseType.Phase, 1),
                new PQMeasurement(IntervalType.THDpercAvg, Unit.Percent, new[] { 2f, 3f, 2f, 3f })));
            // These two criteria replace the defaults, and the asserts below expect exactly one
            // result for each quantity.
            var criteria = new ListCriteriaProvider(PQStandard.STANDARD_GB_T, CriteriaProviderFactory.GetAnalysisSettingsForRecord(rec), new[]
            {
                new PQCriteria(new QuantityInfo(QuantityType.Voltage, PhaseType.Undefined, 0, IntervalType.RmsAvg), new UnitInfo(Unit.Percent), 230, -5, 10, 100),
                new PQCriteria(new QuantityInfo(QuantityType.VoltageTHD, PhaseType.Undefined, 0, IntervalType.THDpercAvg), new UnitInfo(Unit.Percent), 0, 0, 8, 100)
            });
            var intervals = new FullIntervalsProvider(rec, criteria, new DefaultFlagIntervalChecker(), new TargetPhaseType(rec), true);

            var results = new CurrentQualityCalculator(intervals, criteria).CalculateResults().Results;

            // 218 V lies 0.2 points past the -5 % side, while 250 V stays 1.3 points inside the
            // +10 % side.
            Assert.False(results.Single(r => r.QuantityInfo.QuantityType == QuantityType.Voltage).Passed);
            Assert.True(results.Single(r => r.QuantityInfo.QuantityType == QuantityType.VoltageTHD).Passed);
        }
    }
}
