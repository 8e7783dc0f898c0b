/*
 * Presents one measurement result row with per-phase, neutral and total cells kept in ReportRow.
 * The value cells are read through GetEmpty, while the measurement name is read through Get.
 */
using Elsalix.PowerView.Reporting.Common;

namespace Elsalix.PowerView.Reporting.LANRIMEX
{
    public class MeasurementResultRow : ReportRow
    {
        public string Measurement
        {
            get { return Get("Measurement"); }
        }

        public string ValueR
        {
            get { return GetEmpty("ValueR"); }
        }

        public string ValueS
        {
            get { return GetEmpty("ValueS"); }
        }

        public string ValueT
        {
            get { return GetEmpty("ValueT"); }
        }

        public string ValueN
        {
            get { return GetEmpty("ValueN"); }
        }

        public string ValueTot
        {
            get { return GetEmpty("ValueTot"); }
        }

        /// <summary>
        /// Takes a float, unlike the sibling rows. It formats with the current culture, so 230.456f
        /// becomes "230.46".
        /// </summary>
        public void Set(string what, float value)
        {
            Set(what, value.ToString("0.00"));
        }

        public void SetString(string what, string value)
        {
            // Stores the text unchanged, for cells that hold labels or preformatted values.
            Set(what, value);
        }
    }
}
