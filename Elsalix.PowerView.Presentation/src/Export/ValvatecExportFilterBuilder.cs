/*
 * Builds a fixed export filter of 182 elements in one pass. Each element is appended to a single
 * ExportFilter that the constructor creates with a fixed Guid and version 3. The quantities are
 * RMS voltage and current; unbalance, frequency deviation and flicker; voltage and current THD
 * with interharmonics 1 to 25; frequency; and apparent, reactive and combined active power. Most
 * elements use the 10-minute interval, but voltage THD, short- and long-term flicker and frequency
 * use 1 minute.
 */
using System;
using Elsalix.PowerView.PQ;

namespace Elsalix.PowerView.Presentation.Export
{
	class ValvatecExportFilterBuilder : IExportFilterBuilder
	{
		/// <summary>
		/// Shared target of every AddFilterElement call; BuildFilter returns this same object.
		/// </summary>
		private readonly ExportFilter _eFilter;

		public Guid MyGuid { get; private set; } = new Guid("2560034e-b090-45b5-80d4-5ddf21400468");
		/// <summary>
		/// The constructor reads this, so the filter is stamped with version 3. IsDateTimeSplit is
		/// not set by this builder.
		/// </summary>
		public int FilterVersion { get; private set; } = 3;

		public ValvatecExportFilterBuilder(string name)
		{
			_eFilter = new ExportFilter(name, MyGuid) { Version = FilterVersion };
		}

