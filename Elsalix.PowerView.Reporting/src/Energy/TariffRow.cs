/*
 * Defines row types for the tariff report, built on ReportRow's Get and Set. TariffRow keeps every
 * display field as text in that store, while TariffSummaryRow stores only TariffName there and
 * keeps its profile name, sums and Id as plain typed properties.
 */
using Elsalix.PowerView.Reporting.Common;

namespace Elsalix.PowerView.Reporting.Energy
{
    internal class TariffSummaryRow : ReportRow
    {
        /// <summary>
        /// Plain property, not routed through ReportRow's Get and Set like TariffName.
        /// </summary>
        public string ProfileName { get; set; }
        public string TariffName
        {
            get
            {
                return Get(nameof(TariffName));
            }
            set
            {
                Set(nameof(TariffName), value);
            }
        }

        /// <summary>
        /// Totals stay numeric here, unlike TariffRow, whose Cost is already text.
        /// </summary>
        public decimal CostSum { get; set; }
        public double ConsumedEnergySum { get; set; }
        public int Id { get; set; }
    }

    /// <summary>
    /// Cost, Duration and StartTime are strings, so callers format them before assigning.
    /// </summary>
    internal class TariffRow : ReportRow
    {
        public string TariffName
        {
            get
            {
                return Get(nameof(TariffName));
            }
            set
            {
                Set(nameof(TariffName), value);
            }
        }

        public string StartTime
        {
            get
            {
                return Get(nameof(StartTime));
            }
            set
            {
                Set(nameof(StartTime), value);
            }
        }

        public string Duration
        {
            get
            {
                return Get(nameof(Duration));
            }
            set
            {
                Set(nameof(Duration), value);
            }
        }

        public string Pattern
        {
            get
            {
                return Get(nameof(Pattern));
            }
            set
            {
                Set(nameof(Pattern), value);
            }
        }

        public string Cost
        {
            get
            {
                return Get(nameof(Cost));
            }
            set
            {
                Set(nameof(Cost), value);
            }
        }

        /// <summary>
        /// Id is a plain property outside the ReportRow store.
        /// </summary>
        public int Id { get; set; }
    }
}
