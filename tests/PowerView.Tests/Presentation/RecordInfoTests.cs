using System.Linq;
using Elsalix.PowerView.PQ;
using Elsalix.PowerView.Presentation;
using PowerView.Tests.PQ;
using Xunit;
using RecordInfo = Elsalix.PowerView.Presentation.RecordInfo.RecordInfo;

namespace PowerView.Tests.Presentation
{
    /// <summary>
    /// The record info sheet (record analyzer's info tab) built from a record.
    /// </summary>
    public class RecordInfoTests
    {
        [Fact]
        public void TheInfoSheetListsTheRecordsTimesAndSettings()
        {
            Localization.CurrentCulture = System.Globalization.CultureInfo.InvariantCulture;
            var record = PQTestRecords.Create(6, i => 230f, i => 50f);

            var info = RecordInfo.From(record);

            var values = info.InfoGroups.SelectMany(g => g.InfoItems).Select(i => i.Value).ToList();
            Assert.True(info.InfoGroups.Count() > 1);
            Assert.Contains("1 h 0 min 0 s (6 intervals of 10 min 0 s)", values);
            Assert.Contains(Localization.GetValueWithUnit(50.0, Elsalix.PowerView.PQ.Unit.Hertz), values);
        }

        [Fact]
        public void AnInrushRecordTriggeredOnVoltageShowsItsLevelFromItsOnlyVoltageRatio()
        {
            Localization.CurrentCulture = System.Globalization.CultureInfo.InvariantCulture;
            var record = PQTestRecords.Create(6, i => 230f, i => 50f);
            record.PQRecordProperties.SubType = RecordSubType.Inrush;
            record.PQRecordProperties.ActualSettingsUsed.InrushTriggerSources.Add(new QuantityInfo(QuantityType.Voltage, PhaseType.Phase, 1));
            record.PQRecordProperties.ActualSettingsUsed.InrushTriggerLevel = 150;

            var values = RecordInfo.From(record).InfoGroups.SelectMany(g => g.InfoItems).Select(i => i.Value);

            // 150 % of the ratio 1 x 230 V range.
            Assert.Contains(values, v => v.EndsWith("= " + Localization.GetValueWithUnitScaled(345.0, Unit.Volts)));
        }
    }
}
