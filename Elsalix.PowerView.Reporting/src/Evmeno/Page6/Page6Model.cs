/*
 * Holds the rows and totals that Page6Controller computes and exposes them as formatted strings
 * for the report.
 */
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using JetBrains.Annotations;
using Elsalix.PowerView.Reporting.Evmeno.Resources;

namespace Elsalix.PowerView.Reporting.Evmeno.Page6
{
    public class Page6FaultyIntervalsModel
    {
        /// <summary>
        /// Page6Controller.GetModel sets this to the row's 1-based position.
        /// </summary>
        [UsedImplicitly] public int d { get; set; }
        [UsedImplicitly] public System.DateTime FaultyDay { get; set; }
        [UsedImplicitly] public int Vdf { get; set; }
        [UsedImplicitly] public float B { get; set; }
        [UsedImplicitly] public float MaxDemand { get; set; }

        [UsedImplicitly]
        public string MaxDemandString
        {
            get
            {
                // Two decimals in the current culture, then the unit: 1234.5 becomes "1234.50"
                // plus the unit text.
                return $"{MaxDemand:0.00} {MaxDemandUnit}";
            }
        }

        [UsedImplicitly] public string MaxDemandUnit { get; set; }
    }

    public class Page6Model
    {
        #region Getters/Setters
        [UsedImplicitly] public IEnumerable<Page6FaultyIntervalsModel> FaultyIntervals { get; set; }
        [UsedImplicitly] public string MaxNegPosDifference { get; set; }
        [UsedImplicitly] public int SessionNumber { get; set; }
        [UsedImplicitly] public float UnitCompensation { get; set; }
        [UsedImplicitly] public float CompUsd { get; set; }
        #endregion

        public bool Status
        {
            get
            {
                // A null sequence counts as not passed and an empty one as passed. Any
                // re-enumerates the deferred controller sequence.
                if (FaultyIntervals == null)
                    return false;

                return !FaultyIntervals.Any();
            }
        }

        [UsedImplicitly] public string CompUsdString
        {
            get
            {
                // "n2" adds group separators and two decimals in the current culture, then the
                // dollar text.
                return CompUsd.ToString("n2", CultureInfo.CurrentCulture) + " " + OSResource.US_dollar;
            }
        }

        [UsedImplicitly] public string UnitCompensationString
        {
            get
            {
                return UnitCompensation.ToString("n2", CultureInfo.CurrentCulture) + " " + OSResource.US_dollar + " / " + OSResource.kWh;
            }
        }
    }
}
