/*
 * Builds the channel map containers for one recording and returns them as two filtered
 * collections: one for ordinary measurement channels and one for harmonic channels that come from
 * base64 data. Build first parses the recording parameters (wiring, system frequency, harmonic
 * settings, signalling frequencies and limits, interval) and reads the instrument's normalized
 * file version. It then creates a channel-side config for each channel family and pairs each one
 * with measurement-side configs through GetConfigs. GetConfigs keeps only the containers whose
 * IsValid check passes against one XPath navigator, which the whole build shares.
 * ShouldAddBase64HarmonicLogic decides which list the harmonics go into, inverter channels are
 * added only for inverter wirings, and both lists are wrapped in filters built from the instrument
 * and the wiring.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using JetBrains.Annotations;
using Elsalix.PowerView.V3.Common.Extensions;
using Elsalix.PowerView.V3.Common.Logic;
using Elsalix.PowerView.V3.Common.PQBuilding.XChannel.ChannelMapConfig;
using Elsalix.PowerView.V3.Common.PQBuilding.XChannel.MeasurementMapConfig;
using Elsalix.PowerView.V3.Common.Xml;
using Elsalix.PowerView.V3.Common.Xml.Settings;
using Elsalix.PowerView.V3.Common.ScalarProcessors.Filters;
using System.Globalization;
using System.Xml.XPath;
using Elsalix.PowerView.PQ;
using Elsalix.PowerView.V3.Common.PQBuilding.XChannel.MeasurementMapConfig.ActivePower;
using Elsalix.PowerView.V3.Common.PQBuilding.XChannel.MeasurementMapConfig.ApparentPower;
using Elsalix.PowerView.V3.Common.PQBuilding.XChannel.MeasurementMapConfig.ApparentPower.Fundamental;
using Elsalix.PowerView.V3.Common.PQBuilding.XChannel.MeasurementMapConfig.ApparentPower.Harmonic;
using Elsalix.PowerView.V3.Common.PQBuilding.XChannel.MeasurementMapConfig.HarmonicPollution;
using Elsalix.PowerView.V3.Common.PQBuilding.XChannel.MeasurementMapConfig.Harmonics;
using Elsalix.PowerView.V3.Common.PQBuilding.XChannel.MeasurementMapConfig.PowerFactor;
using Elsalix.PowerView.V3.Common.PQBuilding.XChannel.MeasurementMapConfig.PowerFactor.Fundamental;
using Elsalix.PowerView.V3.Common.PQBuilding.XChannel.MeasurementMapConfig.ReactivePower;
using Elsalix.PowerView.V3.Common.PQBuilding.XChannel.MeasurementMapConfig.ReactivePower.Harmonic;

namespace Elsalix.PowerView.V3.Common.PQBuilding.XChannel
{
    /// <summary>
    /// UsedImplicitly tells JetBrains code analysis that this type is reached without a visible
    /// reference, so the analysis does not report it as unused.
    /// </summary>
    [UsedImplicitly]
    public class GeneralMapContainerBuilder
    {
        /// <summary>
        /// Recording result wrapper. Its Element is the source of the shared navigator, and the
        /// wrapper itself is passed to most of the channel-side configs created in Build.
        /// </summary>
        private readonly XRecordResultsWrapper _element;
        /// <summary>
        /// Recording parameters, read as text and parsed in Build: connection, system frequency,
        /// harmonic components and content, interval, and the two signalling frequencies and
        /// limits.
        /// </summary>
        private readonly IProjectUIF_PARAMS _parameters;
        /// <summary>
        /// Instrument that supplies the normalized file version, the dealer for the phase strings,
        /// the extended firmware version for the base64 decision, and the input to the channel
        /// filter factory.
        /// </summary>
        private readonly PQInstrument _instrument;
        /// <summary>
        /// Navigator created once in the constructor. Every measurement config and every IsValid
        /// check in Build receives this same instance, so all validation runs against one recording
        /// element.
        /// </summary>
        private readonly XPathNavigator _navigator;

        /// <summary>
        /// Stores the three inputs. The only work done here is creating the navigator, so _element
        /// is dereferenced at construction and a null element fails here rather than in Build.
        /// </summary>
        public GeneralMapContainerBuilder(XRecordResultsWrapper element, IProjectUIF_PARAMS parameters, PQInstrument instrument)
        {
            _element = element;
            _parameters = parameters;
            _instrument = instrument;
            _navigator = _element.Element.CreateNavigator();
        }

        /// <summary>
        /// Each call builds new local lists and configs, and only the navigator carries over
        /// between calls. Containers enter each list in the order of the AddRange calls below,
        /// after invalid ones have been dropped.
        /// </summary>
        public PQChannelMapContainerCollection Build()
        {
            PhaseWiringLogic phaseWiringLogic = new PhaseWiringLogic();
            // The wiring comes from the CONNECTION text. It is passed to nearly every channel-side
            // config, it selects the inverter branch, and it feeds both channel filters.
            PhaseWiring phaseWiring = phaseWiringLogic.GetPhaseWiring(_parameters.CONNECTION);
            // The success result is not checked, so Build carries on with whatever value the
            // extension leaves in scFreq. That value is used only by the active harmonics
            // provider.
            _parameters.SYSTEM_FREQUENCY.TryParseDouble(out var scFreq);
            FileVersion fileVersion = _instrument.FileVersionNormalized;
            // Invariant culture with NumberStyles.Float means "." is the decimal separator and an
            // exponent such as "1e2" parses as 100. Text that does not parse, or that has a
            // non-zero fraction, leaves activeHarmonics at 0.
            ulong.TryParse(_parameters.RECORD_PARAMS.HARM_COMPONENTS, NumberStyles.Float, CultureInfo.InvariantCulture, out ulong activeHarmonics);
            // The provider combines the file version, the harmonics setting and the system
            // frequency to decide which harmonic orders count as active.
            ActiveHarmonicsProvider activeHarmonicsProvider = new ActiveHarmonicsProvider(fileVersion, activeHarmonics, scFreq);

            // This list is computed on both paths, but only the base64 harmonic config below uses
            // it.
            IList<int> listOfActiveHarmonics = activeHarmonicsProvider.GetListOfActiveHarmonics();

            // The normal config is shared by the voltage and current map configs further down.
            // Like most channel-side configs here, it takes the recording element together with
            // the wiring.
            IChannelMapConfigs normalChannelMapConfig = new NormalChannelMapConfig(_element, phaseWiring);
            // The totals config takes only the wiring. It is paired with every totals, sequence,
            // asymmetry and frequency measurement below.
            IChannelMapConfigs totalsChannelMapConfig = new TotalsChannelMapConfig(phaseWiring);
            IChannelMapConfigs flickerChannelMapConfig = new FlickerChannelMapConfig(_element, phaseWiring);
            IChannelMapConfigs voltageMapConfig = new VoltageMapConfig(_element, phaseWiring);
            IChannelMapConfigs currentMapConfig = new CurrentMapConfig(_element, phaseWiring);
            // The phase strings depend on the file version, the dealer and the wiring. Only
            // simplePhaseChannelMapConfig uses them, and that config serves every per-phase power,
            // energy, factor and tangent measurement.
            IPhaseString phaseStrings = new PhaseStringProvider().GetPhaseString(fileVersion, _instrument.Dealer, phaseWiring);
            IChannelMapConfigs simplePhaseChannelMapConfig = new SimplePhaseMapConfig(_element, phaseWiring, phaseStrings);
            IChannelMapConfigs voltageDeviationMapConfig = new VoltageDeviationMapConfig(_element, phaseWiring);
            // The standard config, like the totals config, takes only the wiring. It serves
            // temperature, battery and zero-crossing channels.
            IChannelMapConfigs standardChannelMapConfig = new StandardChannelMapConfig(phaseWiring);
            // Each signalling frequency is parsed once. The same value is reused for the plain and
            // the 3s signalling configs of that channel.
            _parameters.SIGNALING.SIGNAL1.f.TryParseDouble(out var freq1);
            _parameters.SIGNALING.SIGNAL2.f.TryParseDouble(out var freq2);
            // The final argument, 1 or 2, tells the two signalling channels apart. Both share the
            // element and the wiring.
            IChannelMapConfigs signalling1ChannelMapConfig = new SignallingMapConfig(_element, phaseWiring, freq1, 1);
            IChannelMapConfigs signalling2ChannelMapConfig = new SignallingMapConfig(_element, phaseWiring, freq2, 2);
            // The list of ordinary channels. Apart from harmonics, which go here only when the
            // base64 path is not taken, every family is added to this list.
            List<IChannelMapContainer> normalChannelMapConfigs = new List<IChannelMapContainer>();
            // The list of base64 harmonic channels. It stays empty unless
            // ShouldAddBase64HarmonicLogic returns true, and it is still wrapped and returned when
            // empty.
            List<IChannelMapContainer> base64HarmChannelContainer = new List<IChannelMapContainer>();

            // Signalling limits are used only by the 3s signalling configs, as with frequencies
            // paired with index 1 or 2.
            _parameters.SIGNALING.SIGNAL1.limit.TryParseDouble(out var limit1);
            _parameters.SIGNALING.SIGNAL2.limit.TryParseDouble(out var limit2);
            // HARM_CONTENT is parsed with the same number rules as HARM_COMPONENTS, and unparsable
            // text leaves 0. The value drives only the base64 factories and the harmonic quantity
            // mask.
            uint.TryParse(_parameters.RECORD_PARAMS.HARM_CONTENT, NumberStyles.Float, CultureInfo.InvariantCulture, out uint harmonicContenType);
            IChannelMapConfigs signalling1_3sChannelMapConfig = new Signalling3sMapConfig(_element, phaseWiring, freq1, limit1, 1);
            IChannelMapConfigs signalling2_3sChannelMapConfig = new Signalling3sMapConfig(_element, phaseWiring, freq2, limit2, 2);
            // AddRange enumerates the GetConfigs query at once, so IsValid runs against the
            // navigator here, in call order. The 3s signalling channels are the first entries in
            // the list.
            normalChannelMapConfigs.AddRange(GetConfigs(signalling1_3sChannelMapConfig, new Signalling_3s1MapConfigs(_navigator)));
            normalChannelMapConfigs.AddRange(GetConfigs(signalling2_3sChannelMapConfig, new Signalling_3s2MapConfigs(_navigator)));

            // The same normal config is paired with both voltage and current measurements, so the
            // two families use identical channel settings.
            normalChannelMapConfigs.AddRange(GetConfigs(normalChannelMapConfig, new VoltageMapConfigs(_navigator)));
            normalChannelMapConfigs.AddRange(GetConfigs(normalChannelMapConfig, new CurrentMapConfigs(_navigator)));

            // The firmware and file version decide the harmonics source. For example, extended
            // firmware 1.x with InstrumentId 1 and FirmwareId 5 takes the else path, while
            // FirmwareId 6 takes this one.
            if (ShouldAddBase64HarmonicLogic(_instrument))
            {
                // One base64 channel config, holding the active harmonic orders, is shared by all
                // six measurement sets added in this branch.
                IChannelMapConfigs b64HarmChannel = new B64HarmChannelMapConfig(_element, listOfActiveHarmonics, phaseWiring);
                // Four factories, each keyed by the harmonic content type, supply voltage
                // harmonics, voltage interharmonics, current harmonics and current interharmonics.
                base64HarmChannelContainer.AddRange(GetConfigs(b64HarmChannel, new B64VoltageHarmMapConfigsFactory(harmonicContenType).GetMapConfigs()));
                base64HarmChannelContainer.AddRange(GetConfigs(b64HarmChannel, new B64VoltageIHarmMapConfigsFactory(harmonicContenType).GetMapConfigs()));
                base64HarmChannelContainer.AddRange(GetConfigs(b64HarmChannel, new B64CurrentHarmMapConfigsFactory(harmonicContenType).GetMapConfigs()));
                base64HarmChannelContainer.AddRange(GetConfigs(b64HarmChannel, new B64CurrentIHarmMapConfigsFactory(harmonicContenType).GetMapConfigs()));
                // The decoder offset is taken for the ActivePower quantity type.
                IHarmonicOffset harmonicDecoderOffset = new HarmonicDecoderOffset().Get(QuantityType.ActivePower);
                // The mask combines the content type with that offset. The same mask instance is
                // given to both the negative and the positive power harmonic configs.
                HarmonicQuantityMask harmonicQuantityMask = new HarmonicQuantityMask(harmonicContenType, harmonicDecoderOffset);
                base64HarmChannelContainer.AddRange(GetConfigs(b64HarmChannel, new PowerHarmonicsNegativeMapConfigs(harmonicQuantityMask)));
                // This completes the base64 list. Nothing in this branch is added to the normal
                // list.
                base64HarmChannelContainer.AddRange(GetConfigs(b64HarmChannel, new PowerHarmonicsPositiveMapConfigs(harmonicQuantityMask)));
            }
            else
            {
                // Without base64 support, harmonics come from navigator-based measurement configs
                // through a dedicated harmonic channel config, and they land in the normal list
                // instead.
                IChannelMapConfigs harmonicChannelMapConfig = new HarmonicChannelMapConfig(_element, phaseWiring);
                normalChannelMapConfigs.AddRange(GetConfigs(harmonicChannelMapConfig, new CurrentHarmonicMapConfig(_navigator)));
                normalChannelMapConfigs.AddRange(GetConfigs(harmonicChannelMapConfig, new CurrentInterHarmonicMapConfigs(_navigator)));
                normalChannelMapConfigs.AddRange(GetConfigs(harmonicChannelMapConfig, new VoltageHarmonicMapConfigs(_navigator)));
                normalChannelMapConfigs.AddRange(GetConfigs(harmonicChannelMapConfig, new VoltageInterHarmonicMapConfigs(_navigator)));
            }

            // Voltage asymmetry exists only as totals, in negative and zero components, so it is
            // paired with the totals config.
            normalChannelMapConfigs.AddRange(GetConfigs(totalsChannelMapConfig, new VoltageAsymmetryNegativeMapConfig(_navigator)));
            normalChannelMapConfigs.AddRange(GetConfigs(totalsChannelMapConfig, new VoltageAsymmetryZeroMapConfig(_navigator)));

            // The current unsymmetry configs also receive the file version, as do the three
            // sequence current configs further down. The voltage counterparts do not.
            normalChannelMapConfigs.AddRange(GetConfigs(totalsChannelMapConfig, new CurrentUnsymetryNegativeMapConfig(_navigator, fileVersion)));
            normalChannelMapConfigs.AddRange(GetConfigs(totalsChannelMapConfig, new CurrentUnsymetryZeroMapConfig(_navigator, fileVersion)));

            // The success result is not checked. Whatever value the extension leaves in interval
            // goes to the frequency factory.
            _parameters.RECORD_PARAMS.INTERVAL.TryParseInt(out var interval);

            // The factory builds frequency measurement configs from the navigator and the
            // recording interval, and they are then paired with the totals config.
            normalChannelMapConfigs.AddRange(
                GetConfigs(
                    totalsChannelMapConfig,
                    new FrequencyMeasurementMapConfigsFactory(_navigator, interval).GetMapConfigs()
                ));

            // Flicker short-term, long-term and one-minute short-term values all share the flicker
            // channel config.
            normalChannelMapConfigs.AddRange(GetConfigs(flickerChannelMapConfig, new FlickerPstMapConfigs(_navigator)));
            normalChannelMapConfigs.AddRange(GetConfigs(flickerChannelMapConfig, new FlickerPltMapConfigs(_navigator)));
            normalChannelMapConfigs.AddRange(GetConfigs(flickerChannelMapConfig, new FlickerPst1MinMapConfigs(_navigator)));

            // The crest factor and THD for each quantity use its own channel config (voltage or
            // current). The K-factor uses the current config only.
            normalChannelMapConfigs.AddRange(GetConfigs(voltageMapConfig, new VoltageCrestMapConfigs(_navigator)));
            normalChannelMapConfigs.AddRange(GetConfigs(currentMapConfig, new CurrentCrestMapConfigs(_navigator)));
            normalChannelMapConfigs.AddRange(GetConfigs(voltageMapConfig, new VoltageThdConfigs(_navigator)));
            normalChannelMapConfigs.AddRange(GetConfigs(currentMapConfig, new CurrentThdConfigs(_navigator)));
            normalChannelMapConfigs.AddRange(GetConfigs(currentMapConfig, new KFactorMapConfigs(_navigator)));

            // In the power sections, per-phase measurement configs pair with
            // simplePhaseChannelMapConfig and totals configs pair with totalsChannelMapConfig.
            // Positive and negative variants are added as separate sets.
            normalChannelMapConfigs.AddRange(GetConfigs(simplePhaseChannelMapConfig, new ActivePowerPositiveMapConfig(_navigator)));
            normalChannelMapConfigs.AddRange(GetConfigs(simplePhaseChannelMapConfig, new ActivePowerNegativeMapConfig(_navigator)));
            normalChannelMapConfigs.AddRange(GetConfigs(totalsChannelMapConfig, new ActivePowerTotalsPositiveMapConfig(_navigator)));
            normalChannelMapConfigs.AddRange(GetConfigs(totalsChannelMapConfig, new ActivePowerTotalsNegativeMapConfig(_navigator)));
            normalChannelMapConfigs.AddRange(GetConfigs(totalsChannelMapConfig, new FundamentalActivePowerTotalsPositiveMapConfig(_navigator)));
            normalChannelMapConfigs.AddRange(GetConfigs(totalsChannelMapConfig, new FundamentalActivePowerTotalsNegativeMapConfig(_navigator)));
            normalChannelMapConfigs.AddRange(GetConfigs(simplePhaseChannelMapConfig, new FundActivePowerPositiveMapConfig(_navigator)));
            normalChannelMapConfigs.AddRange(GetConfigs(simplePhaseChannelMapConfig, new FundActivePowerNegativeMapConfig(_navigator)));
            normalChannelMapConfigs.AddRange(GetConfigs(totalsChannelMapConfig, new FundActivePowerTotalsPositiveMapConfig(_navigator)));
            normalChannelMapConfigs.AddRange(GetConfigs(totalsChannelMapConfig, new FundActivePowerTotalsNegativeMapConfig(_navigator)));
            normalChannelMapConfigs.AddRange(GetConfigs(simplePhaseChannelMapConfig, new HarmonicActivePowerPositiveMapConfig(_navigator)));
            normalChannelMapConfigs.AddRange(GetConfigs(simplePhaseChannelMapConfig, new HarmonicActivePowerNegativeMapConfig(_navigator)));
            normalChannelMapConfigs.AddRange(GetConfigs(totalsChannelMapConfig, new HarmonicActivePowerTotalsPositiveMapConfig(_navigator)));
            normalChannelMapConfigs.AddRange(GetConfigs(totalsChannelMapConfig, new HarmonicActivePowerTotalsNegativeMapConfig(_navigator)));

            // Reactive power sets are split into inductive and capacitive, positive and negative,
            // and per-phase and totals. The totals are in vector and arithmetic forms, and
            // fundamental and distortion variants follow.
            normalChannelMapConfigs.AddRange(GetConfigs(simplePhaseChannelMapConfig, new RPowerIndPosMapConfig(_navigator)));
            normalChannelMapConfigs.AddRange(GetConfigs(simplePhaseChannelMapConfig, new RPowerIndNegMapConfig(_navigator)));
            normalChannelMapConfigs.AddRange(GetConfigs(simplePhaseChannelMapConfig, new RPowerCapPosMapConfig(_navigator)));
            normalChannelMapConfigs.AddRange(GetConfigs(simplePhaseChannelMapConfig, new RPowerCapNegMapConfig(_navigator)));
            normalChannelMapConfigs.AddRange(GetConfigs(totalsChannelMapConfig, new RPowerIndPosVectorMapConfig(_navigator)));
            normalChannelMapConfigs.AddRange(GetConfigs(totalsChannelMapConfig, new RPowerIndNegVectorMapConfig(_navigator)));
            normalChannelMapConfigs.AddRange(GetConfigs(totalsChannelMapConfig, new RPowerArithmeticTotNegMapConfig(_navigator)));
            normalChannelMapConfigs.AddRange(GetConfigs(totalsChannelMapConfig, new RPowerArithmeticTotPosMapConfig(_navigator)));
            normalChannelMapConfigs.AddRange(GetConfigs(totalsChannelMapConfig, new RPowerIndTotPosMapConfig(_navigator)));
            normalChannelMapConfigs.AddRange(GetConfigs(totalsChannelMapConfig, new RPowerIndTotNegMapConfig(_navigator)));
            normalChannelMapConfigs.AddRange(GetConfigs(totalsChannelMapConfig, new RPowerCapPosVectorMapConfig(_navigator)));
            normalChannelMapConfigs.AddRange(GetConfigs(totalsChannelMapConfig, new RPowerCapNegVectorMapConfig(_navigator)));
            normalChannelMapConfigs.AddRange(GetConfigs(totalsChannelMapConfig, new RPowerCapTotPosMapConfig(_navigator)));
            normalChannelMapConfigs.AddRange(GetConfigs(totalsChannelMapConfig, new RPowerCapTotNegMapConfig(_navigator)));
            normalChannelMapConfigs.AddRange(GetConfigs(simplePhaseChannelMapConfig, new FundRPowerIndPosMapConfig(_navigator)));
            normalChannelMapConfigs.AddRange(GetConfigs(simplePhaseChannelMapConfig, new FundRPowerIndNegMapConfig(_navigator)));
            normalChannelMapConfigs.AddRange(GetConfigs(simplePhaseChannelMapConfig, new FundRPowerCapPosMapConfig(_navigator)));
            normalChannelMapConfigs.AddRange(GetConfigs(simplePhaseChannelMapConfig, new FundRPowerCapNegMapConfig(_navigator)));
            normalChannelMapConfigs.AddRange(GetConfigs(totalsChannelMapConfig, new FundRPowerIndTotPosMapConfig(_navigator)));
            normalChannelMapConfigs.AddRange(GetConfigs(totalsChannelMapConfig, new FundRPowerIndTotNegMapConfig(_navigator)));
            normalChannelMapConfigs.AddRange(GetConfigs(totalsChannelMapConfig, new FundRPowerCapTotPosMapConfig(_navigator)));
            normalChannelMapConfigs.AddRange(GetConfigs(totalsChannelMapConfig, new FundRPowerCapTotNegMapConfig(_navigator)));
            normalChannelMapConfigs.AddRange(GetConfigs(totalsChannelMapConfig, new FundRPowerArithmeticTotNegConfig(_navigator)));
            normalChannelMapConfigs.AddRange(GetConfigs(totalsChannelMapConfig, new FundRPowerArithmeticTotPosConfig(_navigator)));
            normalChannelMapConfigs.AddRange(GetConfigs(simplePhaseChannelMapConfig, new CurrentDistRPowerPosMapConfig(_navigator)));
            normalChannelMapConfigs.AddRange(GetConfigs(simplePhaseChannelMapConfig, new CurrentDistRPowerNegMapConfig(_navigator)));
            normalChannelMapConfigs.AddRange(GetConfigs(simplePhaseChannelMapConfig, new VoltageDistRPowerPosMapConfig(_navigator)));
            normalChannelMapConfigs.AddRange(GetConfigs(simplePhaseChannelMapConfig, new VoltageDistRPowerNegMapConfig(_navigator)));
            normalChannelMapConfigs.AddRange(GetConfigs(simplePhaseChannelMapConfig, new HarmonicDistRPowerPosMapConfig(_navigator)));
            normalChannelMapConfigs.AddRange(GetConfigs(simplePhaseChannelMapConfig, new HarmonicDistRPowerNegMapConfig(_navigator)));
            normalChannelMapConfigs.AddRange(GetConfigs(totalsChannelMapConfig, new CurrentDistRPowerTotPosMapConfig(_navigator)));
            normalChannelMapConfigs.AddRange(GetConfigs(totalsChannelMapConfig, new CurrentDistRPowerTotNegMapConfig(_navigator)));
            normalChannelMapConfigs.AddRange(GetConfigs(totalsChannelMapConfig, new VoltageDistRPowerTotPosMapConfig(_navigator)));
            normalChannelMapConfigs.AddRange(GetConfigs(totalsChannelMapConfig, new VoltageDistRPowerTotNegMapConfig(_navigator)));
            normalChannelMapConfigs.AddRange(GetConfigs(totalsChannelMapConfig, new HarmonicDistRPowerTotPosMapConfig(_navigator)));
            normalChannelMapConfigs.AddRange(GetConfigs(totalsChannelMapConfig, new HarmonicDistRPowerTotNegMapConfig(_navigator)));

            // Harmonic pollution follows the same per-phase and totals pairing, with a negative
            // and a positive set for each.
            normalChannelMapConfigs.AddRange(GetConfigs(simplePhaseChannelMapConfig, new HarmonicPollutionNegMapConfig(_navigator)));
            normalChannelMapConfigs.AddRange(GetConfigs(simplePhaseChannelMapConfig, new HarmonicPollutionPosMapConfig(_navigator)));
            normalChannelMapConfigs.AddRange(GetConfigs(totalsChannelMapConfig, new HarmonicPollutionTotNegMapConfig(_navigator)));
            normalChannelMapConfigs.AddRange(GetConfigs(totalsChannelMapConfig, new HarmonicPollutionTotPosMapConfig(_navigator)));

            // Apparent power covers per-phase values and totals in arithmetic, effective, vector
            // and vector-effective forms. Fundamental, unbalance, harmonic and reactive variants
            // follow.
            normalChannelMapConfigs.AddRange(GetConfigs(simplePhaseChannelMapConfig, new AppPowerPosMapConfig(_navigator)));
            normalChannelMapConfigs.AddRange(GetConfigs(simplePhaseChannelMapConfig, new AppPowerNegMapConfig(_navigator)));
            normalChannelMapConfigs.AddRange(GetConfigs(totalsChannelMapConfig, new AppPowerNegativeArithmeticMapConfig(_navigator)));
            normalChannelMapConfigs.AddRange(GetConfigs(totalsChannelMapConfig, new AppPowerPositiveArithmeticMapConfig(_navigator)));
            normalChannelMapConfigs.AddRange(GetConfigs(totalsChannelMapConfig, new AppPowerEffectivePosMapConfig(_navigator)));
            normalChannelMapConfigs.AddRange(GetConfigs(totalsChannelMapConfig, new AppPowerEffectiveNegMapConfig(_navigator)));
            normalChannelMapConfigs.AddRange(GetConfigs(totalsChannelMapConfig, new AppPowerVecPosMapConfig(_navigator)));
            normalChannelMapConfigs.AddRange(GetConfigs(totalsChannelMapConfig, new AppPowerVecNegMapConfig(_navigator)));
            normalChannelMapConfigs.AddRange(GetConfigs(totalsChannelMapConfig, new VectorAppPowerEffectivePosMapConfig(_navigator)));
            normalChannelMapConfigs.AddRange(GetConfigs(totalsChannelMapConfig, new VectorAppPowerEffectiveNegMapConfig(_navigator)));

            normalChannelMapConfigs.AddRange(GetConfigs(simplePhaseChannelMapConfig, new FundAppPowerPosMapConfig(_navigator)));
            normalChannelMapConfigs.AddRange(GetConfigs(simplePhaseChannelMapConfig, new FundAppPowerNegMapConfig(_navigator)));
            normalChannelMapConfigs.AddRange(GetConfigs(totalsChannelMapConfig, new FundAppPowerEffectivePosMapConfig(_navigator)));
            normalChannelMapConfigs.AddRange(GetConfigs(totalsChannelMapConfig, new FundAppPowerEffectiveNegMapConfig(_navigator)));
            normalChannelMapConfigs.AddRange(GetConfigs(totalsChannelMapConfig, new FundAppPowerTotPosMapConfig(_navigator)));
            normalChannelMapConfigs.AddRange(GetConfigs(totalsChannelMapConfig, new FundAppPowerTotNegMapConfig(_navigator)));
            normalChannelMapConfigs.AddRange(GetConfigs(totalsChannelMapConfig, new UnbFundAppPowerPosMapConfig(_navigator)));
            normalChannelMapConfigs.AddRange(GetConfigs(totalsChannelMapConfig, new UnbFundAppPowerNegMapConfig(_navigator)));
            normalChannelMapConfigs.AddRange(GetConfigs(totalsChannelMapConfig, new FundAppPowerVectorTotNegConfig(_navigator)));
            normalChannelMapConfigs.AddRange(GetConfigs(totalsChannelMapConfig, new FundAppPowerVectorTotPosConfig(_navigator)));
            normalChannelMapConfigs.AddRange(GetConfigs(totalsChannelMapConfig, new FundAppPowerArithmeticTotNegConfig(_navigator)));
            normalChannelMapConfigs.AddRange(GetConfigs(totalsChannelMapConfig, new FundAppPowerArithmeticTotPosConfig(_navigator)));

            normalChannelMapConfigs.AddRange(GetConfigs(simplePhaseChannelMapConfig, new AppHarmPowerPosMapConfig(_navigator)));
            normalChannelMapConfigs.AddRange(GetConfigs(simplePhaseChannelMapConfig, new AppHarmPowerNegMapConfig(_navigator)));
            normalChannelMapConfigs.AddRange(GetConfigs(simplePhaseChannelMapConfig, new AppReactPowerPosMapConfig(_navigator)));
            normalChannelMapConfigs.AddRange(GetConfigs(simplePhaseChannelMapConfig, new AppReactPowerNegMapConfig(_navigator)));
            normalChannelMapConfigs.AddRange(GetConfigs(totalsChannelMapConfig, new AppHarmPowerTotPosMapConfig(_navigator)));
            normalChannelMapConfigs.AddRange(GetConfigs(totalsChannelMapConfig, new AppHarmPowerTotNegMapConfig(_navigator)));
            normalChannelMapConfigs.AddRange(GetConfigs(totalsChannelMapConfig, new AppReactPowerTotPosMapConfig(_navigator)));
            normalChannelMapConfigs.AddRange(GetConfigs(totalsChannelMapConfig, new AppReactPowerTotNegMapConfig(_navigator)));

            // Power factor and displacement factor sets follow the same inductive/capacitive and
            // positive/negative split. The fundamental load unbalance totals are placed among
            // them.
            normalChannelMapConfigs.AddRange(GetConfigs(simplePhaseChannelMapConfig, new PowerFactIndPosMapConfig(_navigator)));
            normalChannelMapConfigs.AddRange(GetConfigs(simplePhaseChannelMapConfig, new PowerFactIndNegMapConfig(_navigator)));
            normalChannelMapConfigs.AddRange(GetConfigs(simplePhaseChannelMapConfig, new PowerFactCapPosMapConfig(_navigator)));
            normalChannelMapConfigs.AddRange(GetConfigs(simplePhaseChannelMapConfig, new PowerFactCapNegMapConfig(_navigator)));
            normalChannelMapConfigs.AddRange(GetConfigs(totalsChannelMapConfig, new PowerFactIndTotPosArithmeticMapConfig(_navigator)));
            normalChannelMapConfigs.AddRange(GetConfigs(totalsChannelMapConfig, new PowerFactIndTotNegArithmeticMapConfig(_navigator)));
            normalChannelMapConfigs.AddRange(GetConfigs(totalsChannelMapConfig, new PowerFactCapTotPosArithmeticMapConfig(_navigator)));
            normalChannelMapConfigs.AddRange(GetConfigs(totalsChannelMapConfig, new PowerFactCapTotNegArithmeticMapConfig(_navigator)));
            normalChannelMapConfigs.AddRange(GetConfigs(totalsChannelMapConfig, new FundLoadUnbalanceMapTotPosConfig(_navigator)));
            normalChannelMapConfigs.AddRange(GetConfigs(totalsChannelMapConfig, new FundLoadUnbalanceMapTotNegConfig(_navigator)));
            normalChannelMapConfigs.AddRange(GetConfigs(totalsChannelMapConfig, new PowerFactIndTotPosMapConfig(_navigator)));
            normalChannelMapConfigs.AddRange(GetConfigs(totalsChannelMapConfig, new PowerFactIndTotNegMapConfig(_navigator)));
            normalChannelMapConfigs.AddRange(GetConfigs(totalsChannelMapConfig, new PowerFactCapTotPosMapConfig(_navigator)));
            normalChannelMapConfigs.AddRange(GetConfigs(totalsChannelMapConfig, new PowerFactCapTotNegMapConfig(_navigator)));
            normalChannelMapConfigs.AddRange(GetConfigs(totalsChannelMapConfig, new VectorPowerFactIndTotPosMapConfig(_navigator)));
            normalChannelMapConfigs.AddRange(GetConfigs(totalsChannelMapConfig, new VectorPowerFactIndTotNegMapConfig(_navigator)));
            normalChannelMapConfigs.AddRange(GetConfigs(totalsChannelMapConfig, new VectorPowerFactCapTotPosMapConfig(_navigator)));
            normalChannelMapConfigs.AddRange(GetConfigs(totalsChannelMapConfig, new VectorPowerFactCapTotNegMapConfig(_navigator)));
            normalChannelMapConfigs.AddRange(GetConfigs(totalsChannelMapConfig, new FundPowerFactIndNegVectorMapConfig(_navigator)));
            normalChannelMapConfigs.AddRange(GetConfigs(totalsChannelMapConfig, new FundPowerFactIndPosVectorMapConfig(_navigator)));
            normalChannelMapConfigs.AddRange(GetConfigs(totalsChannelMapConfig, new FundPowerFactCapNegVectorMapConfig(_navigator)));
            normalChannelMapConfigs.AddRange(GetConfigs(totalsChannelMapConfig, new FundPowerFactCapPosVectorMapConfig(_navigator)));
            normalChannelMapConfigs.AddRange(GetConfigs(totalsChannelMapConfig, new FundPowerFactIndNegArithmeticMapConfig(_navigator)));
            normalChannelMapConfigs.AddRange(GetConfigs(totalsChannelMapConfig, new FundPowerFactIndPosArithmeticMapConfig(_navigator)));
            normalChannelMapConfigs.AddRange(GetConfigs(totalsChannelMapConfig, new FundPowerFactCapNegArithmeticMapConfig(_navigator)));
            normalChannelMapConfigs.AddRange(GetConfigs(totalsChannelMapConfig, new FundPowerFactCapPosArithmeticMapConfig(_navigator)));
            normalChannelMapConfigs.AddRange(GetConfigs(simplePhaseChannelMapConfig, new DispFacIndPosMapConfig(_navigator)));
            normalChannelMapConfigs.AddRange(GetConfigs(simplePhaseChannelMapConfig, new DispFacIndNegMapConfig(_navigator)));
            normalChannelMapConfigs.AddRange(GetConfigs(simplePhaseChannelMapConfig, new DispFacCapPosMapConfig(_navigator)));
            normalChannelMapConfigs.AddRange(GetConfigs(simplePhaseChannelMapConfig, new DispFacCapNegMapConfig(_navigator)));
            normalChannelMapConfigs.AddRange(GetConfigs(totalsChannelMapConfig, new DispFacIndTotPosMapConfig(_navigator)));
            normalChannelMapConfigs.AddRange(GetConfigs(totalsChannelMapConfig, new DispFacIndTotNegMapConfig(_navigator)));
            normalChannelMapConfigs.AddRange(GetConfigs(totalsChannelMapConfig, new DispFacCapTotPosMapConfig(_navigator)));
            normalChannelMapConfigs.AddRange(GetConfigs(totalsChannelMapConfig, new DispFacCapTotNegMapConfig(_navigator)));

            // Active energy and fundamental reactive energy, generated and consumed, are added per
            // phase and as totals.
            normalChannelMapConfigs.AddRange(GetConfigs(simplePhaseChannelMapConfig, new ActiveEnergyNegativeMapConfig(_navigator)));
            normalChannelMapConfigs.AddRange(GetConfigs(simplePhaseChannelMapConfig, new ActiveEnergyPositiveMapConfig(_navigator)));
            normalChannelMapConfigs.AddRange(GetConfigs(totalsChannelMapConfig, new ActiveEnergyPositiveTotalsMapConfig(_navigator)));
            normalChannelMapConfigs.AddRange(GetConfigs(totalsChannelMapConfig, new ActiveEnergyNegativeTotalsMapConfig(_navigator)));
            normalChannelMapConfigs.AddRange(GetConfigs(simplePhaseChannelMapConfig, new GenratedReactiveFundamentalEnergyMapConfig(_navigator)));
            normalChannelMapConfigs.AddRange(GetConfigs(simplePhaseChannelMapConfig, new ConsumedReactiveFundamentalEnergyMapConfig(_navigator)));
            normalChannelMapConfigs.AddRange(GetConfigs(totalsChannelMapConfig, new GenratedReactiveFundamentalTotalsEnergyMapConfig(_navigator)));
            normalChannelMapConfigs.AddRange(GetConfigs(totalsChannelMapConfig, new ConsumedReactiveFundamentalTotalsEnergyMapConfig(_navigator)));

            // Overvoltage and undervoltage deviations share the voltage deviation config.
            normalChannelMapConfigs.AddRange(GetConfigs(voltageDeviationMapConfig, new OverVoltageConfigs(_navigator)));
            normalChannelMapConfigs.AddRange(GetConfigs(voltageDeviationMapConfig, new UnderVoltageConfigs(_navigator)));

            // Temperature and battery readings use the standard config, which takes only the
            // wiring.
            normalChannelMapConfigs.AddRange(GetConfigs(standardChannelMapConfig, new TemperatureMapConfig(_navigator)));
            normalChannelMapConfigs.AddRange(GetConfigs(standardChannelMapConfig, new BatteryTemperatureMapConfig(_navigator)));
            normalChannelMapConfigs.AddRange(GetConfigs(standardChannelMapConfig, new BatteryVoltageMapConfig(_navigator)));

            // Negative, zero and positive sequence components are totals. Only the current
            // variants receive the file version.
            normalChannelMapConfigs.AddRange(GetConfigs(totalsChannelMapConfig, new NegativeSequenceVoltageMapConfig(_navigator)));
            normalChannelMapConfigs.AddRange(GetConfigs(totalsChannelMapConfig, new NegativeSequenceCurrentMapConfig(_navigator, fileVersion)));
            normalChannelMapConfigs.AddRange(GetConfigs(totalsChannelMapConfig, new ZeroSequenceVoltageMapConfig(_navigator)));
            normalChannelMapConfigs.AddRange(GetConfigs(totalsChannelMapConfig, new ZeroSequenceCurrentMapConfig(_navigator, fileVersion)));
            normalChannelMapConfigs.AddRange(GetConfigs(totalsChannelMapConfig, new PositiveSequenceVoltageMapConfig(_navigator)));
            normalChannelMapConfigs.AddRange(GetConfigs(totalsChannelMapConfig, new PositiveSequenceCurrentMapConfig(_navigator, fileVersion)));

            // Each signalling channel pairs with its own config, built with its own frequency and
            // index.
            normalChannelMapConfigs.AddRange(GetConfigs(signalling1ChannelMapConfig, new Signalling1MapConfigs(_navigator)));
            normalChannelMapConfigs.AddRange(GetConfigs(signalling2ChannelMapConfig, new Signalling2MapConfigs(_navigator)));

            // Zero crossings use the standard config.
            normalChannelMapConfigs.AddRange(GetConfigs(standardChannelMapConfig, new ZeroCrossingsMapConfig(_navigator)));

            // Fundamental tangent sets close the general list, split into inductive/capacitive,
            // positive/negative, and per-phase/totals.
            normalChannelMapConfigs.AddRange(GetConfigs(simplePhaseChannelMapConfig, new FundTangentIndPosMapConfig(_navigator)));
            normalChannelMapConfigs.AddRange(GetConfigs(simplePhaseChannelMapConfig, new FundTangentIndNegMapConfig(_navigator)));
            normalChannelMapConfigs.AddRange(GetConfigs(simplePhaseChannelMapConfig, new FundTangentCapPosMapConfig(_navigator)));
            normalChannelMapConfigs.AddRange(GetConfigs(simplePhaseChannelMapConfig, new FundTangentCapNegMapConfig(_navigator)));
            normalChannelMapConfigs.AddRange(GetConfigs(totalsChannelMapConfig, new FundTangentIndTotPosMapConfig(_navigator)));
            normalChannelMapConfigs.AddRange(GetConfigs(totalsChannelMapConfig, new FundTangentIndTotNegMapConfig(_navigator)));
            normalChannelMapConfigs.AddRange(GetConfigs(totalsChannelMapConfig, new FundTangentCapTotPosMapConfig(_navigator)));
            normalChannelMapConfigs.AddRange(GetConfigs(totalsChannelMapConfig, new FundTangentCapTotNegMapConfig(_navigator)));

            // Inverter channels are added only for these two wirings. Any other wiring produces
            // none of the sixteen inverter measurement sets.
            if (phaseWiring == PhaseWiring.Inverter1W || phaseWiring == PhaseWiring.Inverter3W)
            {
                // The inverter config is built from the wiring alone. The measurement configs
                // still read the shared navigator, and IsValid still filters them.
                IChannelMapConfigs inverterChannelMapConfig = new InverterChannelMapConfig(phaseWiring);
                normalChannelMapConfigs.AddRange(GetConfigs(inverterChannelMapConfig, new InverterVoltageRmsMapConfig(_navigator)));
                normalChannelMapConfigs.AddRange(GetConfigs(inverterChannelMapConfig, new InverterVoltageAcMapConfig(_navigator)));
                normalChannelMapConfigs.AddRange(GetConfigs(inverterChannelMapConfig, new InverterVoltageDcMapConfig(_navigator)));
                normalChannelMapConfigs.AddRange(GetConfigs(inverterChannelMapConfig, new InverterCurrentRmsMapConfig(_navigator)));
                normalChannelMapConfigs.AddRange(GetConfigs(inverterChannelMapConfig, new InverterCurrentAcMapConfig(_navigator)));
                normalChannelMapConfigs.AddRange(GetConfigs(inverterChannelMapConfig, new InverterCurrentDcMapConfig(_navigator)));
                normalChannelMapConfigs.AddRange(GetConfigs(inverterChannelMapConfig, new InverterActivePowerPositiveMapConfig(_navigator)));
                normalChannelMapConfigs.AddRange(GetConfigs(inverterChannelMapConfig, new InverterActivePowerNegativeMapConfig(_navigator)));
                normalChannelMapConfigs.AddRange(GetConfigs(inverterChannelMapConfig, new InverterActivePowerDcPositiveMapConfig(_navigator)));
                normalChannelMapConfigs.AddRange(GetConfigs(inverterChannelMapConfig, new InverterActivePowerDcNegativeMapConfig(_navigator)));
                normalChannelMapConfigs.AddRange(GetConfigs(inverterChannelMapConfig, new InverterApparentPowerAcNegativeMapConfig(_navigator)));
                normalChannelMapConfigs.AddRange(GetConfigs(inverterChannelMapConfig, new InverterApparentPowerAcPositiveMapConfig(_navigator)));
                normalChannelMapConfigs.AddRange(GetConfigs(inverterChannelMapConfig, new InverterEfficiencyMapConfig(_navigator)));
                normalChannelMapConfigs.AddRange(GetConfigs(inverterChannelMapConfig, new InverterDcEnergyPositiveMapConfig(_navigator)));
                normalChannelMapConfigs.AddRange(GetConfigs(inverterChannelMapConfig, new InverterDcEnergyNegativeMapConfig(_navigator)));
                normalChannelMapConfigs.AddRange(GetConfigs(inverterChannelMapConfig, new InverterRippleFactorMapConfig(_navigator)));
            }

            // The filter factory is created and run once for each collection, so the two lists get
            // separate filter instances built from the same instrument and wiring.
            FilteredPQChannelMaps filter = new FilteredPQChannelMaps(new ChannelFilterFactory(_instrument, phaseWiring).Create(), normalChannelMapConfigs);
            FilteredPQChannelMaps base64ChannelMaps = new FilteredPQChannelMaps(new ChannelFilterFactory(_instrument, phaseWiring).Create(), base64HarmChannelContainer);
            // The general channels come first and the base64 harmonic channels second. On the
            // non-base64 path, the second collection wraps an empty list.
            return new PQChannelMapContainerCollection(filter, base64ChannelMaps);
        }
        /// <summary>
        /// Returns true for extended firmware major 1 unless InstrumentId is 1 with FirmwareId
        /// below 6. For major 2 or higher, it returns true unless InstrumentId is 2 with FirmwareId
        /// 0 or lower. Major 0 returns false. For example, 2.x with InstrumentId 2 and FirmwareId 0
        /// returns false.
        /// </summary>
        private static bool ShouldAddBase64HarmonicLogic(PQInstrument instrument)
        {
            // The Version constructor needs at least a major and a minor part, such as "2.1". Text
            // that is null or not in that form throws, and the exception leaves Build.
            Version firmwareVersionExtended = new Version(instrument.FirmwareVersionExtended);
            // For major 1, only InstrumentId 1 is held back, and only until FirmwareId reaches 6.
            // Any other InstrumentId passes.
            if (firmwareVersionExtended.Major == 1)
                return instrument.FileVersionNormalized.InstrumentId != 1 || instrument.FileVersionNormalized.FirmwareId >= 6;
            // Under major 2, the first clause is false, so any major 0 firmware lands here and
            // gets false.
            return firmwareVersionExtended.Major >= 2 && (instrument.FileVersionNormalized.InstrumentId != 2 || instrument.FileVersionNormalized.FirmwareId >= 1);
        }
        /// <summary>
        /// Asks the channel-side config for its containers, built from the given measurement
        /// configs, and keeps only those that pass IsValidated. The result is lazy, so validation
        /// happens when the caller enumerates it, which AddRange does at once.
        /// </summary>
        private IEnumerable<IChannelMapContainer> GetConfigs(IChannelMapConfigs channelConfigs,IMeasurementMapConfigs measurementConfigs)
        {
            // The explicit type on the range variable casts each element to IChannelMapContainer
            // before it is filtered.
            return from IChannelMapContainer mapContainer in channelConfigs.GetChannels(measurementConfigs) where IsValidated(mapContainer) select mapContainer;
        }
        /// <summary>
        /// Delegates validation to the container and passes it the shared navigator, so every check
        /// reads the same recording element that the measurement configs were built from.
        /// </summary>
        private bool IsValidated(IChannelMapContainer mapContainer)
        {
            return mapContainer.IsValid(_navigator);
        }
    }
}
