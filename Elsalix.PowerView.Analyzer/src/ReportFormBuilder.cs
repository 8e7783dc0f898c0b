using Elsalix.PowerView.PQ;
using Elsalix.PowerView.Reporting.CodigoDeRed;
using Elsalix.PowerView.Reporting.Common.Interfaces;
using Elsalix.PowerView.Reporting.Custom;
using Elsalix.PowerView.Reporting.EN50160;
using Elsalix.PowerView.Reporting.EnergyDemand;
using Elsalix.PowerView.Reporting.GOST;
using Elsalix.PowerView.Reporting.IEEE519;
using Elsalix.PowerView.Reporting.LANRIMEX;
using Elsalix.PowerView.Reporting.Korean.Korean;
using Elsalix.PowerView.Reporting.Korean.KoreanV2;
using Elsalix.PowerView.Reporting.Evmeno;
using Elsalix.PowerView.Reporting.Ralrarel;
using System;
using System.Windows.Forms;

namespace Elsalix.PowerView.Analyzer
{
    /// <summary>
    /// Maps a PQ standard to its report form and builds the matching generator for that form.
    /// </summary>
    internal class ReportFormBuilder
    {
        private readonly IReportRecordProvider _recordProvider;
        private readonly PQStandard _standard;
        private readonly object _settings;

        /// <summary>
        /// This overload leaves the settings null, so each form must handle null settings when it
        /// is used.
        /// </summary>
        public ReportFormBuilder(IReportRecordProvider recordProvider, PQStandard standard)
        {
            this._recordProvider = recordProvider;
            this._standard = standard;
        }

        public ReportFormBuilder(IReportRecordProvider recordProvider, object settings, PQStandard standard)
        {
            this._recordProvider = recordProvider;
            this._standard = standard;
            this._settings = settings;
        }

        public Form GetForm()
        {
            IReportGenerator generator;
            
            switch (_standard)
            {
                case PQStandard.CodigoDeRed:
                    generator = new CodigoDeRedReportGenerator();
                    // Each case builds a new generator, so forms never share generator state.
                    return new CodigoDeRedReportForm(_recordProvider, _settings, generator);
                case PQStandard.GOST_P_54149_2010:
                    // GOST and EN50160 are the only generators given a criteria provider.
                    generator = new GostReportGenerator(new IgnorableCriteriaProvider());
                    return new GostReportForm(_recordProvider, _settings, generator);
                case PQStandard.EN50160:
                    generator = new En50160ReportGenerator(new IgnorableCriteriaProvider());
                    return new En50160Form(_recordProvider, _settings, generator);
                case PQStandard.KOREAN:
                    generator = new KoreanReportGenerator();
                    return new KoreanForm(_recordProvider, _settings, generator);
                case PQStandard.EVMENO:
                    // Evmeno gets neither settings nor a generator.
                    return new EvmenoForm(_recordProvider);
                case PQStandard.KOREAN_V2:
                    generator = new KoreanV2ReportGenerator();
                    return new KoreanV2Form(_recordProvider, _settings, generator);
                case PQStandard.IEEE519:
                    // The IEEE 519 page is chosen from the main record and the settings before the
                    // generator exists, because the generator needs that page.
                    var page = ActualIeee519PageFactory.Get(_recordProvider.GetMainRecord(), _settings);
                    generator = new IEEE519ReportGenerator(page);
                    return new IEEE519Form(_recordProvider, _settings, generator);
                case PQStandard.ENERGYDEMAND:
                    generator = new EnergyDemandReportGenerator();
                    return new EnergyDemandReportForm(_recordProvider, _settings, generator);
                case PQStandard.LANRIMEX:
                    generator = new LanrimexReportGenerator();
                    return new LanrimexReportForm(_recordProvider, _settings, generator);
                case PQStandard.Custom:
                    generator = new CustomReportGenerator();
                    return new CustomReportForm(_recordProvider, _settings, generator);
                case PQStandard.RALRAREL:
                    generator = new RalrarelReportGenerator();
                    return new RalrarelReportForm(_recordProvider, _settings, generator);
                default:
                    // Adding a PQStandard value needs a new case here, otherwise opening that
                    // report throws.
                    throw new NotImplementedException();
            }
        }
    }
}
