/*
 * Fills the report's first page. It registers contact variables, puts the company and client logos
 * into named image components, and registers a list of label/value rows. The rows are start and
 * stop times, energy direction, Pmax, Ucg, voltage level and reactive-power characteristic, in
 * that order. Labels come from localisation and form resources; enum values use their display
 * names.
 */
using System.Collections.Generic;
using Elsalix.PowerView.Common;
using Elsalix.PowerView.Presentation;
using Elsalix.PowerView.Reporting.Common;
using Elsalix.PowerView.Reporting.Ralrarel.Characteristics;
using Elsalix.PowerView.Reporting.Ralrarel.Resources;

namespace Elsalix.PowerView.Reporting.Ralrarel.Pages
{
    public class MainPageGenerator : IReportPageGenerator
    {
        private readonly RalrarelReportSettings _reportSettings;
        public MainPageGenerator(RalrarelReportSettings reportSettings)
        {
            _reportSettings = reportSettings;
        }

        public void Generate(Stimulsoft.Report.StiReport report)
        {
            var contactsProvider = new ReportContactsProvider(_reportSettings);
            // Contact details become report variables the template refers to by name.
            report.Register(contactsProvider.GetVariables());

            // Logos are bound by component name, so "CompanyLogo" and "ClientLogo" must exist in
            // the template.
            var reportImage = new ReportImage(report, new Elsalix.PowerView.Common.ImageProcessor());
            reportImage.AddImage(_reportSettings.CompanyLogo, "CompanyLogo");
            reportImage.AddImage(_reportSettings.ClientLogo, "ClientLogo");

            // The list order is the order of the rows handed to the report.
            var row = new List<MeasurementParameter>()
            {
                new MeasurementParameter()
                {
                    Name =Localization.GetString("Start"),
                    Value = Localization.GetLongDateTimeWithMs(_reportSettings.ActualStartTime)
                },
                new MeasurementParameter()
                {
                    Name = Localization.GetString("Stop"),
                    Value = Localization.GetLongDateTimeWithMs(_reportSettings.ActualStopTime)
                },
                new MeasurementParameter()
                {
                    Name=RalrarelFormResources.EnergyDirection,
                    Value = _reportSettings.EnergyDirection.GetDisplayName()
                },
                new MeasurementParameter()
                {
                    Name=RalrarelFormResources.PMaxKiloWatts,
                    Value = _reportSettings.Pmax.ToString("0.00")
                },
                new MeasurementParameter()
                {
                    Name=RalrarelFormResources.UCgVolts,
                    Value = _reportSettings.Ucg.ToString("0.00")
                },
                new MeasurementParameter()
                {
                    Name=RalrarelFormResources.ConnectionVoltageLevel,
                    Value = _reportSettings.VoltageLevel.GetDisplayName()
                },
                new MeasurementParameter()
                {

                    Name=RalrarelFormResources.ReactivePowerCharacteristics,
                    Value = _reportSettings.ReactivePowerCharacteristics.GetDisplayName()
                }
            };
            // Registered under the type's name; renaming MeasurementParameter changes the key the
            // template must use.
            report.Register(nameof(MeasurementParameter), row);
        }
    }
}
