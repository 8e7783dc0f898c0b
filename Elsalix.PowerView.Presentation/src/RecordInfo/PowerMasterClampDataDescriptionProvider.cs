/*
 * Builds the localized one-line description of a power-master clamp. It runs the clamp calculator
 * for range and unit, then adds transformer-ratio and parallel-feed text chosen by the same two
 * switches the calculator uses. Finally it fills one of two resource formats, depending on
 * auto-range. A negative calculated range returns the not-available text instead. Clamp-direction
 * text is looked up on its own, through a key built from the direction value.
 */
using Elsalix.PowerView.PQ;
using Elsalix.PowerView.Presentation.Properties;
using Elsalix.PowerView.Presentation.RecordInfo.Interfaces;

namespace Elsalix.PowerView.Presentation.RecordInfo
{
    public class PowerMasterClampDataDescriptionProvider : IPowerMasterDescriptionProvider<PowerMasterClampData>
    {
        public string GetClampDirectionDescription(PowerMasterClampData clampData)
        {
            // The key is "ClampDirection" followed by the text form of the direction value.
            return Localization.GetString($"ClampDirection{clampData.ClampDirection}");
        }

        public string GetDescription(PowerMasterClampData clampData)
        {
            var trafoAndParFeedDesc = string.Empty;
            // Label keys come from the record-info builder's prefix, for example
            // "MeasSettingsMeasur1Wire".
            var measur1WireName = Localization.GetString(V3.PowerMasterRecordInfoBuilder.FormatMeasurementGroupName("Measur1Wire"));
            var parallelFeedName = Localization.GetString(V3.PowerMasterRecordInfoBuilder.FormatMeasurementGroupName("ParallelFeed"));
            var ctName = Localization.GetString(V3.PowerMasterRecordInfoBuilder.FormatMeasurementGroupName("CurrentTransformerRatio"));
            var mrName = Localization.GetString(V3.PowerMasterRecordInfoBuilder.FormatMeasurementGroupName("MeasuringRange"));
            var rName = Localization.GetString(V3.PowerMasterRecordInfoBuilder.FormatMeasurementGroupName("Range"));
            // Calculate must run before Range or UnitInfo are read below.
            var calc = new PowerMasterClampDataCalculator(clampData);
            calc.Calculate();
            // These branches mirror the calculator's. Single feed without a transformer adds
            // nothing, so the extra text stays empty.
            if (clampData.ParallelFeeders == (int)PowerView.PQ.PMParallelFeeders.ParSingleFeed && clampData.Trafo == (int)PowerView.PQ.PMTrafo.TrafoOn)
            {
                trafoAndParFeedDesc = $", {ctName}: {Localization.GetValueWithUnit(clampData.TrafoPrimI, new UnitInfo(Unit.Amps, UnitPrefix.None))} : {Localization.GetValueWithUnit(clampData.TrafoSecI, new UnitInfo(Unit.Amps, UnitPrefix.None))}";
            }
            else if (clampData.ParallelFeeders == (int)PowerView.PQ.PMParallelFeeders.ParMultipleFeed && clampData.Trafo == (int)PowerView.PQ.PMTrafo.TrafoOff)
            {
                trafoAndParFeedDesc = $", {measur1WireName} {clampData.WiresNum} {parallelFeedName}";
            }
            else if (clampData.ParallelFeeders == (int)PowerView.PQ.PMParallelFeeders.ParSingleFeed && clampData.Trafo == (int)PowerView.PQ.PMTrafo.TrafoOff)
            {
            }
            else if (clampData.ParallelFeeders == (int)PowerView.PQ.PMParallelFeeders.ParMultipleFeed && clampData.Trafo == (int)PowerView.PQ.PMTrafo.TrafoOn)
            {
                trafoAndParFeedDesc = $", {measur1WireName} {clampData.WiresNum} {parallelFeedName}, {ctName}: {Localization.GetValueWithUnit(clampData.TrafoPrimI, new UnitInfo(Unit.Amps, UnitPrefix.None))} : {Localization.GetValueWithUnit(clampData.TrafoSecI, new UnitInfo(Unit.Amps, UnitPrefix.None))}";
            }

            string description;
            // Range is still negative only when no switch combination matched. In that case the
            // text is not available, and -1 is never shown as a value.
            if (calc.Range < 0)
            {
                return Localization.NotAvailable;
            }
            
            // The display name of the Clamps value is used first. A null or empty name falls back
            // to the name stored in the clamp data.
            var clampName = ((Analyzer.Clamps) clampData.Clamps)?.DisplayName;
            if (clampName.IsNullOrEmpty())
            {
                clampName = clampData.Name;
            }

            // The auto-range format gets no measuring-range value and no percentage. The fixed
            // format gets the range, the measuring range (equal to Range after Calculate), the
            // current-range percentage and both labels.
            if (clampData.ClampAutoRangeType == ClampAutoRangeType.On)
            {
                description = string.Format(Resources.ClampDescriptionFormatAutoRange1, clampName, Localization.GetValueWithUnit(calc.Range, calc.UnitInfo), Localization.GetString("AutoRange"), trafoAndParFeedDesc, mrName); 
            }
            else
            {
                description =  string.Format(Resources.ClampDescriptionFormat, clampName,  Localization.GetValueWithUnit(calc.Range, calc.UnitInfo), Localization.GetValueWithUnit(calc.MeasuringRange, calc.UnitInfo), clampData.CurrentRange, trafoAndParFeedDesc, mrName, rName);
            }

            return description;
        }
    }
}
