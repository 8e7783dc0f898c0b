/*
 * Builds a one-line localized description of a clamp setup. It runs PowerMasterClampDataCalculator
 * on the clamp data to get the effective range and its unit. It then picks an extra clause from
 * the ParallelFeeders and Trafo flags: transformer ratio, wire count, both, or nothing. That
 * clause is joined with the name, the computed range, the clamp range and the range percentage
 * into one string.
 */
using System;
using Elsalix.PowerView.PQ;

namespace Elsalix.PowerView.Presentation.V3
{
	/// <summary>
	/// Abstraction of power master clamp data description provider
	/// </summary>
	public class PowerMasterClampDataDescriptionProvider : IPowerMasterDescriptionProvider<PowerMasterClampData>
	{
		public string GetDescription(PowerMasterClampData clamdData)
		{
			string addText = String.Empty;
			string wireNum = Localization.GetString(PowerMasterRecordInfoBuilder.FormatMeasurementGroupName("Measur1Wire"));
			string trafoUsage = Localization.GetString(PowerMasterRecordInfoBuilder.FormatMeasurementGroupName("ParallelFeed"));
			string curentRatio = Localization.GetString(PowerMasterRecordInfoBuilder.FormatMeasurementGroupName("CurrentTransformerRatio"));
			string rangeName = Localization.GetString(PowerMasterRecordInfoBuilder.FormatMeasurementGroupName("MeasuringRange"));
			string rangePercentName = Localization.GetString(PowerMasterRecordInfoBuilder.FormatMeasurementGroupName("Range"));
			PowerMasterClampDataCalculator calc = new PowerMasterClampDataCalculator(clamdData);
			// Init must run before anything is formatted, since it sets calc.Range and
			// calc.UnitInfo. When the clamp Range lies between 0 and 1, Init also multiplies
			// clamdData.Range by 1000 in place (0.5 becomes 500), so the value printed below is
			// the rescaled one.
			calc.Init();

			// These branches follow the same four flag combinations as the calculator, so each
			// text clause matches the formula used for calc.Range.
			if (clamdData.ParallelFeeders == 0 && clamdData.Trafo == 1)
			{
				addText = String.Format(", {2}: {0} : {1}", Localization.GetValueWithUnit(clamdData.TrafoPrimI, new UnitInfo(Unit.Amps, UnitPrefix.None)),
					              Localization.GetValueWithUnit(clamdData.TrafoSecI, new UnitInfo(Unit.Amps, UnitPrefix.None)), curentRatio);
			}
			else if (clamdData.ParallelFeeders == 1 && clamdData.Trafo == 0)
			{
				// The arguments are placed so that the localized wire label comes first, then the
				// wire count, then the parallel-feed label.
				addText = String.Format(", {1} {0} {2}",
						clamdData.WiresNum, wireNum, trafoUsage);
			}
			else if (clamdData.ParallelFeeders == 0 && clamdData.Trafo == 0)
			{
				// addText is empty
			}
			else if (clamdData.ParallelFeeders == 1 && clamdData.Trafo == 1)
			{
				addText = String.Format(", {1} {0} {2}, {5}: {3} : {4}",
								clamdData.WiresNum, wireNum, trafoUsage,
								Localization.GetValueWithUnit(clamdData.TrafoPrimI, new UnitInfo(Unit.Amps, UnitPrefix.None)),
					              Localization.GetValueWithUnit(clamdData.TrafoSecI, new UnitInfo(Unit.Amps, UnitPrefix.None)), curentRatio);
			}

			// calc.Range keeps its initial -1 when ParallelFeeders or Trafo holds any value other
			// than 0 or 1, because no calculator branch matches; the description then falls back
			// to NotAvailable.
			if (calc.Range >= 0)
			{
				// The clamp range ({2}) is shown with the unit the calculator chose, so it reads
				// in milliamps after the rescaling described above.
				return String.Format("{0} ({1}), {5} ({2}), {6} ({3} % of {5}){4}", clamdData.Name,
				                     Localization.GetValueWithUnit(calc.Range, Unit.Amps),
				                     Localization.GetValueWithUnit(clamdData.Range, calc.UnitInfo),
				                     clamdData.CurrentRange, addText, rangeName, rangePercentName);
			}
			return Localization.NotAvailable;
		}
	}
}
