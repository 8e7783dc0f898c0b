/*
 * Holds six nullable pass flags, grouped by the quantity named in each and by 95 or 99.
 */
namespace Elsalix.PowerView.Reporting.IEEE519 {
    internal class ReportConclusion {
        public bool? UTHDPass95 { get; set; }
        public bool? UHarmPass95 { get; set; }

        public bool? ITDDPass95 { get; set; }
        public bool? IHarmPass95 { get; set; }

        public bool? ITDDPass99 { get; set; }
        public bool? IHarmPass99 { get; set; }
    }
}
