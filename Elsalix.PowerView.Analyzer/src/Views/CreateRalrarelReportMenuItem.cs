using System.Drawing;
using Elsalix.PowerView.PQ;
using Elsalix.PowerView.Presentation;
using Elsalix.PowerView.Reporting.Ralrarel;
using Elsalix.PowerView.Reporting.Ralrarel.Characteristics;

namespace Elsalix.PowerView.Analyzer.Views
{
    /// <summary>
    /// Builds the Ralrarel report over the record's time span, asking for client and company first
    /// through the grid code item's click handling (its settings carry the contacts too).
    /// </summary>
    internal class CreateRalrarelReportMenuItem : CreateCodigoDeRedReportMenuItem
    {
        public CreateRalrarelReportMenuItem(ISupportTreeViewModel dataExplorer) : base(dataExplorer)
        {
        }

        protected override PQStandard ReportStandard => PQStandard.RALRAREL;

        public override Image MenuItemImage => Localization.GetSmallNodeIcon("IconRALRARELReport");

        public override string MenuItemText => Localization.GetString("MenuItemCreateRalrarelReport");

        protected override object GetSettings(PQDataSingleRecord rec)
        {
            return new RalrarelReportSettings((float)rec.PQRecordProperties.ActualSettingsUsed.NominalVoltage, new ReactivePowerCharacteristicsProvider())
            {
                ActualStartTime = rec.PQRecordProperties.ActualStartTime,
                ActualStopTime = rec.PQRecordProperties.ActualStopTime
            };
        }
    }
}
