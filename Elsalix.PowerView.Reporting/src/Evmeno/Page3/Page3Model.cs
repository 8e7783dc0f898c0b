/*
 * Holds the data a report page binds to: texts and flags from Page3Controller, three chart series,
 * and faulty-block rows whose string properties format numbers in the current culture with a
 * localized unit. The three attributes replace a display name, category or description with the
 * OSResource entry under the given key for the current thread's culture, falling back to an empty
 * string when the key has no entry.
 */
using System.Collections.Generic;
using System.ComponentModel;
using System.Globalization;
using System.Threading;
using Elsalix.PowerView.Reporting.Common.Rows;
using Elsalix.PowerView.Reporting.Evmeno.Resources;

namespace Elsalix.PowerView.Reporting.Evmeno.Page3
{
    public class Page3Model
    {
        public string MaxNegPosDifference { get; set; }

        public string PercentOfInterval { get; set; }

        public string Measured { get; set; }

        public bool Status { get; set; }

        public IEnumerable<Page3FaultyIntervalsModel> FaultyIntervalModels { get; set; }

        public IEnumerable<ChartDataRow> VoltPhase1 { get; set; }

        public IEnumerable<ChartDataRow> VoltPhase2 { get; set; }

        public IEnumerable<ChartDataRow> VoltPhase3 { get; set; }

        public int SessionNumber { get; set; }

        public string UnitCompensation { get; set; }

        /// <summary>
        /// Stays 0 unless the report's Ep mode is automatic.
        /// </summary>
        public float CompUsd { get; set; }

        /// <summary>
        /// Two decimals with culture-specific separators, followed by the localized dollar label.
        /// </summary>
        public string CompUsdString => CompUsd.ToString("n2", CultureInfo.CurrentCulture) + " " + OSResource.US_dollar;
    }

    public class Page3FaultyIntervalsModel
    {
        /// <summary>
        /// 1-based row number, assigned by the controller in time order.
        /// </summary>
        public int P { get; set; }

        /// <summary>
        /// Time of the last interval in the faulty block.
        /// </summary>
        public System.DateTime Time { get; set; }

        /// <summary>
        /// Block deviation in percent of nominal voltage, from the block's first delta.
        /// </summary>
        public float VpDiff { get; set; }

        public string VpDiffString => VpDiff.ToString("n2", CultureInfo.CurrentCulture);

        /// <summary>
        /// Penalty factor from the deviation and operating condition.
        /// </summary>
        public float Ap { get; set; }

        public float Ep { get; set; }

        public string EpUnit { get; set; }

        public string EpString => Ep.ToString("n2", CultureInfo.CurrentCulture) + " " + EpUnit;
    }

    public class CustomDisplayNameAttribute : DisplayNameAttribute
    {
        private readonly string _displayName;

        public CustomDisplayNameAttribute(string displayName)
            : base(displayName)
        {
            // Kept so the getter can look the key up at read time, when the thread's culture is
            // known.
            _displayName = displayName;
        }

        public override string DisplayName
        {
            get { return OSResource.ResourceManager.GetString(_displayName, Thread.CurrentThread.CurrentCulture) ?? ""; }
        }
    }

    public class CustomCategoryAttribute : CategoryAttribute
    {
        private readonly string _displayName;

        public CustomCategoryAttribute(string displayName)
            : base(displayName)
        {
            _displayName = displayName;
        }

        /// <summary>
        /// Ignores value and resolves the key passed to the constructor instead.
        /// </summary>
        protected override string GetLocalizedString(string value)
        {
            return OSResource.ResourceManager.GetString(_displayName, Thread.CurrentThread.CurrentCulture) ?? "";
        }
    }

    public class CustomDescriptionAttribute : DescriptionAttribute
    {
        private readonly string _description;

        public CustomDescriptionAttribute(string description)
            : base(description)
        {
            _description = description;
        }

        public override string Description
        {
            get { return OSResource.ResourceManager.GetString(_description, Thread.CurrentThread.CurrentCulture) ?? ""; }
        }
    }
}
