/*
 * Turns one parsed snapshot result record into scalar values for a PQ instrument, then hands them
 * out after an exclusion step. The constructor works out the phase wiring, filter, frequency logic
 * and normalized file version once and keeps them in readonly fields. Map registers selectors on a
 * single ScalarMapper by alternating Set, which picks the quantity, with Map or MapTotals, which
 * attach a phase or line channel or the total. Map branches on wiring, dealer and file version.
 * GetFilteredValues reads back from that same mapper and drops excluded entries, so Map has to run
 * before it.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Elsalix.PowerView.PQ;
using Elsalix.PowerView.V3.Common.Logic;
using Elsalix.PowerView.V3.Common.ScalarProcessors.Filters;
using Elsalix.PowerView.V3.Common.Xml.Settings;
using Elsalix.PowerView.V3.Common.Xml.SnapshotRecord;

namespace Elsalix.PowerView.V3.Common.PQBuilding.SnapshotRecord
{
    /// <summary>
    /// Maps one snapshot result record into ScalarValue entries, grouped by quantity type, phase
    /// type and phase number. Which entries exist depends on the wiring, the dealer and the file
    /// version. The filter built in the constructor removes entries when GetFilteredValues reads
    /// them.
    /// </summary>
    public class ScalarValueFactory : IValueFactory<ScalarValue>
    {
        /// <summary>
        /// Read only in Map, where its Dealer, together with the wiring, decides which record
        /// branches feed fundamental active power.
        /// </summary>
        private readonly PQInstrument _instrument;
        /// <summary>
        /// The one mapper shared by Map and GetFilteredValues. Everything Map registers builds up
        /// here, and GetFilteredValues enumerates exactly this content.
        /// </summary>
        private readonly ScalarMapper _mapperScalar;
        /// <summary>
        /// Built once from wiring, instrument model and profile. It is consulted per value in
        /// GetFilteredValues and never in Map, so Map itself registers entries regardless of the
        /// filter.
        /// </summary>
        private readonly IFilter<ScalarValue> _filter;
        /// <summary>
        /// Supplies both the channel (phase type and number) and the value for the Frequency
        /// quantity. It was built with the same wiring as every other wiring-dependent decision in
        /// this class.
        /// </summary>
        private readonly IFrequencyLogic _frequencyLogic;
        /// <summary>
        /// Counterpart of _frequencyLogic for the Frequency10s quantity, built from the same
        /// results, synchronization setting and wiring.
        /// </summary>
        private readonly IFrequencyLogic _frequency10SLogic;
        /// <summary>
        /// Derived from the connection parameter. It drives the neutral source, the inverter block,
        /// the symmetrical-component check, the filter and both frequency logics, so all of them
        /// agree on one wiring.
        /// </summary>
        private readonly PhaseWiring _wiring;
        /// <summary>
        /// Used only as the second argument of SymScalarsSupported in Map.
        /// </summary>
        private readonly FileVersion _fileVersion;

        /// <summary>
        /// Wiring, filter and frequency logic are all fixed here from the connection, instrument
        /// model and profile. A change to the parameters after construction has no effect on this
        /// instance.
        /// </summary>
        public ScalarValueFactory(ProjectUIF_RESULTS results, IProjectUIF_PARAMS parameters, PQInstrument instrument)
        {
            // Kept so Map can read the dealer later. The instrument model and normalized file
            // version are also taken from it during construction.
            _instrument = instrument;
            // Computed first because the filter factory and both frequency logics below take the
            // wiring as an input.
            _wiring = new PhaseWiringLogic().GetPhaseWiring(parameters.CONNECTION);
            // The mapper is created around the result record, and the selectors registered in Map
            // are all written against that same ProjectUIF_RESULTS type.
            _mapperScalar = new ScalarMapper(results);

            // Dependencies keyed on the instrument model, one of the three inputs that the filter
            // factory combines.
            var instrumentFilter = new InstrumentBasedDependencies(instrument.InstrumentModel);
            // The raw profile parameter is first resolved through RecordProfile, and the profile
            // dependencies are derived from that result rather than from the parameter itself.
            var profileFilter = new ProfileBasedDependencies(new RecordProfile().GetProfile(parameters.Profile));
            // The filter combines wiring, instrument-model and profile dependencies. It is only
            // applied in GetFilteredValues, so Map may register values that never reach the
            // output.
            _filter = new ScalarFilterFactory(_wiring, instrumentFilter, profileFilter).Create();

            // Built from the same results, synchronization setting and wiring as the 10-second
            // logic below, so a change to any of those inputs moves both Frequency and
            // Frequency10s.
            _frequencyLogic = new FrequencyLogic(results, parameters.SYNCHRONIZATION, _wiring);
            // Only the class differs from the line above, and that is the only thing that can make
            // the two frequency channels or values differ.
            _frequency10SLogic = new Frequency10SLogic(results, parameters.SYNCHRONIZATION, _wiring);

            // The normalized version is stored instead of a raw one. Map only compares it in the
            // symmetrical-component support check.
            _fileVersion = instrument.FileVersionNormalized;
        }

        /// <summary>
        /// The filter runs lazily each time the result is enumerated, and it only sees what has
        /// been mapped by that point. Call Map first, or the sequence will be missing the mapped
        /// quantities.
        /// </summary>
        public IEnumerable<ScalarValue> GetFilteredValues() => _mapperScalar
            .GetScalarValues()
            .Where(s => !_filter.ShouldBeExcluded(s));

        /// <summary>
        /// Set selects the quantity that the following Map and MapTotals calls attach to. Moving a
        /// Map call across a Set reassigns it to a different quantity.
        /// </summary>
        public void Map()
        {
            // Selects which record branch feeds the phase-0 (neutral) entries of the voltage and
            // current quantities below. The lambdas call neutral(s) later, so the choice made here
            // applies to every phase-0 mapping in Map.
            Func<ProjectUIF_RESULTS, ProjectUIF_RESULTSN> neutral = 
                s => s.N;

            // For ThreePhase_4W and ThreePhase_vector the phase-0 values are read from INV instead
            // of N. Changing this list changes where neutral THD, RMS, crest factor, peak, min/max
            // and flicker come from for these wirings.
            if (_wiring == PhaseWiring.Inverter1W || _wiring == PhaseWiring.Inverter3W)
            {
                // Only the two inverter wirings reassign the selector. The mapping lambdas below
                // capture the variable itself rather than its current value, so they use whichever
                // selector is assigned at the moment they are evaluated.
                neutral = s => s.INV;                
            }

            // Each Set switches the current quantity. Each Map adds one channel, here always Phase
            // 1 to 3, and MapTotals adds the total of that quantity. Several quantities share a
            // per-phase field and differ only in their total. L1 to L3 POWER_ENERGY.S feeds both
            // ApparentPowerEffective (total Se) and, further down, ApparentPower (total Sv).
            // PF.value feeds PowerFactor (total PFe) and later PowerFactorVector (total PFv). The
            // selectors here use no null-conditional, so they rely on POWER_ENERGY and
            // POWER_ENERGY_TOTAL being present.
            _mapperScalar
                .Set(QuantityType.ApparentPowerEffective)
                .Map(PhaseType.Phase, 1, s => s.L1.POWER_ENERGY.S)
                .Map(PhaseType.Phase, 2, s => s.L2.POWER_ENERGY.S)
                .Map(PhaseType.Phase, 3, s => s.L3.POWER_ENERGY.S)
                .MapTotals(s => s.POWER_ENERGY_TOTAL.Se)
                .Set(QuantityType.FundamentalApparentPower)
                .Map(PhaseType.Phase, 1, s => s.L1.POWER_ENERGY.Sfund)
                .Map(PhaseType.Phase, 2, s => s.L2.POWER_ENERGY.Sfund)
                .Map(PhaseType.Phase, 3, s => s.L3.POWER_ENERGY.Sfund)
                .MapTotals(s => s.POWER_ENERGY_TOTAL.SpFund)
                .Set(QuantityType.UnbalancedFundamentalApparentPower)
                .MapTotals(s => s.POWER_ENERGY_TOTAL.SfundU)
                .Set(QuantityType.FundamentalReactivePower)
                .Map(PhaseType.Phase, 1, s => s.L1.POWER_ENERGY.Qfund)
                .Map(PhaseType.Phase, 2, s => s.L2.POWER_ENERGY.Qfund)
                .Map(PhaseType.Phase, 3, s => s.L3.POWER_ENERGY.Qfund)
                .MapTotals(s => s.POWER_ENERGY_TOTAL.QpFund)
                .Set(QuantityType.ApparentReactivePower)
                .Map(PhaseType.Phase, 1, s => s.L1.POWER_ENERGY.Sn)
                .Map(PhaseType.Phase, 2, s => s.L2.POWER_ENERGY.Sn)
                .Map(PhaseType.Phase, 3, s => s.L3.POWER_ENERGY.Sn)
                .MapTotals(s => s.POWER_ENERGY_TOTAL.SeN)
                .Set(QuantityType.CurrentDistortionReactivePower)
                .Map(PhaseType.Phase, 1, s => s.L1.POWER_ENERGY.Di)
                .Map(PhaseType.Phase, 2, s => s.L2.POWER_ENERGY.Di)
                .Map(PhaseType.Phase, 3, s => s.L3.POWER_ENERGY.Di)
                .MapTotals(s => s.POWER_ENERGY_TOTAL.DeI)
                .Set(QuantityType.VoltageDistortionReactivePower)
                .Map(PhaseType.Phase, 1, s => s.L1.POWER_ENERGY.Dv)
                .Map(PhaseType.Phase, 2, s => s.L2.POWER_ENERGY.Dv)
                .Map(PhaseType.Phase, 3, s => s.L3.POWER_ENERGY.Dv)
                .MapTotals(s => s.POWER_ENERGY_TOTAL.DeV)
                .Set(QuantityType.ApparentHarmonicPower)
                .Map(PhaseType.Phase, 1, s => s.L1.POWER_ENERGY.Sh)
                .Map(PhaseType.Phase, 2, s => s.L2.POWER_ENERGY.Sh)
                .Map(PhaseType.Phase, 3, s => s.L3.POWER_ENERGY.Sh)
                .MapTotals(s => s.POWER_ENERGY_TOTAL.SeH)
                .Set(QuantityType.HarmonicActivePower)
                .Map(PhaseType.Phase, 1, s => s.L1.POWER_ENERGY.Ph)
                .Map(PhaseType.Phase, 2, s => s.L2.POWER_ENERGY.Ph)
                .Map(PhaseType.Phase, 3, s => s.L3.POWER_ENERGY.Ph)
                .MapTotals(s => s.POWER_ENERGY_TOTAL.Ph)
                .Set(QuantityType.HarmonicDistortionReactivePower)
                .Map(PhaseType.Phase, 1, s => s.L1.POWER_ENERGY.Dh)
                .Map(PhaseType.Phase, 2, s => s.L2.POWER_ENERGY.Dh)
                .Map(PhaseType.Phase, 3, s => s.L3.POWER_ENERGY.Dh)
                .MapTotals(s => s.POWER_ENERGY_TOTAL.DeH)
                .Set(QuantityType.PowerFactor)
                .Map(PhaseType.Phase, 1, s => s.L1.POWER_ENERGY.PF.value)
                .Map(PhaseType.Phase, 2, s => s.L2.POWER_ENERGY.PF.value)
                .Map(PhaseType.Phase, 3, s => s.L3.POWER_ENERGY.PF.value)
                .MapTotals(s => s.POWER_ENERGY_TOTAL.PFe.value)
                .Set(QuantityType.DisplacementFactor)
                .Map(PhaseType.Phase, 1, s => s.L1.POWER_ENERGY.DPF.value)
                .Map(PhaseType.Phase, 2, s => s.L2.POWER_ENERGY.DPF.value)
                .Map(PhaseType.Phase, 3, s => s.L3.POWER_ENERGY.DPF.value)
                .MapTotals(s => s.POWER_ENERGY_TOTAL.PFpFund.value);

            // BeneQ instruments on single-phase or DC P-N wiring take fundamental active power
            // from the L12, L23 and L31 branches and report it as Line 1 to 3; every other
            // combination reads L1 to L3 as Phase 1 to 3. Totals come from PpFund in both
            // branches.
            if (_instrument.Dealer == Dealer.BeneQ &&
                (_wiring == PhaseWiring.OneWire ||
                 _wiring == PhaseWiring.DC))
            {
                // This branch registers the three values under PhaseType.Line with numbers 1 to 3.
                // It adds no Phase channels for FundamentalActivePower, and the L1 to L3 Pfund
                // fields are not read at all.
                _mapperScalar
                    .Set(QuantityType.FundamentalActivePower)
                    .Map(PhaseType.Line, 1, s => s.L12.POWER_ENERGY.Pfund)
                    .Map(PhaseType.Line, 2, s => s.L23.POWER_ENERGY.Pfund)
                    .Map(PhaseType.Line, 3, s => s.L31.POWER_ENERGY.Pfund)
                    .MapTotals(s => s.POWER_ENERGY_TOTAL.PpFund);
            }
            else
            {
                // Apart from the source branches and the phase type, the selectors match the other
                // branch. The total from PpFund is registered in both branches.
                // FundamentalActivePower is Set again near the end of Map with a further total
                // read from Pfund.
                _mapperScalar
                    .Set(QuantityType.FundamentalActivePower)
                    .Map(PhaseType.Phase, 1, s => s.L1.POWER_ENERGY.Pfund)
                    .Map(PhaseType.Phase, 2, s => s.L2.POWER_ENERGY.Pfund)
                    .Map(PhaseType.Phase, 3, s => s.L3.POWER_ENERGY.Pfund)
                    .MapTotals(s => s.POWER_ENERGY_TOTAL.PpFund);
            }

            _mapperScalar
                .Set(QuantityType.HarmonicPollution)
                .Map(PhaseType.Phase, 1, s => s.L1.POWER_ENERGY.HP)
                .Map(PhaseType.Phase, 2, s => s.L2.POWER_ENERGY.HP)
                .Map(PhaseType.Phase, 3, s => s.L3.POWER_ENERGY.HP)
                .MapTotals(s => s.POWER_ENERGY_TOTAL.HP)
                .Set(QuantityType.LoadUnbalance)
                .MapTotals(s => s.POWER_ENERGY_TOTAL.LUfund)
                .Set(QuantityType.ActiveEnergyPositive)
                .Map(PhaseType.Phase, 1, s => s.L1.POWER_ENERGY.Ep_p)
                .Map(PhaseType.Phase, 2, s => s.L2.POWER_ENERGY.Ep_p)
                .Map(PhaseType.Phase, 3, s => s.L3.POWER_ENERGY.Ep_p)
                .MapTotals(s => s.POWER_ENERGY_TOTAL.Ep_p)
                .Set(QuantityType.ActiveEnergyNegative)
                .Map(PhaseType.Phase, 1, s => s.L1.POWER_ENERGY.Ep_m)
                .Map(PhaseType.Phase, 2, s => s.L2.POWER_ENERGY.Ep_m)
                .Map(PhaseType.Phase, 3, s => s.L3.POWER_ENERGY.Ep_m)
                .MapTotals(s => s.POWER_ENERGY_TOTAL.Ep_m)
                .Set(QuantityType.FundamentalReactiveEnergyPositive)
                .Map(PhaseType.Phase, 1, s => s.L1.POWER_ENERGY.Eq_p)
                .Map(PhaseType.Phase, 2, s => s.L2.POWER_ENERGY.Eq_p)
                .Map(PhaseType.Phase, 3, s => s.L3.POWER_ENERGY.Eq_p)
                .MapTotals(s => s.POWER_ENERGY_TOTAL.Eq_p)
                .Set(QuantityType.FundamentalReactiveEnergyNegative)
                .Map(PhaseType.Phase, 1, s => s.L1.POWER_ENERGY.Eq_m)
                .Map(PhaseType.Phase, 2, s => s.L2.POWER_ENERGY.Eq_m)
                .Map(PhaseType.Phase, 3, s => s.L3.POWER_ENERGY.Eq_m)
                .MapTotals(s => s.POWER_ENERGY_TOTAL.Eq_m)
                .Set(QuantityType.PowerFactorVector)
                .Map(PhaseType.Phase, 1, s => s.L1.POWER_ENERGY.PF.value)
                .Map(PhaseType.Phase, 2, s => s.L2.POWER_ENERGY.PF.value)
                .Map(PhaseType.Phase, 3, s => s.L3.POWER_ENERGY.PF.value)
                .MapTotals(s => s.POWER_ENERGY_TOTAL.PFv.value)
                .Set(QuantityType.DisplacementFactorEffective)
                .Map(PhaseType.Phase, 1, s => s.L1.POWER_ENERGY.DPF.value)
                .Map(PhaseType.Phase, 2, s => s.L2.POWER_ENERGY.DPF.value)
                .Map(PhaseType.Phase, 3, s => s.L3.POWER_ENERGY.DPF.value)
                .Set(QuantityType.VoltageTHD)
                .Map(PhaseType.Phase, 1, s => s.L1.THD_U)
                .Map(PhaseType.Phase, 2, s => s.L2.THD_U)
                .Map(PhaseType.Phase, 3, s => s.L3.THD_U)
                .Map(PhaseType.Phase, 0, s => neutral(s).THD_U)
                .Map(PhaseType.Line, 1, s => s.L12.THD_U)
                .Map(PhaseType.Line, 2, s => s.L23.THD_U)
                .Map(PhaseType.Line, 3, s => s.L31.THD_U)
                .Set(QuantityType.VoltageTHD)
                .Map(PhaseType.Phase, 1, new UnitInfo(Unit.Percent), s => s.L1.THD_U_PR)
                .Map(PhaseType.Phase, 2, new UnitInfo(Unit.Percent), s => s.L2.THD_U_PR)
                .Map(PhaseType.Phase, 3, new UnitInfo(Unit.Percent), s => s.L3.THD_U_PR)
                .Map(PhaseType.Phase, 0, new UnitInfo(Unit.Percent), s => neutral(s).THD_U_PR)
                .Map(PhaseType.Line, 1, new UnitInfo(Unit.Percent), s => s.L12.THD_U_PR)
                .Map(PhaseType.Line, 2, new UnitInfo(Unit.Percent), s => s.L23.THD_U_PR)
                .Map(PhaseType.Line, 3, new UnitInfo(Unit.Percent), s => s.L31.THD_U_PR)
                .Set(QuantityType.Voltage)
                .Map(PhaseType.Phase, 1, s => s.L1.UL)
                .Map(PhaseType.Phase, 2, s => s.L2.UL)
                .Map(PhaseType.Phase, 3, s => s.L3.UL)
                .Map(PhaseType.Phase, 0, s => neutral(s).UL)
                .Map(PhaseType.Line, 1, s => s.L12.UL)
                .Map(PhaseType.Line, 2, s => s.L23.UL)
                .Map(PhaseType.Line, 3, s => s.L31.UL)
                .Set(QuantityType.VoltageCrestFactor)
                .Map(PhaseType.Phase, 1, s => s.L1.CF_U)
                .Map(PhaseType.Phase, 2, s => s.L2.CF_U)
                .Map(PhaseType.Phase, 3, s => s.L3.CF_U)
                .Map(PhaseType.Phase, 0, s => neutral(s).CF_U)
                .Map(PhaseType.Line, 1, s => s.L12.CF_U)
                .Map(PhaseType.Line, 2, s => s.L23.CF_U)
                .Map(PhaseType.Line, 3, s => s.L31.CF_U)
                .Set(QuantityType.VoltageMaxPeak)
                .Map(PhaseType.Phase, 1, s => s.L1.PEAK_U)
                .Map(PhaseType.Phase, 2, s => s.L2.PEAK_U)
                .Map(PhaseType.Phase, 3, s => s.L3.PEAK_U)
                .Map(PhaseType.Phase, 0, s => neutral(s).PEAK_U)
                .Map(PhaseType.Line, 1, s => s.L12.PEAK_U)
                .Map(PhaseType.Line, 2, s => s.L23.PEAK_U)
                .Map(PhaseType.Line, 3, s => s.L31.PEAK_U)
                .Set(QuantityType.VoltageMaxRmsSincePeakReset)
                .Map(PhaseType.Phase, 1, s => s.L1.MAX12_U)
                .Map(PhaseType.Phase, 2, s => s.L2.MAX12_U)
                .Map(PhaseType.Phase, 3, s => s.L3.MAX12_U)
                .Map(PhaseType.Phase, 0, s => neutral(s).MAX12_U)
                .Map(PhaseType.Line, 1, s => s.L12.MAX12_U)
                .Map(PhaseType.Line, 2, s => s.L23.MAX12_U)
                .Map(PhaseType.Line, 3, s => s.L31.MAX12_U)
                .Set(QuantityType.VoltageMinRmsSincePeakReset)
                .Map(PhaseType.Phase, 1, s => s.L1.MIN12_U)
                .Map(PhaseType.Phase, 2, s => s.L2.MIN12_U)
                .Map(PhaseType.Phase, 3, s => s.L3.MIN12_U)
                .Map(PhaseType.Phase, 0, s => neutral(s).MIN12_U)
                .Map(PhaseType.Line, 1, s => s.L12.MIN12_U)
                .Map(PhaseType.Line, 2, s => s.L23.MIN12_U)
                .Map(PhaseType.Line, 3, s => s.L31.MIN12_U)
                .Set(QuantityType.CurrentTHD)
                .Map(PhaseType.Phase, 1, s => s.L1.THD_I)
                .Map(PhaseType.Phase, 2, s => s.L2.THD_I)
                .Map(PhaseType.Phase, 3, s => s.L3.THD_I)
                .Map(PhaseType.Phase, 0, s => neutral(s).THD_I)
                .Set(QuantityType.CurrentTHD)
                .Map(PhaseType.Phase, 1, new UnitInfo(Unit.Percent), s => s.L1.THD_I_PR)
                .Map(PhaseType.Phase, 2, new UnitInfo(Unit.Percent), s => s.L2.THD_I_PR)
                .Map(PhaseType.Phase, 3, new UnitInfo(Unit.Percent), s => s.L3.THD_I_PR)
                .Map(PhaseType.Phase, 0, new UnitInfo(Unit.Percent), s => neutral(s).THD_I_PR)
                .Set(QuantityType.Current)
                .Map(PhaseType.Phase, 1, s => s.L1.IL)
                .Map(PhaseType.Phase, 2, s => s.L2.IL)
                .Map(PhaseType.Phase, 3, s => s.L3.IL)
                .Map(PhaseType.Phase, 0, s => neutral(s).IL)
                .Set(QuantityType.CurrentCrestFactor)
                .Map(PhaseType.Phase, 1, s => s.L1.CF_I)
                .Map(PhaseType.Phase, 2, s => s.L2.CF_I)
                .Map(PhaseType.Phase, 3, s => s.L3.CF_I)
                .Map(PhaseType.Phase, 0, s => neutral(s).CF_I)
                .Set(QuantityType.CurrentMaxPeak)
                .Map(PhaseType.Phase, 1, s => s.L1.PEAK_I)
                .Map(PhaseType.Phase, 2, s => s.L2.PEAK_I)
                .Map(PhaseType.Phase, 3, s => s.L3.PEAK_I)
                .Map(PhaseType.Phase, 0, s => neutral(s).PEAK_I)
                .Set(QuantityType.CurrentMaxRmsSincePeakReset)
                .Map(PhaseType.Phase, 1, s => s.L1.MAX12_I)
                .Map(PhaseType.Phase, 2, s => s.L2.MAX12_I)
                .Map(PhaseType.Phase, 3, s => s.L3.MAX12_I)
                .Map(PhaseType.Phase, 0, s => neutral(s).MAX12_I)
                .Set(QuantityType.CurrentMinRmsSincePeakReset)
                .Map(PhaseType.Phase, 1, s => s.L1.MIN12_I)
                .Map(PhaseType.Phase, 2, s => s.L2.MIN12_I)
                .Map(PhaseType.Phase, 3, s => s.L3.MIN12_I)
                .Map(PhaseType.Phase, 0, s => neutral(s).MIN12_I)
                .Set(QuantityType.FlickerPST)
                .Map(PhaseType.Phase, 1, s => s.L1.FLICKER?.P_ST)
                .Map(PhaseType.Phase, 2, s => s.L2.FLICKER?.P_ST)
                .Map(PhaseType.Phase, 3, s => s.L3.FLICKER?.P_ST)
                .Map(PhaseType.Phase, 0, s => neutral(s).FLICKER?.P_ST)
                .Map(PhaseType.Line, 1, s => s.L12.FLICKER?.P_ST)
                .Map(PhaseType.Line, 2, s => s.L23.FLICKER?.P_ST)
                .Map(PhaseType.Line, 3, s => s.L31.FLICKER?.P_ST)
                .Set(QuantityType.FlickerPLT)
                .Map(PhaseType.Phase, 1, s => s.L1.FLICKER?.P_LT)
                .Map(PhaseType.Phase, 2, s => s.L2.FLICKER?.P_LT)
                .Map(PhaseType.Phase, 3, s => s.L3.FLICKER?.P_LT)
                .Map(PhaseType.Phase, 0, s => neutral(s).FLICKER?.P_LT)
                .Map(PhaseType.Line, 1, s => s.L12.FLICKER?.P_LT)
                .Map(PhaseType.Line, 2, s => s.L23.FLICKER?.P_LT)
                .Map(PhaseType.Line, 3, s => s.L31.FLICKER?.P_LT)
                .Set(QuantityType.FlickerPST1min)
                .Map(PhaseType.Phase, 1, s => s.L1.FLICKER?.P_ST_1MIN)
                .Map(PhaseType.Phase, 2, s => s.L2.FLICKER?.P_ST_1MIN)
                .Map(PhaseType.Phase, 3, s => s.L3.FLICKER?.P_ST_1MIN)
                .Map(PhaseType.Phase, 0, s => neutral(s).FLICKER?.P_ST_1MIN)
                .Map(PhaseType.Line, 1, s => s.L12.FLICKER?.P_ST_1MIN)
                .Map(PhaseType.Line, 2, s => s.L23.FLICKER?.P_ST_1MIN)
                .Map(PhaseType.Line, 3, s => s.L31.FLICKER?.P_ST_1MIN)
                .Set(QuantityType.ActivePower)
                .Map(PhaseType.Phase, 1, s => s.L1.POWER_ENERGY.P)
                .Map(PhaseType.Phase, 2, s => s.L2.POWER_ENERGY.P)
                .Map(PhaseType.Phase, 3, s => s.L3.POWER_ENERGY.P)
                .MapTotals(s => s.POWER_ENERGY_TOTAL.P)
                .Set(QuantityType.ReactivePower)
                .Map(PhaseType.Phase, 1, s => s.L1.POWER_ENERGY.Q)
                .Map(PhaseType.Phase, 2, s => s.L2.POWER_ENERGY.Q)
                .Map(PhaseType.Phase, 3, s => s.L3.POWER_ENERGY.Q)
                .MapTotals(s => s.POWER_ENERGY_TOTAL.Q)
                .Set(QuantityType.ApparentPower)
                .Map(PhaseType.Phase, 1, s => s.L1.POWER_ENERGY.S)
                .Map(PhaseType.Phase, 2, s => s.L2.POWER_ENERGY.S)
                .Map(PhaseType.Phase, 3, s => s.L3.POWER_ENERGY.S)
                .MapTotals(s => s.POWER_ENERGY_TOTAL.Sv)
                .Set(QuantityType.ApparentPowerArithmetic)
                .MapTotals(s => s.POWER_ENERGY_TOTAL.Sa)
                .Set(QuantityType.ReactivePowerArithmetic)
                .MapTotals(s => s.POWER_ENERGY_TOTAL.Qa)
                .Set(QuantityType.PowerFactorArithmetic)
                .MapTotals(s => s.POWER_ENERGY_TOTAL.PFa?.value)
                .Set(QuantityType.FundamentalActivePower)
                .MapTotals(s => s.POWER_ENERGY_TOTAL.Pfund)
                .Set(QuantityType.FundamentalReactivePowerVector)
                .MapTotals(s => s.POWER_ENERGY_TOTAL.QvFund)
                .Set(QuantityType.FundamentalApparentPowerVector)
                .MapTotals(s => s.POWER_ENERGY_TOTAL.SvFund)
                .Set(QuantityType.FundamentalPowerFactorVector)
                .MapTotals(s => s.POWER_ENERGY_TOTAL.PFvFund?.value)
                .Set(QuantityType.FundamentalReactivePowerArithmetic)
                .MapTotals(s => s.POWER_ENERGY_TOTAL.QaFund)
                .Set(QuantityType.FundamentalApparentPowerArithmetic)
                .MapTotals(s => s.POWER_ENERGY_TOTAL.SaFund)
                .Set(QuantityType.FundamentalPowerFactorArithmetic)
                .MapTotals(s => s.POWER_ENERGY_TOTAL.PFaFund?.value)
                .Set(QuantityType.Tangens)
                .Map(PhaseType.Phase, 1, s => s.L1.POWER_ENERGY.tgF?.value)
                .Map(PhaseType.Phase, 2, s => s.L2.POWER_ENERGY.tgF?.value)
                .Map(PhaseType.Phase, 3, s => s.L3.POWER_ENERGY.tgF?.value)
                .MapTotals(s => s.POWER_ENERGY_TOTAL.tgF?.value)
                .Set(QuantityType.VoltageUnsymmetryNegative)
                .MapTotals(s => s.SYM.SYM_Um)
                .Set(QuantityType.VoltageUnsymmetryZero)
                .MapTotals(s => s.SYM.SYM_Uo)
                .Set(QuantityType.CurrentUnsymmetryNegative)
                .MapTotals(s => s.SYM.SYM_Im)
                .Set(QuantityType.CurrentUnsymmetryZero)
                .MapTotals(s => s.SYM.SYM_Io);


            // The expanded symmetrical-component magnitudes and phases are mapped only when
            // SupportedSettingsProvider allows them for this wiring and normalized file version.
            // The SYM_* totals above are mapped regardless of this check.
            if (SupportedSettingsProvider.SymScalarsSupported(_wiring, _fileVersion))
            {
                // Maps twelve totals-only quantities: the amplitude A and the phase of the
                // positive, negative and zero sequence, for both voltage (Up, Um, Uo) and current
                // (Ip, Im, Io). These selectors use no null-conditional, so they rely on SYM and
                // its sequence nodes being present whenever the support check passes.
                _mapperScalar
                .Set(QuantityType.NegativeSequenceVoltage)
                    .MapTotals(s => s.SYM.Um.A)
                .Set(QuantityType.PositiveSequenceVoltage)
                    .MapTotals(s => s.SYM.Up.A)
                .Set(QuantityType.VoltageUnbalanceZeroPhase)
                    .MapTotals(s => s.SYM.Uo.phase)
                .Set(QuantityType.VoltageUnbalancePositivePhase)
                    .MapTotals(s => s.SYM.Up.phase)
                .Set(QuantityType.VoltageUnbalanceNegativePhase)
                    .MapTotals(s => s.SYM.Um.phase)
                .Set(QuantityType.CurrentUnbalancePositivePhase)
                    .MapTotals(s => s.SYM.Ip.phase)
                .Set(QuantityType.CurrentUnbalanceNegativePhase)
                    .MapTotals(s => s.SYM.Im.phase)
                .Set(QuantityType.CurrentUnbalanceZeroPhase)
                    .MapTotals(s => s.SYM.Io.phase)
                .Set(QuantityType.ZeroSequenceVoltage)
                    .MapTotals(s => s.SYM.Uo.A)
                .Set(QuantityType.NegativeSequenceCurrent)
                    .MapTotals(s => s.SYM.Im.A)
                .Set(QuantityType.PositiveSequenceCurrent)
                    .MapTotals(s => s.SYM.Ip.A)
                .Set(QuantityType.ZeroSequenceCurrent)
                    .MapTotals(s => s.SYM.Io.A);
            }
            

            // Phase type and phase number for each frequency value come from the frequency logic,
            // which was built from the synchronization setting and the wiring. The frequency value
            // therefore lands on whichever channel that logic reports, not on a fixed phase.
            var frequencyInfo = _frequencyLogic.GetQuantityInfo();
            // Both channel infos are fetched before either Set. Each frequency quantity gets the
            // channel its own logic reports, and the two need not match.
            var frequency10SInfo = _frequency10SLogic.GetQuantityInfo();

            // The result of GetFrequency is passed straight to Map instead of a selector written
            // here. How the frequency is obtained from the record is therefore decided by the
            // frequency logic, not by this method.
            _mapperScalar.Set(QuantityType.Frequency)
                .Map(frequencyInfo.PhaseType, frequencyInfo.PhaseNumber,
                    _frequencyLogic.GetFrequency());

            // Same pattern as above for the 10-second frequency, using the channel and value of
            // its own logic.
            _mapperScalar.Set(QuantityType.Frequency10s)
                .Map(frequency10SInfo.PhaseType, frequency10SInfo.PhaseNumber,
                    _frequency10SLogic.GetFrequency());

            // Temperature is a single value reported as Phase 1.
            _mapperScalar
                .Set(QuantityType.Temperature)
                .Map(PhaseType.Phase, 1, s => s.TEMP);

            // Inverter quantities are mapped only for the same two wirings that switch the neutral
            // selector to INV; every other wiring produces no inverter values at all.
            if (_wiring == PhaseWiring.Inverter1W || _wiring == PhaseWiring.Inverter3W)
            {
                // Voltage Phase 1 was already mapped from L1.UL earlier in Map, so inverter
                // wirings get a second Phase 1 Voltage entry from INVERTER.Urms. Whether one or
                // both reach the output depends on ScalarMapper and the filter, not on this
                // method.
                _mapperScalar
                    .Set(QuantityType.Voltage)
                    .Map(PhaseType.Phase, 1, s => s.INVERTER.Urms);

                // The AC and DC parts of the inverter voltage are separate quantities, each on
                // Phase 1, so they do not collide with the Voltage entry above.
                _mapperScalar
                    .Set(QuantityType.InverterVoltageAc)
                    .Map(PhaseType.Phase, 1, s => s.INVERTER.Uac);

                // DC voltage gets its own quantity, parallel to the AC one just above.
                _mapperScalar
                    .Set(QuantityType.InverterVoltageDc)
                    .Map(PhaseType.Phase, 1, s => s.INVERTER.Udc);

                // As with Voltage, Current Phase 1 already has an entry from L1.IL. This adds a
                // second one from INVERTER.Irms.
                _mapperScalar
                    .Set(QuantityType.Current)
                    .Map(PhaseType.Phase, 1, s => s.INVERTER.Irms);

                // AC current is its own quantity, separate from Current, and reads INVERTER.Iac on
                // Phase 1.
                _mapperScalar
                    .Set(QuantityType.InverterCurrentAc)
                    .Map(PhaseType.Phase, 1, s => s.INVERTER.Iac);

                // DC current, read from INVERTER.Idc, is likewise a separate quantity on Phase 1.
                _mapperScalar
                    .Set(QuantityType.InverterCurrentDc)
                    .Map(PhaseType.Phase, 1, s => s.INVERTER.Idc);

                // Apparent power is mapped only for the AC side of the inverter. No DC apparent
                // power quantity is registered.
                _mapperScalar
                    .Set(QuantityType.InverterApparentPowerAc)
                    .Map(PhaseType.Phase, 1, s => s.INVERTER.Sac);

                // ActivePower Phase 1 was already registered from L1.POWER_ENERGY.P, so this is a
                // second Phase 1 entry for the same quantity, taken from INVERTER.P.
                _mapperScalar
                    .Set(QuantityType.ActivePower)
                    .Map(PhaseType.Phase, 1, s => s.INVERTER.P);

                // DC active power is a distinct quantity, so it does not share a key with the
                // ActivePower entry above.
                _mapperScalar
                    .Set(QuantityType.InverterActivePowerDc)
                    .Map(PhaseType.Phase, 1, s => s.INVERTER.Pdc);

                // Like every selector in this block, this one reads INVERTER without a
                // null-conditional, so it relies on that node being present for both inverter
                // wirings.
                _mapperScalar
                    .Set(QuantityType.InverterEfficiency)
                    .Map(PhaseType.Phase, 1, s => s.INVERTER.eff);

                // The quantity named r is filled from the rf field.
                _mapperScalar
                    .Set(QuantityType.InverterRippleFactor)
                    .Map(PhaseType.Phase, 1, s => s.INVERTER.rf);

            }
        }
    }
}
