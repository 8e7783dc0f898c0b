using Elsalix.PowerView.PQ;
using Xunit;

namespace PowerView.Tests.PQ
{
    public class UnitConversionTests
    {
        [Fact]
        public void PrefixesMapToRatiosAndBack()
        {
            Assert.Equal(1000.0, PQConversion.GetRatioFromUnitPrefix(UnitPrefix.Kilo));
            Assert.Equal(0.001, UnitPrefix.Milli.GetRatioFromUnitPrefix(), 12);
            Assert.Equal(UnitPrefix.Mega, PQConversion.GetUnitPrefixFromRatio(1e6));
            Assert.Equal(UnitPrefix.Kilo, PQConversion.GetUnitPrefixFromRatio(25000));
            Assert.Equal(UnitPrefix.None, PQConversion.GetUnitPrefixFromRatio(0));
        }

        [Fact]
        public void QuantityTypesGiveUnitSignAndBaseType()
        {
            Assert.Equal(Unit.Volts, PQConversion.GetDefaultUnit(QuantityType.Voltage));
            Assert.Equal(Unit.VArHours, PQConversion.GetDefaultUnit(QuantityType.ReactiveEnergyInductivePositive));
            Assert.Equal(Unit.Percent, PQConversion.GetDefaultUnit(QuantityType.VoltageTHD));
            Assert.Equal(QuantitySign.Negative, PQConversion.GetQuantitySign(QuantityType.ActivePowerNegative));
            Assert.Equal(QuantitySign.Unknown, PQConversion.GetQuantitySign(QuantityType.VoltageSymmetryPositive));
            Assert.Equal(Qualifier.Capacitive, PQConversion.GetQualifier(QuantityType.PowerFactorCapacitivePositive));
            Assert.Equal(QuantityType.ReactivePower, PQConversion.GetQuantityTypeWithoutQualifierAndSign(QuantityType.ReactivePowerInductivePositive));
        }

        [Fact]
        public void RecordValuesAreRescaledToACommonPrefix()
        {
            var rec = PQTestRecords.Create(3, i => 20000f + i, i => 50f);

            new UnitPrefixCalculator().Process(rec);

            var voltage = rec.PQRecord.PQChannels[0].PQMeasurements[0];
            Assert.Equal(UnitPrefix.Kilo, voltage.UnitInfo.UnitPrefix);
            Assert.Equal(20.0f, voltage.AsArray[0], 3);
        }
    }
}
