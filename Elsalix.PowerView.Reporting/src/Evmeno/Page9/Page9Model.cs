/*
 * Holds the page 9 interruption results and derives the pass flag and the culture-formatted
 * currency strings from the stored values on every read.
 */
namespace Elsalix.PowerView.Reporting.Evmeno.Page9
{
    using System;
    using System.Collections;
    using System.Collections.Generic;
    using System.Globalization;
    using Page3;
    using global::Elsalix.PowerView.Reporting.Evmeno.Resources;

    public class Page9Model
    {
        public int SessionNumber { get; set; }
        public OperatingCondition OperatingCondition { get; set; }
        public float UnitCompensation { get; set; }
        /// <summary>
        /// Passes only when both limits hold, N ≤ ReferenceN and D in hours ≤ ReferenceD; N = 2 and
        /// 5 h against references 2 and 4 fails.
        /// </summary>
        public bool Passed { get { return N <= ReferenceN && D.TotalHours <= ReferenceD; } }
        public float CompUsd { get; set; }
        public string CompUsdString
        {
            get
            {
                return CompUsd.ToString("n2", CultureInfo.CurrentCulture) + " " + OSResource.US_dollar;
            }
        }

        public string UnitCompensationString
        {
            get
            {
                // The "n2" format in the current culture renders 0.1 as "0.10" under en-US,
                // followed by the dollar and kWh resource texts.
                return UnitCompensation.ToString("n2", CultureInfo.CurrentCulture) + " " + OSResource.US_dollar + " / " + OSResource.kWh;
            }
        }

        public IEnumerable<Page9FaultyIntervalsModel> Faults { get; set; }

        public CriteriaInterrupts Criteria { get; set; }

        public int ReferenceN { get; set; }
        public int ReferenceD { get; set; }
        public float N { get; set; }
        public TimeSpan D { get; set; }
    }
}
