/*
 * Carries one harmonic requirement row for page 8: its limit, its measured value and a pass flag,
 * plus percent strings for display.
 */
namespace Elsalix.PowerView.Reporting.Evmeno.Page8
{
    public class Page8RequirementsModel
    {
        public string Harmonic { get; set; }
        public float LimitVi { get; set; }
        public float MeasuredVi { get; set; }
        public bool Status { get; set; }
        /// <summary>
        /// A limit of 5 gives "&lt; 5.00 %"; string.Format applies the current culture's decimal
        /// separator.
        /// </summary>
        public string LimitViString
        {
            // The value shown in the report should always match the value displayed in table
            get { return string.Format("< {0:0.00} %", LimitVi); }
        }

        public string MeasuredViString
        {
            // The value shown in the report should always match the value displayed in table
            get { return string.Format("{0:0.00} %", MeasuredVi); }
        }
    }
}
