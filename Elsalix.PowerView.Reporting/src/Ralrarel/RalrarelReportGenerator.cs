/*
 * Builds the RALRAREL report on a background task: the main record is split at its own interval
 * length over the settings' time range, using channels chosen by energy direction, then a
 * localized template is loaded and filled by the main page, results and charts generators in that
 * order. One measurement is computed from the split record and shared by the results and charts
 * steps, so both work from the same numbers.
 */
using System;
using System.Threading.Tasks;
using Elsalix.PowerView.PQ;
using Elsalix.PowerView.Reporting.Common;
using Elsalix.PowerView.Reporting.Common.Interfaces;
using Elsalix.PowerView.Reporting.Custom;
using Elsalix.PowerView.Reporting.Ralrarel.Characteristics;
using Elsalix.PowerView.Reporting.Ralrarel.Pages;
using Elsalix.PowerView.Reporting.Ralrarel.Resources;
using Stimulsoft.Report;
using Elsalix.PowerView.Presentation;

namespace Elsalix.PowerView.Reporting.Ralrarel
{
    public class RalrarelReportGenerator : IReportGenerator
    {
        private StiReport CreateReport(IReportRecordProvider recordProvider, object settings)
        {
            // Settings must be a RalrarelReportSettings; any other object makes this cast throw
            // InvalidCastException.
            var castSettings = (RalrarelReportSettings)settings;

            var mainRecord = recordProvider.GetMainRecord();

            var recordSplitter = new CustomRecordSplitterFactory(new RalrarelAplicableChannels(castSettings.EnergyDirection))
                .Get<object>(new DummySplitRecordSettings());

            // The interval duration is in seconds, so a stored value of 600 splits into 10-minute
            // intervals.
            var splittedRecord = recordSplitter.GetRecord(mainRecord, TimeSpan.FromSeconds(mainRecord.PQRecordProperties.ActualSettingsUsed.IntervalDuration), castSettings.GetTimeRange());

            var report = ReportUtil.LoadReportFrom(PQStandard.RALRAREL, new RALRARELGlobalizationManager(RALRARELResources.ResourceManager.BaseName, Localization.CurrentCulture));

            var characteristicsTester = new CharacteristicsTester(new PowerCharacteristicsTester(), new VoltageCharacteristicsTester());
            var reactivePowerCharacteristicsProvider = new ReactivePowerCharacteristicsTesterProvider();
            // The tester is picked from the characteristics value already derived in the settings.
            var reactivePowerCharacteristics = reactivePowerCharacteristicsProvider.GetSpecificTester(castSettings.ReactivePowerCharacteristics);

            var mainPageGenerator = new MainPageGenerator(castSettings);
            mainPageGenerator.Generate(report);

            var measurement = new UemMeasurementCalculator(splittedRecord).GetMeasurement();

            var resultsGenerator = new ResultsGenerator(reactivePowerCharacteristics, characteristicsTester, castSettings, splittedRecord, measurement);
            resultsGenerator.Generate(report);

            var chartsGenerator = new ChartsGenerator(splittedRecord, measurement, castSettings);
            chartsGenerator.Generate(report);

            return report;
        }

        public Task<StiReport> CreateReportAsync(IReportRecordProvider recordProvider, object settings)
        {
            // CreateReport runs on the thread pool; an exception thrown there surfaces when the
            // returned task is awaited.
            return Task.Run(() => CreateReport(recordProvider, settings));
        }
    }
}
