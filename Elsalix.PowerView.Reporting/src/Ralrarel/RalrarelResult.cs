/*
 * Describes one results row whose displayed values are strings stored by key through the base Get
 * and Set. PemValue and IsFit keep typed values and write their text forms into Pem and Fit, whose
 * setters are private so the text always follows the typed value.
 */
using Elsalix.PowerView.Presentation;
using Elsalix.PowerView.Reporting.Common;

namespace Elsalix.PowerView.Reporting.Ralrarel
{
    public class RalrarelResult : ReportRow
    {
        private double _pemValue;
        private bool _isFit;

        public double PemValue
        {
            get => _pemValue;
            set
            {
                _pemValue = value;
                // N2 formats with two decimals and group separators in the current culture, so
                // 1234.567 becomes "1,234.57" in en-US.
                Pem = _pemValue.ToString("N2");
            }
        }

        public string Pem
        {
            get => Get("Pem");
            private set => Set("Pem", value);
        }

        public string Uref
        {
            get => Get("Uref");
            set => Set("Uref", value);
        }

        public string Uem
        {
            get => Get("Uem");
            set => Set("Uem", value);
        }

        public string Qmer
        {
            get => Get("Qmer");
            set => Set("Qmer", value);
        }

        public string Qem
        {
            get => Get("Qem");
            set => Set("Qem", value);
        }

        public string QmerDivQem
        {
            get => Get("QmerDivQem");
            set => Set("QmerDivQem", value);
        }

        public string Fit
        {
            get => Get("Fit");
            private set => Set("Fit", value);
        }

        /// <summary>
        /// The Fit text is the localized "ReportPassed" string when true and "ReportFailed" when
        /// false.
        /// </summary>
        public bool IsFit
        {
            get => _isFit;
            set
            {
                _isFit = value;
                if (_isFit)
                {
                    Fit = Localization.GetString("ReportPassed");
                    return;
                }

                Fit = Localization.GetString("ReportFailed");
            }
        }
    }
}
