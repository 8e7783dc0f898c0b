/*
 * A harmonic report row whose text cells are stored by name. The setters build names from
 * templates, and the read-only properties fetch those same names back.
 */
using Elsalix.PowerView.Common;
using Elsalix.PowerView.Reporting.Common;

namespace Elsalix.PowerView.Reporting.GOST
{
    public class HarmonicRow : ReportRow
    {
        /// <summary>
        /// Indexed by phase number: 0 is 'N' and 1 to 3 are 'A' to 'C'. Any other number throws
        /// IndexOutOfRangeException.
        /// </summary>
        private static readonly char[] PhaseLetters = { 'N', 'A', 'B', 'C' };

        public int HarmNo { get; set; }
        public string PhaseA_Ku95 => Get("PhaseA_Ku95");
        public string PhaseA_Ku100 => Get("PhaseA_Ku100");
        public string PhaseA_T1 => Get("PhaseA_T1");
        public string PhaseA_T2 => Get("PhaseA_T2");
        public string PhaseB_Ku95 => Get("PhaseB_Ku95");
        public string PhaseB_Ku100 => Get("PhaseB_Ku100");
        public string PhaseB_T1 => Get("PhaseB_T1");
        public string PhaseB_T2 => Get("PhaseB_T2");
        public string PhaseC_Ku95 => Get("PhaseC_Ku95");
        public string PhaseC_Ku100 => Get("PhaseC_Ku100");
        public string PhaseC_T1 => Get("PhaseC_T1");
        public string PhaseC_T2 => Get("PhaseC_T2");
        public string Limit_Ku95 => Get("Limit_Ku95");
        public string Limit_Ku100 => Get("Limit_Ku100");

        public void SetResult(int phaseNo, int perc, string value)
        {
            // SetResult(1, 95, v) stores v under "PhaseA_Ku95", which PhaseA_Ku95 then returns.
            SetByName("Phase{0}_Ku{1}", phaseNo, perc, value);
        }

        public void SetT(int phaseNo, int perc, string value)
        {
            // 95 selects T1 and any other value selects T2. For example, SetT(2, 100, v) stores
            // under "PhaseB_T2".
            int temp = perc == 95 ? 1 : 2;
            SetByName("Phase{0}_T{1}", phaseNo, temp, value);
        }

        internal void SetLimit(int perc, string value)
        {
            // The template uses only {1}, so the phase argument has no effect. SetLimit(95, v)
            // stores under "Limit_Ku95".
            SetByName("Limit_Ku{1}", 1, perc, value);
        }

        private void SetByName(string name, int phaseNo, int perc, string value)
        {
            name = name.FormatWith(PhaseLetters[phaseNo], perc);
            Set(name, value);
        }

        /// <summary>
        /// The number is formatted by the report generator's shared converter before it is stored
        /// as text.
        /// </summary>
        public void Set(string what, double value)
        {
            Set(what, GostReportGenerator.DoubleToString(value));
        }

        public HarmonicRow()
        {
        }

        public HarmonicRow(int hNo)
        {
            HarmNo = hNo;
        }
    }
}
