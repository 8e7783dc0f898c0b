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
        private readonly PQInstrument _instrument;
        private readonly ScalarMapper _mapperScalar;
        private readonly IFilter<ScalarValue> _filter;
        private readonly IFrequencyLogic _frequencyLogic;
        private readonly IFrequencyLogic _frequency10SLogic;
        private readonly PhaseWiring _wiring;
        private readonly FileVersion _fileVersion;

        /// <summary>
        /// Wiring, filter and frequency logic are all fixed here from the connection, instrument
        /// model and profile. A change to the parameters after construction has no effect on this
        /// instance.
        /// </summary>
        public ScalarValueFactory(ProjectUIF_RESULTS results, IProjectUIF_PARAMS parameters, PQInstrument instrument)
        {
            _instrument = instrument;
            _wiring = new PhaseWiringLogic().GetPhaseWiring(parameters.CONNECTION);
            _mapperScalar = new ScalarMapper(results);

            var instrumentFilter = new InstrumentBasedDependencies(instrument.InstrumentModel);
            var profileFilter = new ProfileBasedDependencies(new RecordProfile().GetProfile(parameters.Profile));
            // The filter combines wiring, instrument-model and profile dependencies. It is only
            // applied in GetFilteredValues, so Map may register values that never reach the
            // output.
            _filter = new ScalarFilterFactory(_wiring, instrumentFilter, profileFilter).Create();

            _frequencyLogic = new FrequencyLogic(results, parameters.SYNCHRONIZATION, _wiring);
            _frequency10SLogic = new Frequency10SLogic(results, parameters.SYNCHRONIZATION, _wiring);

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
                neutral = s => s.INV;                
            }

            _mapperScalar
                .Set(QuantityType.EffectiveApparentPowerSe)
                .Map(PhaseType.Phase, 1, s => s.L1.POWER_ENERGY.S)
                .Map(PhaseType.Phase, 2, s => s.L2.POWER_ENERGY.S)
                .Map(PhaseType.Phase, 3, s => s.L3.POWER_ENERGY.S)
                .MapTotals(s => s.POWER_ENERGY_TOTAL.Se)
                .Set(QuantityType.ApparentPowerfundS)
                .Map(PhaseType.Phase, 1, s => s.L1.POWER_ENERGY.Sfund)
                .Map(PhaseType.Phase, 2, s => s.L2.POWER_ENERGY.Sfund)
                .Map(PhaseType.Phase, 3, s => s.L3.POWER_ENERGY.Sfund)
                .MapTotals(s => s.POWER_ENERGY_TOTAL.SpFund)
                .Set(QuantityType.ApparentPowerBalanceSunf)
                .MapTotals(s => s.POWER_ENERGY_TOTAL.SfundU)
                .Set(QuantityType.ReactivePowerfundQ)
                .Map(PhaseType.Phase, 1, s => s.L1.POWER_ENERGY.Qfund)
                .Map(PhaseType.Phase, 2, s => s.L2.POWER_ENERGY.Qfund)
                .Map(PhaseType.Phase, 3, s => s.L3.POWER_ENERGY.Qfund)
                .MapTotals(s => s.POWER_ENERGY_TOTAL.QpFund)
                .Set(QuantityType.NonFundamentalApparentPowerN)
                .Map(PhaseType.Phase, 1, s => s.L1.POWER_ENERGY.Sn)
                .Map(PhaseType.Phase, 2, s => s.L2.POWER_ENERGY.Sn)
                .Map(PhaseType.Phase, 3, s => s.L3.POWER_ENERGY.Sn)
                .MapTotals(s => s.POWER_ENERGY_TOTAL.SeN)
                .Set(QuantityType.DisplacementPowerDI)
                .Map(PhaseType.Phase, 1, s => s.L1.POWER_ENERGY.Di)
                .Map(PhaseType.Phase, 2, s => s.L2.POWER_ENERGY.Di)
                .Map(PhaseType.Phase, 3, s => s.L3.POWER_ENERGY.Di)
                .MapTotals(s => s.POWER_ENERGY_TOTAL.DeI)
                .Set(QuantityType.DeformationPowerDV)
                .Map(PhaseType.Phase, 1, s => s.L1.POWER_ENERGY.Dv)
                .Map(PhaseType.Phase, 2, s => s.L2.POWER_ENERGY.Dv)
                .Map(PhaseType.Phase, 3, s => s.L3.POWER_ENERGY.Dv)
                .MapTotals(s => s.POWER_ENERGY_TOTAL.DeV)
                .Set(QuantityType.SignedPowerSH)
                .Map(PhaseType.Phase, 1, s => s.L1.POWER_ENERGY.Sh)
                .Map(PhaseType.Phase, 2, s => s.L2.POWER_ENERGY.Sh)
                .Map(PhaseType.Phase, 3, s => s.L3.POWER_ENERGY.Sh)
                .MapTotals(s => s.POWER_ENERGY_TOTAL.SeH)
                .Set(QuantityType.SignedHarmonicPowerPH)
                .Map(PhaseType.Phase, 1, s => s.L1.POWER_ENERGY.Ph)
                .Map(PhaseType.Phase, 2, s => s.L2.POWER_ENERGY.Ph)
                .Map(PhaseType.Phase, 3, s => s.L3.POWER_ENERGY.Ph)
                .MapTotals(s => s.POWER_ENERGY_TOTAL.Ph)
                .Set(QuantityType.SignedHarmonicPowerDH)
                .Map(PhaseType.Phase, 1, s => s.L1.POWER_ENERGY.Dh)
                .Map(PhaseType.Phase, 2, s => s.L2.POWER_ENERGY.Dh)
                .Map(PhaseType.Phase, 3, s => s.L3.POWER_ENERGY.Dh)
                .MapTotals(s => s.POWER_ENERGY_TOTAL.DeH)
                .Set(QuantityType.PowerFactorPF)
                .Map(PhaseType.Phase, 1, s => s.L1.POWER_ENERGY.PF.value)
                .Map(PhaseType.Phase, 2, s => s.L2.POWER_ENERGY.PF.value)
                .Map(PhaseType.Phase, 3, s => s.L3.POWER_ENERGY.PF.value)
                .MapTotals(s => s.POWER_ENERGY_TOTAL.PFe.value)
                .Set(QuantityType.DisplacementPowerFactorDPF)
                .Map(PhaseType.Phase, 1, s => s.L1.POWER_ENERGY.DPF.value)
                .Map(PhaseType.Phase, 2, s => s.L2.POWER_ENERGY.DPF.value)
                .Map(PhaseType.Phase, 3, s => s.L3.POWER_ENERGY.DPF.value)
                .MapTotals(s => s.POWER_ENERGY_TOTAL.PFpFund.value);

            // BeneQ instruments on single-phase or DC P-N wiring take fundamental active power
            // from the L12, L23 and L31 branches and report it as StarPhase 1 to 3; every other
            // combination reads L1 to L3 as Phase 1 to 3. Totals come from PpFund in both
            // branches.
            if (_instrument.Dealer == Dealer.BeneQ &&
                (_wiring == PhaseWiring.OneWire ||
                 _wiring == PhaseWiring.DC))
            {
                _mapperScalar
                    .Set(QuantityType.Pfundamental)
                    .Map(PhaseType.Phase, 1, s => s.L12.POWER_ENERGY.Pfund)
                    .Map(PhaseType.Phase, 2, s => s.L23.POWER_ENERGY.Pfund)
                    .Map(PhaseType.Phase, 3, s => s.L31.POWER_ENERGY.Pfund)
                    .MapTotals(s => s.POWER_ENERGY_TOTAL.PpFund);
            }
            else
            {
                _mapperScalar
                    .Set(QuantityType.Pfundamental)
                    .Map(PhaseType.Phase, 1, s => s.L1.POWER_ENERGY.Pfund)
                    .Map(PhaseType.Phase, 2, s => s.L2.POWER_ENERGY.Pfund)
                    .Map(PhaseType.Phase, 3, s => s.L3.POWER_ENERGY.Pfund)
                    .MapTotals(s => s.POWER_ENERGY_TOTAL.PpFund);
            }

            _mapperScalar
                .Set(QuantityType.PowerLevelLevel)
                .Map(PhaseType.Phase, 1, s => s.L1.POWER_ENERGY.HP)
                .Map(PhaseType.Phase, 2, s => s.L2.POWER_ENERGY.HP)
                .Map(PhaseType.Phase, 3, s => s.L3.POWER_ENERGY.HP)
                .MapTotals(s => s.POWER_ENERGY_TOTAL.HP)
                .Set(QuantityType.LevelUfund)
                .MapTotals(s => s.POWER_ENERGY_TOTAL.LUfund)
                .Set(QuantityType.PositiveEnergyP)
                .Map(PhaseType.Phase, 1, s => s.L1.POWER_ENERGY.Ep_p)
                .Map(PhaseType.Phase, 2, s => s.L2.POWER_ENERGY.Ep_p)
                .Map(PhaseType.Phase, 3, s => s.L3.POWER_ENERGY.Ep_p)
                .MapTotals(s => s.POWER_ENERGY_TOTAL.Ep_p)
                .Set(QuantityType.NegativeEnergyP)
                .Map(PhaseType.Phase, 1, s => s.L1.POWER_ENERGY.Ep_m)
                .Map(PhaseType.Phase, 2, s => s.L2.POWER_ENERGY.Ep_m)
                .Map(PhaseType.Phase, 3, s => s.L3.POWER_ENERGY.Ep_m)
                .MapTotals(s => s.POWER_ENERGY_TOTAL.Ep_m)
                .Set(QuantityType.PositiveEnergyQ)
                .Map(PhaseType.Phase, 1, s => s.L1.POWER_ENERGY.Eq_p)
                .Map(PhaseType.Phase, 2, s => s.L2.POWER_ENERGY.Eq_p)
                .Map(PhaseType.Phase, 3, s => s.L3.POWER_ENERGY.Eq_p)
                .MapTotals(s => s.POWER_ENERGY_TOTAL.Eq_p)
                .Set(QuantityType.NegativeEnergyQ)
                .Map(PhaseType.Phase, 1, s => s.L1.POWER_ENERGY.Eq_m)
                .Map(PhaseType.Phase, 2, s => s.L2.POWER_ENERGY.Eq_m)
                .Map(PhaseType.Phase, 3, s => s.L3.POWER_ENERGY.Eq_m)
                .MapTotals(s => s.POWER_ENERGY_TOTAL.Eq_m)
                .Set(QuantityType.NetEnergyPF)
                .Map(PhaseType.Phase, 1, s => s.L1.POWER_ENERGY.PF.value)
                .Map(PhaseType.Phase, 2, s => s.L2.POWER_ENERGY.PF.value)
                .Map(PhaseType.Phase, 3, s => s.L3.POWER_ENERGY.PF.value)
                .MapTotals(s => s.POWER_ENERGY_TOTAL.PFv.value)
                .Set(QuantityType.NetEnergyQ)
                .Map(PhaseType.Phase, 1, s => s.L1.POWER_ENERGY.DPF.value)
                .Map(PhaseType.Phase, 2, s => s.L2.POWER_ENERGY.DPF.value)
                .Map(PhaseType.Phase, 3, s => s.L3.POWER_ENERGY.DPF.value)
                .Set(QuantityType.VoltageTHD)
                .Map(PhaseType.Phase, 1, s => s.L1.THD_U)
                .Map(PhaseType.Phase, 2, s => s.L2.THD_U)
                .Map(PhaseType.Phase, 3, s => s.L3.THD_U)
                .Map(PhaseType.Phase, 0, s => neutral(s).THD_U)
                .Map(PhaseType.Phase, 1, s => s.L12.THD_U)
                .Map(PhaseType.Phase, 2, s => s.L23.THD_U)
                .Map(PhaseType.Phase, 3, s => s.L31.THD_U)
                .Set(QuantityType.VoltageTHD)
                .Map(PhaseType.Phase, 1, new UnitInfo(Unit.Percent), s => s.L1.THD_U_PR)
                .Map(PhaseType.Phase, 2, new UnitInfo(Unit.Percent), s => s.L2.THD_U_PR)
                .Map(PhaseType.Phase, 3, new UnitInfo(Unit.Percent), s => s.L3.THD_U_PR)
                .Map(PhaseType.Phase, 0, new UnitInfo(Unit.Percent), s => neutral(s).THD_U_PR)
                .Map(PhaseType.Phase, 1, new UnitInfo(Unit.Percent), s => s.L12.THD_U_PR)
                .Map(PhaseType.Phase, 2, new UnitInfo(Unit.Percent), s => s.L23.THD_U_PR)
                .Map(PhaseType.Phase, 3, new UnitInfo(Unit.Percent), s => s.L31.THD_U_PR)
                .Set(QuantityType.VoltageRmsU)
                .Map(PhaseType.Phase, 1, s => s.L1.UL)
                .Map(PhaseType.Phase, 2, s => s.L2.UL)
                .Map(PhaseType.Phase, 3, s => s.L3.UL)
                .Map(PhaseType.Phase, 0, s => neutral(s).UL)
                .Map(PhaseType.Phase, 1, s => s.L12.UL)
                .Map(PhaseType.Phase, 2, s => s.L23.UL)
                .Map(PhaseType.Phase, 3, s => s.L31.UL)
                .Set(QuantityType.VoltageCrestFactor)
                .Map(PhaseType.Phase, 1, s => s.L1.CF_U)
                .Map(PhaseType.Phase, 2, s => s.L2.CF_U)
                .Map(PhaseType.Phase, 3, s => s.L3.CF_U)
                .Map(PhaseType.Phase, 0, s => neutral(s).CF_U)
                .Map(PhaseType.Phase, 1, s => s.L12.CF_U)
                .Map(PhaseType.Phase, 2, s => s.L23.CF_U)
                .Map(PhaseType.Phase, 3, s => s.L31.CF_U)
                .Set(QuantityType.VoltagePeak)
                .Map(PhaseType.Phase, 1, s => s.L1.PEAK_U)
                .Map(PhaseType.Phase, 2, s => s.L2.PEAK_U)
                .Map(PhaseType.Phase, 3, s => s.L3.PEAK_U)
                .Map(PhaseType.Phase, 0, s => neutral(s).PEAK_U)
                .Map(PhaseType.Phase, 1, s => s.L12.PEAK_U)
                .Map(PhaseType.Phase, 2, s => s.L23.PEAK_U)
                .Map(PhaseType.Phase, 3, s => s.L31.PEAK_U)
                .Set(QuantityType.VoltageMax)
                .Map(PhaseType.Phase, 1, s => s.L1.MAX12_U)
                .Map(PhaseType.Phase, 2, s => s.L2.MAX12_U)
                .Map(PhaseType.Phase, 3, s => s.L3.MAX12_U)
                .Map(PhaseType.Phase, 0, s => neutral(s).MAX12_U)
                .Map(PhaseType.Phase, 1, s => s.L12.MAX12_U)
                .Map(PhaseType.Phase, 2, s => s.L23.MAX12_U)
                .Map(PhaseType.Phase, 3, s => s.L31.MAX12_U)
                .Set(QuantityType.VoltageMin)
                .Map(PhaseType.Phase, 1, s => s.L1.MIN12_U)
                .Map(PhaseType.Phase, 2, s => s.L2.MIN12_U)
                .Map(PhaseType.Phase, 3, s => s.L3.MIN12_U)
                .Map(PhaseType.Phase, 0, s => neutral(s).MIN12_U)
                .Map(PhaseType.Phase, 1, s => s.L12.MIN12_U)
                .Map(PhaseType.Phase, 2, s => s.L23.MIN12_U)
                .Map(PhaseType.Phase, 3, s => s.L31.MIN12_U)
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
                .Set(QuantityType.CurrentRmsI)
                .Map(PhaseType.Phase, 1, s => s.L1.IL)
                .Map(PhaseType.Phase, 2, s => s.L2.IL)
                .Map(PhaseType.Phase, 3, s => s.L3.IL)
                .Map(PhaseType.Phase, 0, s => neutral(s).IL)
                .Set(QuantityType.CurrentCrestFactor)
                .Map(PhaseType.Phase, 1, s => s.L1.CF_I)
                .Map(PhaseType.Phase, 2, s => s.L2.CF_I)
                .Map(PhaseType.Phase, 3, s => s.L3.CF_I)
                .Map(PhaseType.Phase, 0, s => neutral(s).CF_I)
                .Set(QuantityType.CurrentPeak)
                .Map(PhaseType.Phase, 1, s => s.L1.PEAK_I)
                .Map(PhaseType.Phase, 2, s => s.L2.PEAK_I)
                .Map(PhaseType.Phase, 3, s => s.L3.PEAK_I)
                .Map(PhaseType.Phase, 0, s => neutral(s).PEAK_I)
                .Set(QuantityType.CurrentMax)
                .Map(PhaseType.Phase, 1, s => s.L1.MAX12_I)
                .Map(PhaseType.Phase, 2, s => s.L2.MAX12_I)
                .Map(PhaseType.Phase, 3, s => s.L3.MAX12_I)
                .Map(PhaseType.Phase, 0, s => neutral(s).MAX12_I)
                .Set(QuantityType.CurrentMin)
                .Map(PhaseType.Phase, 1, s => s.L1.MIN12_I)
                .Map(PhaseType.Phase, 2, s => s.L2.MIN12_I)
                .Map(PhaseType.Phase, 3, s => s.L3.MIN12_I)
                .Map(PhaseType.Phase, 0, s => neutral(s).MIN12_I)
                .Set(QuantityType.FlickerValue)
                .Map(PhaseType.Phase, 1, s => s.L1.FLICKER?.P_ST)
                .Map(PhaseType.Phase, 2, s => s.L2.FLICKER?.P_ST)
                .Map(PhaseType.Phase, 3, s => s.L3.FLICKER?.P_ST)
                .Map(PhaseType.Phase, 0, s => neutral(s).FLICKER?.P_ST)
                .Map(PhaseType.Phase, 1, s => s.L12.FLICKER?.P_ST)
                .Map(PhaseType.Phase, 2, s => s.L23.FLICKER?.P_ST)
                .Map(PhaseType.Phase, 3, s => s.L31.FLICKER?.P_ST)
                .Set(QuantityType.FlickerLongTermValue)
                .Map(PhaseType.Phase, 1, s => s.L1.FLICKER?.P_LT)
                .Map(PhaseType.Phase, 2, s => s.L2.FLICKER?.P_LT)
                .Map(PhaseType.Phase, 3, s => s.L3.FLICKER?.P_LT)
                .Map(PhaseType.Phase, 0, s => neutral(s).FLICKER?.P_LT)
                .Map(PhaseType.Phase, 1, s => s.L12.FLICKER?.P_LT)
                .Map(PhaseType.Phase, 2, s => s.L23.FLICKER?.P_LT)
                .Map(PhaseType.Phase, 3, s => s.L31.FLICKER?.P_LT)
                .Set(QuantityType.FlickerValue1min)
                .Map(PhaseType.Phase, 1, s => s.L1.FLICKER?.P_ST_1MIN)
                .Map(PhaseType.Phase, 2, s => s.L2.FLICKER?.P_ST_1MIN)
                .Map(PhaseType.Phase, 3, s => s.L3.FLICKER?.P_ST_1MIN)
                .Map(PhaseType.Phase, 0, s => neutral(s).FLICKER?.P_ST_1MIN)
                .Map(PhaseType.Phase, 1, s => s.L12.FLICKER?.P_ST_1MIN)
                .Map(PhaseType.Phase, 2, s => s.L23.FLICKER?.P_ST_1MIN)
                .Map(PhaseType.Phase, 3, s => s.L31.FLICKER?.P_ST_1MIN)
                .Set(QuantityType.ActivePowerP)
                .Map(PhaseType.Phase, 1, s => s.L1.POWER_ENERGY.P)
                .Map(PhaseType.Phase, 2, s => s.L2.POWER_ENERGY.P)
                .Map(PhaseType.Phase, 3, s => s.L3.POWER_ENERGY.P)
                .MapTotals(s => s.POWER_ENERGY_TOTAL.P)
                .Set(QuantityType.ReactivePowerQ)
                .Map(PhaseType.Phase, 1, s => s.L1.POWER_ENERGY.Q)
                .Map(PhaseType.Phase, 2, s => s.L2.POWER_ENERGY.Q)
                .Map(PhaseType.Phase, 3, s => s.L3.POWER_ENERGY.Q)
                .MapTotals(s => s.POWER_ENERGY_TOTAL.Q)
                .Set(QuantityType.ApparentPowerS)
                .Map(PhaseType.Phase, 1, s => s.L1.POWER_ENERGY.S)
                .Map(PhaseType.Phase, 2, s => s.L2.POWER_ENERGY.S)
                .Map(PhaseType.Phase, 3, s => s.L3.POWER_ENERGY.S)
                .MapTotals(s => s.POWER_ENERGY_TOTAL.Sv)
                .Set(QuantityType.NetApparentPowerBalanceS)
                .MapTotals(s => s.POWER_ENERGY_TOTAL.Sa)
                .Set(QuantityType.NetReactivePowerQ)
                .MapTotals(s => s.POWER_ENERGY_TOTAL.Qa)
                .Set(QuantityType.NetPowerFactor)
                .MapTotals(s => s.POWER_ENERGY_TOTAL.PFa?.value)
                .Set(QuantityType.Pfundamental)
                .MapTotals(s => s.POWER_ENERGY_TOTAL.Pfund)
                .Set(QuantityType.NetReactivePowerfundQ)
                .MapTotals(s => s.POWER_ENERGY_TOTAL.QvFund)
                .Set(QuantityType.NetApparentPowerfundS)
                .MapTotals(s => s.POWER_ENERGY_TOTAL.SvFund)
                .Set(QuantityType.NetFundamentalpowerfactor)
                .MapTotals(s => s.POWER_ENERGY_TOTAL.PFvFund?.value)
                .Set(QuantityType.NetReactivePowerfundBalanceQ)
                .MapTotals(s => s.POWER_ENERGY_TOTAL.QaFund)
                .Set(QuantityType.NetApparentPowerfundBalanceSaF)
                .MapTotals(s => s.POWER_ENERGY_TOTAL.SaFund)
                .Set(QuantityType.NetFundamentalpowerfactorBalancePF)
                .MapTotals(s => s.POWER_ENERGY_TOTAL.PFaFund?.value)
                .Set(QuantityType.NetPhaseAnglePhiU)
                .Map(PhaseType.Phase, 1, s => s.L1.POWER_ENERGY.tgF?.value)
                .Map(PhaseType.Phase, 2, s => s.L2.POWER_ENERGY.tgF?.value)
                .Map(PhaseType.Phase, 3, s => s.L3.POWER_ENERGY.tgF?.value)
                .MapTotals(s => s.POWER_ENERGY_TOTAL.tgF?.value)
                .Set(QuantityType.SymVoltMagnitude)
                .MapTotals(s => s.SYM.SYM_Um)
                .Set(QuantityType.SymVoltAngle)
                .MapTotals(s => s.SYM.SYM_Uo)
                .Set(QuantityType.SymCurMagnitude)
                .MapTotals(s => s.SYM.SYM_Im)
                .Set(QuantityType.SymCurAngle)
                .MapTotals(s => s.SYM.SYM_Io);


            // The expanded symmetrical-component magnitudes and phases are mapped only when
            // SupportedSettingsProvider allows them for this wiring and normalized file version.
            // The SYM_* totals above are mapped regardless of this check.
            if (SupportedSettingsProvider.SymScalarsSupported(_wiring, _fileVersion))
            {
                _mapperScalar
                .Set(QuantityType.SymNegVoltMag)
                    .MapTotals(s => s.SYM.Um.A)
                .Set(QuantityType.SymPosVoltMag)
                    .MapTotals(s => s.SYM.Up.A)
                .Set(QuantityType.SymZeroVoltPhase)
                    .MapTotals(s => s.SYM.Uo.phase)
                .Set(QuantityType.SymPosVoltPhase)
                    .MapTotals(s => s.SYM.Up.phase)
                .Set(QuantityType.SymNegVoltPhase)
                    .MapTotals(s => s.SYM.Um.phase)
                .Set(QuantityType.SymPosCurrPhase)
                    .MapTotals(s => s.SYM.Ip.phase)
                .Set(QuantityType.SymNegCurrPhase)
                    .MapTotals(s => s.SYM.Im.phase)
                .Set(QuantityType.SymZeroCurrPhase)
                    .MapTotals(s => s.SYM.Io.phase)
                .Set(QuantityType.SymZeroVoltMag)
                    .MapTotals(s => s.SYM.Uo.A)
                .Set(QuantityType.SymNegCurrMAg)
                    .MapTotals(s => s.SYM.Im.A)
                .Set(QuantityType.SymPosCurrMag)
                    .MapTotals(s => s.SYM.Ip.A)
                .Set(QuantityType.SymZeroCurrMag)
                    .MapTotals(s => s.SYM.Io.A);
            }
            

            // Phase type and phase number for each frequency value come from the frequency logic,
            // which was built from the synchronization setting and the wiring. The frequency value
            // therefore lands on whichever channel that logic reports, not on a fixed phase.
            var frequencyInfo = _frequencyLogic.GetQuantityInfo();
            var frequency10SInfo = _frequency10SLogic.GetQuantityInfo();

            _mapperScalar.Set(QuantityType.FREQUENCY)
                .Map(frequencyInfo.PhaseType, frequencyInfo.PhaseNumber,
                    _frequencyLogic.GetFrequency());

            _mapperScalar.Set(QuantityType.FREQUENCY10S)
                .Map(frequency10SInfo.PhaseType, frequency10SInfo.PhaseNumber,
                    _frequency10SLogic.GetFrequency());

            // Temperature is a single value reported as Phase 1.
            _mapperScalar
                .Set(QuantityType.TEMP)
                .Map(PhaseType.Phase, 1, s => s.TEMP);

            // Inverter quantities are mapped only for the same two wirings that switch the neutral
            // selector to INV; every other wiring produces no inverter values at all.
            if (_wiring == PhaseWiring.Inverter1W || _wiring == PhaseWiring.Inverter3W)
            {
                _mapperScalar
                    .Set(QuantityType.Urms)
                    .Map(PhaseType.Phase, 1, s => s.INVERTER.Urms);

                _mapperScalar
                    .Set(QuantityType.Uac)
                    .Map(PhaseType.Phase, 1, s => s.INVERTER.Uac);

                _mapperScalar
                    .Set(QuantityType.Udc)
                    .Map(PhaseType.Phase, 1, s => s.INVERTER.Udc);

                _mapperScalar
                    .Set(QuantityType.Irms)
                    .Map(PhaseType.Phase, 1, s => s.INVERTER.Irms);

                _mapperScalar
                    .Set(QuantityType.Iac)
                    .Map(PhaseType.Phase, 1, s => s.INVERTER.Iac);

                _mapperScalar
                    .Set(QuantityType.Idc)
                    .Map(PhaseType.Phase, 1, s => s.INVERTER.Idc);

                _mapperScalar
                    .Set(QuantityType.Sac)
                    .Map(PhaseType.Phase, 1, s => s.INVERTER.Sac);

                _mapperScalar
                    .Set(QuantityType.P)
                    .Map(PhaseType.Phase, 1, s => s.INVERTER.P);

                _mapperScalar
                    .Set(QuantityType.Pdc)
                    .Map(PhaseType.Phase, 1, s => s.INVERTER.Pdc);

                _mapperScalar
                    .Set(QuantityType.eff)
                    .Map(PhaseType.Phase, 1, s => s.INVERTER.eff);

                // The quantity named r is filled from the rf field.
                _mapperScalar
                    .Set(QuantityType.r)
                    .Map(PhaseType.Phase, 1, s => s.INVERTER.rf);

            }
        }
    }
}
