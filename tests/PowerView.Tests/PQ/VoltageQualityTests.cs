using System.Linq;
using Elsalix.PowerView.PQ;
using Xunit;

namespace PowerView.Tests.PQ
{
    public class VoltageQualityTests
    {
        private static IPQAnalysisResults Analyse(PQDataSingleRecord rec, PQStandard standard, ITargetPhaseType targetPhaseType)
        {
            var criteria = CriteriaProviderFactory.CreateDefaultCriteriaProvider(standard, rec);
            var intervals = new FullIntervalsProvider(rec, criteria, new DefaultFlagIntervalChecker(), targetPhaseType);
            return new VoltageQualityCalculator(intervals, criteria, new IgnorableCriteriaProvider().GetCriteria()).CalculateResults();
        }

        [Fact]
        public void En50160PassesNominalVoltageAndFailsHighFrequency()
        {
            var rec = PQTestRecords.Create(144, i => 228f + (i % 5), i => 52.5f);

            var results = Analyse(rec, PQStandard.EN50160, new En50160TargetPhaseType(rec)).Results;

            var voltage = results.Where(r => r.QuantityInfo.QuantityType == QuantityType.Voltage).ToList();
            var frequency = results.Where(r => r.QuantityInfo.QuantityType == QuantityType.Frequency).ToList();
            Assert.NotEmpty(voltage);
            Assert.All(voltage, r => Assert.True(r.Passed));
            Assert.NotEmpty(frequency);
            Assert.Contains(frequency, r => !r.Passed && r.NumberOfIntervalsOutsideLimits > 0);
        }

        [Fact]
        public void GostFrequencyFailsNarrowLimitButPassesWideOne()
        {
            var rec = PQTestRecords.Create(144, i => 230f, i => 50.3f);

            var frequency = Analyse(rec, PQStandard.GOST_P_54149_2010, new TargetPhaseType(rec)).Results
                .Where(r => r.QuantityInfo.QuantityType == QuantityType.Frequency).ToList();

            Assert.False(frequency.Single(r => r.PQCriteria.MaxThreshold == 0.2).Passed);
            Assert.True(frequency.Single(r => r.PQCriteria.MaxThreshold == 0.4).Passed);
        }
    }
}
