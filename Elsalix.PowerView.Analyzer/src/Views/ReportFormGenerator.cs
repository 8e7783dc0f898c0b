using System.Windows.Forms;
using Elsalix.PowerView.PQ;
using Elsalix.PowerView.Reporting;
using Elsalix.PowerView.Reporting.EN50160;
using Elsalix.PowerView.Reporting.GOST;
using Elsalix.PowerView.Reporting.IEEE519;
using Elsalix.PowerView.Reporting.Korean;
using Elsalix.PowerView.Reporting.Korean.Korean;
using Elsalix.PowerView.Reporting.Korean.KoreanV2;
using Elsalix.PowerView.Reporting.Evmeno;

namespace Elsalix.PowerView.Analyzer.Views
{
    /// <summary>
    /// This class if responsible for creating normative-reporting forms based on provided standard.
    /// </summary>
    internal class ReportFormGenerator
    {
        /// <summary>
        /// Standard chooses which form and generator GetForm creates.
        /// </summary>
        private readonly PQStandard _standard;
        private readonly PQDataSingleRecord _rec;
        /// <summary>
        /// Null when the two-argument constructor is used; the Korean, KoreanV2, EN50160 and
        /// IEEE519 forms then receive null settings.
        /// </summary>
        private readonly object _settings;

        /// <summary>
        /// Constructor with record and standard.
        /// </summary>
        /// <param name="rec"></param>
        /// <param name="standard"></param>
        public ReportFormGenerator(PQDataSingleRecord rec,
                                  PQStandard standard)
        {
            _rec = rec;
            _standard = standard;
        }

        /// <summary>
        /// Constructor with settings and standard
        /// </summary>
        /// <param name="rec"></param>
        /// <param name="settings"></param>
        /// <param name="standard"></param>
        public ReportFormGenerator(PQDataSingleRecord rec,
                                       object settings,
                                       PQStandard standard)
        {
            _standard = standard;
            _rec = rec;
            _settings = settings;
        }

        public Form GetForm()
        {
            Form form;
            IReportGenerator reportGen;

            // Each case pairs a standard with its form and, apart from Evmeno, its report
            // generator.
            switch (_standard)
            {
                case PQStandard.Gost:
                    reportGen = new GostR54149ReportGenerator();
                    form = new GOSTForm(_rec, reportGen);
                    break;
                case PQStandard.Evmeno:
                    // Evmeno takes only the record, with no generator or settings.
                    form = new EvmenoForm(_rec);
                    break;
                case PQStandard.Korea:
                    reportGen = new KoreanReportGenerator();
                    // The cast throws if the settings object is of another type.
                    form = new KoreanForm(_rec, (KoreanReportSettings)_settings, reportGen);
                    break;
                case PQStandard.En50160:
                    reportGen = new En50160ReportGenerator();
                    form = new En50160Form(_rec, (EN50160ReportSettings)_settings, reportGen);
                    break;
                case PQStandard.KoreanV2:
                    reportGen = new KoreanV2ReportGenerator();
                    form = new KoreanV2Form(_rec, (KoreanV2ReportSettings)_settings, reportGen);
                    break;
                case PQStandard.IEEE519:
                    reportGen = new IEEE519ReportGenerator();
                    form = new IEEE519Form(_rec, (IEEE519ReportSettings)_settings, reportGen);
                    break;
                default:
                    // Any standard not listed here throws, so new standards must be added to the
                    // switch.
                    throw new System.NotSupportedException();
            }

            return form;
        }
    }
}
