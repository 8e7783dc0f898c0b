using System;
using System.Collections.Generic;
using System.Data;
using System.Threading.Tasks;
using System.Windows.Forms;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraEditors.Repository;
using Elsalix.PowerView.Common;
using Elsalix.PowerView.PQ;
using Elsalix.PowerView.Reporting.Common;
using Elsalix.PowerView.Reporting.Evmeno.Intro;
using Stimulsoft.Report;

namespace Elsalix.PowerView.Reporting.Evmeno
{
    /// <summary>
    /// Window of the Evmeno report that Analyzer's Evmeno command opens for the averaged record: the report
    /// (EvmenoReportGenerator) beside its report criteria, whose changes build it again, the button that
    /// edits the record's analysis criteria (repositoryItemButtonEdit1, handled by the command) and the
    /// 10-minute and 15-minute tables of the record's custom tabular views. The report is built when the
    /// record is set, so the voltage results are there for the command at once.
    /// </summary>
    public class EvmenoForm1 : ReportForm
    {
        public readonly RepositoryItemButtonEdit repositoryItemButtonEdit1;
        private readonly EvmenoReportGenerator _generator;
        private readonly PropertyGrid _criteriaGrid = new PropertyGrid { Dock = DockStyle.Fill };
        private readonly DataGridView _grid10 = new DataGridView { Dock = DockStyle.Fill, ReadOnly = true };
        private readonly DataGridView _grid15 = new DataGridView { Dock = DockStyle.Fill, ReadOnly = true };
        private PQDataSingleRecord _record;
        private ReportCriteria _criteria;
        private StiReport _built;

        public EvmenoForm1() : this(new EvmenoReportGenerator())
        {
        }

        private EvmenoForm1(EvmenoReportGenerator generator) : base(null, null, generator, true)
        {
            _generator = generator;
            Text = "Evmeno";
            var criteriaEdit = new ButtonEdit { Dock = DockStyle.Top, Text = PQStandard.EVMENO.ToString() };
            repositoryItemButtonEdit1 = criteriaEdit.Properties;
            repositoryItemButtonEdit1.TextEditStyle = TextEditStyles.DisableTextEditor;
            repositoryItemButtonEdit1.Buttons.Add(new EditorButton());
            _criteriaGrid.PropertyValueChanged += async (s, e) => await CreateReportAsync();

            var tabs = new TabControl { Dock = DockStyle.Right, Width = 380 };
            var criteriaPage = new TabPage("Criteria");
            criteriaPage.Controls.Add(_criteriaGrid);
            criteriaPage.Controls.Add(criteriaEdit);
            var page10 = new TabPage("10 min");
            page10.Controls.Add(_grid10);
            var page15 = new TabPage("15 min");
            page15.Controls.Add(_grid15);
            tabs.TabPages.AddRange(new[] { criteriaPage, page10, page15 });
            Controls.Add(tabs);
        }

        public DataTable setGridView10 { set { _grid10.DataSource = value; } }

        public DataTable setGridView15 { set { _grid15.DataSource = value; } }

        /// <summary>
        /// The voltage results of the report's voltage page, one per phase.
        /// </summary>
        public IEnumerable<PQCriteriaResult> VoltageCriteriaResults => _generator.VoltageCriteriaResults;

        public ReportCriteria Criteria => _criteria;

        /// <summary>
        /// Takes the record under the default report criteria of its nominal voltage and frequency and
        /// builds its report; a failure is logged and reported once the window is shown.
        /// </summary>
        public void SetRecord(PQDataSingleRecord record)
        {
            _record = record;
            _criteria = EvmenoReportGenerator.GetDefaultCriteria(record);
            _criteriaGrid.SelectedObject = _criteria;
            try
            {
                _built = _generator.CreateReport(record, _criteria);
            }
            catch (Exception ex)
            {
                Log.WriteException(this, "Report creation failed", ex);
            }
        }

        protected override Task<StiReport> GetReportFinalAsync()
        {
            var built = _built;
            _built = null;
            return built != null ? Task.FromResult(built) : Task.Run(() => _generator.CreateReport(_record, _criteria));
        }
    }
}
