/*
 * Collects series and field settings for a chart and turns them into the chart's own series
 * objects on request. Callers fill Series and Fields through the exposed lists, then call
 * GetAllSeries and GetAllFields. Each series is built against the chart passed to the constructor.
 */
using System.Collections.Generic;
using System.ComponentModel;
using DravoTec.WinForms;

namespace Elsalix.PowerView.Analyzer {
    class ChartDataSetup {
        private readonly Chart _chart;

        private readonly List<SeriesConfiguration> _seriesConfiguration = new List<SeriesConfiguration>();
        private readonly List<FieldMap> _fieldConfiguration = new List<FieldMap>();

        public ChartDataSetup(Chart chart) {
            _chart = chart;
        }

        [Description("Indicates the list of SeriesConfiguration objects.")]
        public List<SeriesConfiguration> Series {
            get {
                return _seriesConfiguration;
            }
        }

        [Description("Indicates the list of FieldMap objects.")]
        public List<FieldMap> Fields {
            get {
                return _fieldConfiguration;
            }
        }

        /// <summary>
        /// Builds one new SeriesAttributes per configuration, in list order. splitToPanes decides
        /// whether each series is placed in a pane or on a Y axis.
        /// </summary>
        internal SeriesAttributes[] GetAllSeries(bool splitToPanes) {
            List<SeriesAttributes> list = new List<SeriesAttributes>();
            foreach (SeriesConfiguration series in _seriesConfiguration) {
                SeriesAttributes series2 = new SeriesAttributes();
                series.CopyToChartSeries(_chart, series2, splitToPanes);
                list.Add(series2);
            }
            return list.ToArray();
        }

        internal FieldMap[] GetAllFields() {
            return _fieldConfiguration.ToArray();
        }
    }
};