		/// <summary>
		/// Element count: 3 voltages + 4 currents + 6 system values + 3 × 26 voltage THD and
		/// interharmonic elements + 3 × 26 current ones + 1 frequency + 3 × 4 power values = 182.
		/// Calling it again adds to the same filter object.
		/// </summary>
		public ExportFilter BuildFilter()
		{
            FilterElement filterElement;

			for (int phase = 1; phase <= 3; phase++) // U
			{
				filterElement = new FilterElementBuilder().
					WithQuantity(QuantityType.RMS).
					WithIntervalType(BasicIntervalType.Interval10Min).
					WithUnit(Unit.Absolute).
					WithPhase(PhaseType.Line).
					WithPhaseNo(phase).
					Build();
				_eFilter.AddFilterElement(filterElement);
			}

			for (int phase = 0; phase <= 3; phase++) // I
			{
				filterElement = new FilterElementBuilder().
					WithQuantity(QuantityType.CurrentRMS).
					WithIntervalType(BasicIntervalType.Interval10Min).
					WithUnit(Unit.Absolute).
					WithPhase(PhaseType.Line).
					WithPhaseNo(phase).
					Build();
				_eFilter.AddFilterElement(filterElement);
			}

			// The next six elements are system-wide, each using SystemPhase and phase number 0.
			filterElement = new FilterElementBuilder()
				.WithQuantity(QuantityType.VoltageUnsymmetry)
				.WithIntervalType(BasicIntervalType.Interval10Min)
				.WithUnit(Unit.Absolute)
				.WithPhase(PhaseType.SystemPhase)
				.WithPhaseNo(0)
				.Build();
			_eFilter.AddFilterElement(filterElement);

			filterElement = new FilterElementBuilder()
				.WithQuantity(QuantityType.CurrentUnbalance)
				.WithIntervalType(BasicIntervalType.Interval10Min)
				.WithUnit(Unit.Absolute)
				.WithPhase(PhaseType.SystemPhase)
				.WithPhaseNo(0)
				.Build();
			_eFilter.AddFilterElement(filterElement);


			filterElement = new FilterElementBuilder()
				.WithQuantity(QuantityType.FrequencyDeviation)
				.WithIntervalType(BasicIntervalType.Interval10Min)
				.WithUnit(Unit.Absolute)
				.WithPhase(PhaseType.SystemPhase)
				.WithPhaseNo(0)
				.Build();
			_eFilter.AddFilterElement(filterElement);

			filterElement = new FilterElementBuilder() // Pinst
				.WithQuantity(QuantityType.InstantFlickerR)
				.WithIntervalType(BasicIntervalType.Interval10Min)
				.WithUnit(Unit.Absolute)
				.WithPhase(PhaseType.SystemPhase)
				.WithPhaseNo(0)
				.Build();
			_eFilter.AddFilterElement(filterElement);

			// Both flicker values use a 1-minute interval, while the instant flicker element just
			// above uses 10 minutes.
			filterElement = new FilterElementBuilder()
				.WithQuantity(QuantityType.ShortTermFlicker)
				.WithIntervalType(BasicIntervalType.Interval1Min)
				.WithUnit(Unit.Absolute)
				.WithPhase(PhaseType.SystemPhase)
				.WithPhaseNo(0)
				.Build();
			_eFilter.AddFilterElement(filterElement);

			filterElement = new FilterElementBuilder()
				.WithQuantity(QuantityType.LongTermFlicker)
				.WithIntervalType(BasicIntervalType.Interval1Min)
				.WithUnit(Unit.Absolute)
				.WithPhase(PhaseType.SystemPhase)
				.WithPhaseNo(0)
				.Build();
			_eFilter.AddFilterElement(filterElement);

			for (int phase = 1; phase <= 3; phase++) // Vi
			{
				// THD is in percent (Relative_Pct) at 1 minute. The 25 interharmonic elements that
				// follow it for each line are absolute values at 10 minutes.
				filterElement = new FilterElementBuilder()
					.WithQuantity(QuantityType.RMSTHD)
					.WithIntervalType(BasicIntervalType.Interval1Min)
					.WithUnit(Unit.Relative_Pct)
					.WithPhase(PhaseType.Line)
					.WithPhaseNo(phase)
					.Build();
				_eFilter.AddFilterElement(filterElement);

				// Harmonic numbers run from 1 to 25 inclusive, so each line contributes 26
				// elements including the THD one.
				for (int harmonicNo = 1; harmonicNo <= 25; harmonicNo++)
				{
					filterElement = new FilterElementBuilder()
						.WithQuantity(QuantityType.InterHarmonic)
						.WithIntervalType(BasicIntervalType.Interval10Min)
						.WithUnit(Unit.Absolute)
						.WithPhase(PhaseType.Line)
						.WithPhaseNo(phase)
						.WithHarmonicNo(harmonicNo)
						.Build();
					_eFilter.AddFilterElement(filterElement);
				}
			}

			for (int phase = 1; phase <= 3; phase++) // Ii
			{
				// Current THD uses 10 minutes, unlike voltage THD at 1 minute.
				filterElement = new FilterElementBuilder()
					.WithQuantity(QuantityType.CurrentRMSTHD)
					.WithIntervalType(BasicIntervalType.Interval10Min)
					.WithUnit(Unit.Relative_Pct)
					.WithPhase(PhaseType.Line)
					.WithPhaseNo(phase)
					.Build();
				_eFilter.AddFilterElement(filterElement);

				for (int harmonicNo = 1; harmonicNo <= 25; harmonicNo++)
				{
					filterElement = new FilterElementBuilder()
						.WithQuantity(QuantityType.CurrentInterHarmonic)
						.WithIntervalType(BasicIntervalType.Interval10Min)
						.WithUnit(Unit.Absolute)
						.WithPhase(PhaseType.Line)
						.WithPhaseNo(phase)
						.WithHarmonicNo(harmonicNo)
						.Build();
					_eFilter.AddFilterElement(filterElement);

					
				}
			}

			filterElement = new FilterElementBuilder()
				.WithQuantity(QuantityType.Frequency)
				.WithIntervalType(BasicIntervalType.Interval1Min)
				.WithUnit(Unit.Absolute)
				.WithPhase(PhaseType.SystemPhase)
				.WithPhaseNo(0)
				.Build();
			_eFilter.AddFilterElement(filterElement);

			// Like the current loop, the three power loops run phase numbers 0 to 3 with
			// PhaseType.Line, adding four elements per quantity.
			for (int phase = 0; phase <= 3; phase++)
			{
				filterElement = new FilterElementBuilder()
					.WithQuantity(QuantityType.AparentPower)
					.WithIntervalType(BasicIntervalType.Interval10Min)
					.WithUnit(Unit.Absolute)
					.WithPhase(PhaseType.Line)
					.WithPhaseNo(phase)
					.Build();
				_eFilter.AddFilterElement(filterElement);
			}

			for (int phase = 0; phase <= 3; phase++)
			{
				filterElement = new FilterElementBuilder()
					.WithQuantity(QuantityType.ReactivePower)
					.WithIntervalType(BasicIntervalType.Interval10Min)
					.WithUnit(Unit.Absolute)
					.WithPhase(PhaseType.Line)
					.WithPhaseNo(phase)
					.Build();
				_eFilter.AddFilterElement(filterElement);
			}

			for (int phase = 0; phase <= 3; phase++)
			{
				filterElement = new FilterElementBuilder()
					.WithQuantity(QuantityType.CombinedActivePower)
					.WithIntervalType(BasicIntervalType.Interval10Min)
					.WithUnit(Unit.Absolute)
					.WithPhase(PhaseType.Line)
					.WithPhaseNo(phase)
					.Build();
				_eFilter.AddFilterElement(filterElement);
			}
			// Returns the filter filled above; elements sit in the order they were appended.
			return _eFilter;
		}
	}
}
