/*
 * Records a per-quantity EN50160 compliance state and turns it into Stimulsoft report variables. A
 * fixed dictionary seeds ten quantity types as NotMeasured. Callers mark each one as Measured,
 * Passed or Failed through the public setters, and GetResults then emits a compliance and an
 * operating-conditions variable per quantity, followed by phase-name variables for the configured
 * phase type. A failure cannot be overturned by a later pass, but SetMeasured overwrites any
 * state.
 */
using Elsalix.PowerView.Reporting.Common;
using Elsalix.PowerView.Reporting.Common.Interfaces;
using Elsalix.PowerView.PQ;
using Stimulsoft.Report.Dictionary;
using System;
using System.Collections.Generic;
using Elsalix.PowerView.Presentation;

namespace Elsalix.PowerView.Reporting.EN50160 {

    public class En50160ReportSummary : IReportSummary {

        /// <summary>
        /// Each member name also forms a localization key as "Report" plus the name, for example
        /// "ReportNotMeasured".
        /// </summary>
        private enum ResultType {
            NotMeasured,
            Passed,
            Failed,
            Measured
        }

        private readonly PhaseType _phaseType;

        /// <summary>
        /// Only these ten keys are accepted; every setter throws KeyNotFoundException for any other
        /// quantity type.
        /// </summary>
        private readonly Dictionary<QuantityType, ResultType> _passed = new Dictionary<QuantityType, ResultType>(){
            { QuantityType.Frequency            , ResultType.NotMeasured },
            { QuantityType.Voltage          , ResultType.NotMeasured },
            { QuantityType.FlickerPST             , ResultType.NotMeasured },
            { QuantityType.VoltageDip      , ResultType.NotMeasured },
            { QuantityType.VoltageTHD    , ResultType.NotMeasured },
            { QuantityType.Inet            , ResultType.NotMeasured },
            { QuantityType.VoltageUnsymmetryNegative       , ResultType.NotMeasured },
            { QuantityType.MarkedVoltages  , ResultType.NotMeasured },
            { QuantityType.NegativeSequenceVoltageRatio   , ResultType.NotMeasured },
            { QuantityType.DphiPtot        , ResultType.NotMeasured },
        };

        public En50160ReportSummary(PhaseType phaseType) {
            _phaseType = phaseType;
        }

        /// <summary>
        /// This overwrites any earlier state, including Failed.
        /// </summary>
        public void SetMeasured(QuantityType quantityType) {
            if (!_passed.ContainsKey(quantityType)) {
                throw new KeyNotFoundException();
            }
            _passed[quantityType] = ResultType.Measured;
        }

        /// <summary>
        /// True routes to SetPassed, which cannot undo an earlier failure; false always records
        /// Failed.
        /// </summary>
        public void SetStatus(QuantityType quantityType, bool status) {
            if (status) {
                SetPassed(quantityType);
            }
            else {
                SetFailed(quantityType);
            }
        }

        private void SetPassed(QuantityType quantityType) {
            if (!_passed.ContainsKey(quantityType)) {
                throw new KeyNotFoundException();
            }
            // Failure is sticky: SetStatus(Voltage, false) followed by SetStatus(Voltage, true)
            // leaves Voltage as Failed.
            if (_passed[quantityType] != ResultType.Failed) {
                _passed[quantityType] = ResultType.Passed;
            }
        }

        private void SetFailed(QuantityType quantityType) {
            if (!_passed.ContainsKey(quantityType)) {
                throw new KeyNotFoundException();
            }
            _passed[quantityType] = ResultType.Failed;
        }

        #region IReportSummary

        public IEnumerable<StiVariable> GetResults(string operatingConditions) {

            foreach (var kvp in _passed) {
                // The localized text is kept for NotMeasured and Measured; Passed and Failed are
                // replaced by the coloured HTML status string.
                string enum_status = Presentation.Localization.GetString("Report" + kvp.Value.ToString());
                // The MarkedVoltages entry is published under the VoltageMark name, giving
                // EN50160Compliance_VoltageMark.
                QuantityType qType = kvp.Key == QuantityType.MarkedVoltages ? QuantityType.VoltageMark : kvp.Key;
                String strResult = enum_status;
                if (kvp.Value == ResultType.Passed) {
                    strResult = HtmlHelper.ColoredStatusString(true);
                }
                else if (kvp.Value == ResultType.Failed) {
                    strResult = HtmlHelper.ColoredStatusString(false);
                }

                yield return new StiVariable("", $"EN50160Compliance_{qType}", strResult);
                // Every quantity receives the same operating-conditions text.
                yield return new StiVariable($"{qType}_OperatingConditions", operatingConditions);
            }

            foreach (var v in RegisterPhaseName()) {
                yield return v;
            }
        }

        /// <summary>
        /// L1 to L3 use phase numbers 1 to 3, and LN uses phase number 0.
        /// </summary>
        private IEnumerable<StiVariable> RegisterPhaseName() {
            for (int i = 1; i <= 3; i++) {
                yield return new StiVariable($"L{i}", Presentation.Localization.GetPhase(_phaseType, i));
            }
            yield return new StiVariable("LN", Presentation.Localization.GetPhase(_phaseType, 0));
        }

        #endregion
    }
}
