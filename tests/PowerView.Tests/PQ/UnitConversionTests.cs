/*
 * Checks how PQConversion maps unit prefixes to ratios and back, and how it maps quantity types to
 * their unit, sign and qualifier. It then runs two record passes: UnitPrefixCalculator rescaling a
 * channel to a prefix, and NetPowerCalculator combining positive and negative total active power.
 */
using System.Linq;
using Elsalix.PowerView.PQ;
using Elsalix.PowerView.PQ.Calculator.MeasurementCalculator.NetPower;
using Xunit;

namespace PowerView.Tests.PQ
{
    public class UnitConversionTests
    {
        [Fact]
        public void PrefixesMapToRatiosAndBack()
        {
            Assert.Equal(1000.0, PQConversion.GetRatioFromUnitPrefix(UnitPrefix.Kilo));
            // 0.001 has no exact double form, so it is compared to 12 decimal places.
            Assert.Equal(0.001, UnitPrefix.Milli.GetRatioFromUnitPrefix(), 12);
            Assert.Equal(UnitPrefix.Mega, PQConversion.GetUnitPrefixFromRatio(1e6));
            // 25000, which lies between kilo and mega, maps to Kilo.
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
            // Voltages of 20000 to 20002 V put the voltage channel, index 0 from PQTestRecords, on
            // the Kilo scale, so 20000 becomes 20.0.
            var rec = PQTestRecords.Create(3, i => 20000f + i, i => 50f);

            new UnitPrefixCalculator().Process(rec);

            var voltage = rec.PQRecord.PQChannels[0].PQMeasurements[0];
            Assert.Equal(UnitPrefix.Kilo, voltage.UnitInfo.UnitPrefix);
            Assert.Equal(20.0f, voltage.AsArray[0], 3);
        }

        [Fact]
        public void NetActivePowerOfTotalsWithDifferentPrefixesIsTakenOnOneScale()
        {
            // 2 kW taken in and 500 W given back make 1.5 kW.
            var rec = PQTestRecords.Create(3, i => 230f, i => 50f);
            // One channel is in kilowatts and the other in plain watts. The calculator must bring
            // 500 W to 0.5 kW before subtracting, giving 2 - 0.5 = 1.5.
            rec.PQRecord.AddChannel(new PQChannel(new QuantityInfo(QuantityType.ActivePowerPositive, PhaseType.Totals, 0),
                new PQMeasurement(IntervalType.RmsAvg, new UnitInfo(Unit.Watts, UnitPrefix.Kilo), new[] { 2f, 2f, 2f })));
            rec.PQRecord.AddChannel(new PQChannel(new QuantityInfo(QuantityType.ActivePowerNegative, PhaseType.Totals, 0),
                new PQMeasurement(IntervalType.RmsAvg, new UnitInfo(Unit.Watts), new[] { 500f, 500f, 500f })));

            new NetPowerCalculator().Process(rec);

            // The result appears as one new ActivePowerSumPositive measurement; Single fails if
            // there are none or several.
            var net = rec.PQRecord.GetMeasurements(x => x.QuantityInfo.QuantityType == QuantityType.ActivePowerSumPositive).Single();
            Assert.Equal(UnitPrefix.Kilo, net.UnitInfo.UnitPrefix);
            Assert.Equal(1.5f, net.AsArray[0], 3);
        }
    }
}
