/*
 * Puts the Chinese GB report together from results already computed. The criteria results give the
 * record, its channels and wiring, the analysis results and the criteria list. These feed the
 * three page row generators whose rows, with the variables, make up the returned generator.
 */
using System.Linq;
using Elsalix.PowerView.PQ;
using Elsalix.PowerView.Reporting.PV.Chinese.Page1;
using Elsalix.PowerView.Reporting.PV.Chinese.Page3;
using Elsalix.PowerView.Reporting.PV.Chinese.Page4;

namespace Elsalix.PowerView.Reporting.PV.Chinese
{
    /// <summary>
    /// Makes the Chinese GB report of a record: the rows of its pages from the page row generators
    /// (registered as the data sources Page1, Page3 and Page4) and the record's variables.
    /// </summary>
    public class ChineseReportPreConfig
    {
        private readonly ChineseCriteriaResults _criteriaResults;
        private readonly ChineseVarCollection _variables;

        public ChineseReportPreConfig(ChineseCriteriaResults criteriaResults, ChineseVarCollection variables)
        {
            _criteriaResults = criteriaResults;
            _variables = variables;
        }

        public IReportGenerator Get()
        {
            var record = _criteriaResults.Record;
            var channels = record.PQRecord.PQChannels;
            var wiring = record.PQRecordProperties.ActualSettingsUsed.PhaseWiring;
            var criteria = _criteriaResults.CriteriaProvider.List;
            // Shared by page 1 and the second part of page 4, so both take their rows from the
            // same analysis results.
            var minMaxRowBuilder = new RowType1Builder(wiring, _criteriaResults.AnalysisResults);

            var report = new ReportGenImpl();
            report.AddBussinesObjects("Page1", new PageRowGeneratorImpl(channels, minMaxRowBuilder).Generate());
            report.AddBussinesObjects("Page3", new Page3RowGeneratorImpl(channels, new RowType3Builder(wiring, criteria)).Generate());
            // Page 4 lists the criteria rows first, then the other rows built with the record's
            // nominal voltage.
            report.AddBussinesObjects("Page4", new Page4RowGeneratorImpl(channels, criteria).Generate()
                .Concat(new Page4RowGeneratorOtherImpl(channels, minMaxRowBuilder, record.GetNominalVoltage()).Generate()));
            report.AddVariable(_variables);
            return report;
        }
    }
}
