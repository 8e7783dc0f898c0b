/*
 * Turns one waveform XML export into a PQData object. The project is deserialized and its
 * parameters are used to build the instrument, time axis and channel list, which go into the
 * factory chain that produces the base data. Harmonic snapshot channels, per-window scalars and
 * vectors are then appended to the first data record. The helpers read and write the fields
 * _results, _data and _wiring, which GetPQData sets, so they only work when called from there and
 * in its order. That order is: base data, empty harmonic channels, PqData to fill them and add
 * scalars, and last Repair to re-reference the sequence angles. Each entry of RECORD_RESULTS is
 * one window, and its position is the window number stamped on every scalar and vector.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using Itenso.TimePeriod;
using Elsalix.PowerView.Common;
using Elsalix.PowerView.PQ;
using Elsalix.PowerView.PQ.Calculator;
using Elsalix.PowerView.V3.Common.Enumeration;
using Elsalix.PowerView.V3.Common.Logic;
using Elsalix.PowerView.V3.Common.PQBuilding.WaveformRecord;
using Elsalix.PowerView.V3.Common.Xml;
using Elsalix.PowerView.V3.Common.Xml.WaveformRecordFV18;
using ProjectUIF_PARAMS = Elsalix.PowerView.V3.Common.Xml.ProjectUIF_PARAMS;

namespace Elsalix.PowerView.V3.Common.PQBuilding.Xml2PQData
{
    /// <summary>
    /// Builder for waveform files. The constructor does no file access. Each call to GetPQData
    /// reads the file again, reassigns _results, _data and _wiring, and returns a newly built
    /// object.
    /// </summary>
    public class WaveformBuilderFV18 : IPQBuilder
    {
        /// <summary>
        /// Path of the XML file. It is read by GetPQData and also passed to the single-record
        /// builder.
        /// </summary>
        private readonly string _xmlPath;
        /// <summary>
        /// Maps the CONNECTION value from the UI parameters to a PhaseWiring.
        /// </summary>
        private readonly IPhaseWiringLogic _phaseWiringLogic;

        /// <summary>
        /// Records section of the deserialized project, holding one entry per window. It is null
        /// until GetPQData assigns it, and every helper below reads it.
        /// </summary>
        private ProjectRECORDS _results;

        /// <summary>
        /// Result of the base builder. Every helper appends its channels, scalars and vectors to
        /// PQDataRecords[0] of this object, so it must be assigned before any of them runs.
        /// </summary>
        private PQData _data;
        /// <summary>
        /// Wiring derived from the file. PqData checks this field in some branches and its wiring
        /// parameter in others; GetPQData passes the same value to both.
        /// </summary>
        private PhaseWiring _wiring;
        /// <summary>
        /// Used together with _wiring to decide whether the sequence-angle, symmetry-amplitude and
        /// symmetry-vector values are written for each window.
        /// </summary>
        private readonly FileVersion _fileVersion;

        /// <summary>
        /// Used only by GetPhaseDegrees.
        /// </summary>
        private readonly IScalarConverter<Double> _phaseConverter = new RadianToDegreesConverter();

        /// <summary>
        /// Only stores its arguments and creates the wiring logic. Parsing is deferred until
        /// GetPQData.
        /// </summary>
        public WaveformBuilderFV18(string xmlPath, FileVersion fileVersion)
        {
            _xmlPath = xmlPath;
            _phaseWiringLogic = new PhaseWiringLogic();
            _fileVersion = fileVersion;
        }

        public PQData GetPQData()
        {
            // Deserialization errors, such as a missing file or invalid XML, surface from this
            // call, before any field is set.
            var pr = XmlHelper<Project>.Deserialize(_xmlPath);

            // The deserialized project is expected to hold, in this order, the file header, the UI
            // parameters and the records. Any other layout fails on the casts.
            _results = (ProjectRECORDS)pr.Items[2];

            // The UI parameters feed the instrument, the wiring, the channel list, the clamp
            // builder and the single-record builder below.
            var pf = (ProjectUIF_PARAMS)pr.Items[1];
            // The header uses "as", so it may be null if item 0 is another type. The instrument
            // builder receives that null unchanged.
            var rh = pr.Items[0] as IProjectFILE_HEADER;

            // One instrument instance is shared by the channel list and the factory chain.
            var instr = new PQInstrumentFromXmlBuilder(pf.INSTRUMENT_DATA, rh).Create();

            // The same builder object is passed to WithTimeAxis below, so the sample count read
            // here and the record's time axis come from the same source.
            var ttaxis = new CachedPQTimeAxisBuilder(new WaveformTimeAxisBuilderFV18(_results.RECORD_RESULTS));

            // Cast to ulong further down for the single-record builder.
            var samples = ttaxis.Create().NumberOfSamples;
            // Sets the field before PqData and SingleTotalMeasurements read it.
            _wiring = _phaseWiringLogic.GetPhaseWiring(pf.CONNECTION);
            // Chooses which branch PqData takes: Phase reads the L1, L2 and L3 elements, and any
            // other type reads L12, L23 and L31.
            var phaseType = VoltagePhaseTypeLogic.GetPhaseTypeForVoltage(_wiring);
            var wfcl = new WaveFormChannelListFV18(_results, pf, phaseType, _wiring, instr);

            // Two parallel lists with one entry per window, in RECORD_RESULTS order, which the
            // single-record builder receives as arrays.
            var numUsedSamples = new List<int>();
            var usableSampleCount = new List<int>();

            foreach (var wfr in _results.RECORD_RESULTS)
            {
                // Int32.Parse throws if numUsedSamples is missing or not an integer. There is no
                // fallback value.
                numUsedSamples.Add(Int32.Parse(wfr.numUsedSamples));
                // When line-to-line data is absent (single-phase files), the scope sample count
                // falls back to the L1 phase.
                usableSampleCount.Add(wfr.L12?.SCOPE_U.Length ?? wfr.L1.SCOPE_U.Length);
            }

            // Clamp data built from the same UI parameters and handed only to the single-record
            // builder.
            var pc = new PowerMasterClampDataBuilder(pf);

            // Each With call registers a builder, and Build collects them into the parameters that
            // Builder consumes on the next line.
            var bb = PQFactoryParams.StartBuilding()
                .WithDataProperties(new PQDataPropertiesBuilder())
                .WithSiteProperties(new PQSiteBuilder())
                .WithDataSingleRecord(new PQDataSingleRecordBuilder((ulong)samples, pf, _xmlPath,
                    _results.RECORD_RESULTS.Length, usableSampleCount.ToArray(), numUsedSamples.ToArray(), pc))
                .WithInstrument(instr)
                .WithTimeAxis(ttaxis)
                .WithRecord(new PQRecordBuilder(wfcl)).Build();

            // The waveform record type supplies the main and sub type that the generic Builder
            // stamps on the result.
            var pqb = new Builder(bb, RecordType.WaveForm.GetMainType(), RecordType.WaveForm.GetSubType());


            // Everything after this line writes into this object, so it must be assigned before
            // BuildChannels runs.
            _data = pqb.GetPQData();

            // Harmonic channels must exist before PqData runs, because GetHarmonics looks them up
            // by quantity type and phase number and only fills the channels it finds.
            BuildChannels(phaseType, _wiring, QuantityType.VoltageHarmonic, Unit.Percent);
            // Each call adds the same set of channel slots, one per harmonic order and phase, for
            // a different quantity type.
            BuildChannels(phaseType, _wiring, QuantityType.CurrentHarmonic, Unit.Percent);
            BuildChannels(phaseType, _wiring, QuantityType.VoltageInterHarmonic, Unit.Percent);
            BuildChannels(phaseType, _wiring, QuantityType.CurrentInterHarmonic, Unit.Percent);

            // PqData returns _data itself, so data and _data refer to the same object.
            var data = PqData(phaseType, _wiring);

            // Must run after PqData, because the sync-angle scalars it rewrites are added in
            // SingleTotalMeasurements.
            Repair(data.PQDataRecords[0], _results.RECORD_RESULTS.Length);

            // The returned object already includes the re-referenced sequence angles.
            return data;
        }

        /**
            Fault over DAB8:
            When 64bit PowerView model compute angle difference, RAW angle difference is
            re-written sometimes with wrong value (RAW angle is ok). To fix this, we
            manually compute all angle differences from reference harmonics.
        */

        private void Repair(PQDataSingleRecord dataPqDataRecord, int windows)
        {
            // The reference vector is taken from the angles already grouped for the window, using
            // the frequency sync quantity chosen in the record's actual settings.
            var angle = new ReferenceAngleFromSync<ScalarValue>();

            // GroupBy keeps groups in the order in which each key first appears. These types are
            // added only by the last loop in PqData, with windows 0, 1, 2 and so on, so group k
            // holds window k. The query is deferred: IsEmpty and each ElementAt run the filter and
            // grouping again over all scalars. Rewriting Value changes neither QuantityType nor
            // Window, so the groups stay the same on each run.
            var scalars = dataPqDataRecord.PQRecord.PQAllScalars.Where(x => x.QuantityInfo.QuantityType == QuantityType.VoltageUnbalancePositivePhase ||
                                                                        x.QuantityInfo.QuantityType == QuantityType.VoltageUnbalanceNegativePhase ||
                                                                        x.QuantityInfo.QuantityType == QuantityType.VoltageUnbalanceZeroPhase ||
                                                                        x.QuantityInfo.QuantityType == QuantityType.CurrentUnbalancePositivePhase ||
                                                                        x.QuantityInfo.QuantityType == QuantityType.CurrentUnbalanceNegativePhase ||
                                                                        x.QuantityInfo.QuantityType == QuantityType.CurrentUnbalanceZeroPhase)
                .GroupBy(x => x.Window);

            // There are no sync-angle scalars when SymScalarsSupported returned false for this
            // wiring and file version, so there is nothing to re-reference.
            if (scalars.IsEmpty()) return;

            // The windows argument comes from GetPQData as RECORD_RESULTS.Length. When supported,
            // each window holds six of these scalars: three voltage angles and three current
            // angles.
            for (int window = 0; window < windows; window++)
            {
                // Assumes the groups come out in window order 0..windows-1 and that every window
                // has at least one sync-angle scalar. If fewer groups exist than windows,
                // ElementAt throws.
                var currentWindow = scalars.ElementAt(window);
                
                // This runs before any measurement in the window is rewritten, so the reference
                // comes from the raw angles rather than from values already shifted.
                var currentWindowMeasurement = angle.GetSymReferenceVector(currentWindow, dataPqDataRecord.PQRecordProperties.ActualSettingsUsed.FrequencySyncQuantity.QuantityType);

                // Read once per window, before the loop below, so every measurement in the window
                // is shifted by the same amount.
                var referenceAngle = currentWindowMeasurement.Value;

                // The group contains only the six filtered types, so the check below passes for
                // every member.
                foreach (var measurement in currentWindow)
                {
                    if (measurement.QuantityInfo.QuantityType == QuantityType.VoltageUnbalancePositivePhase ||
                        measurement.QuantityInfo.QuantityType == QuantityType.VoltageUnbalanceNegativePhase ||
                        measurement.QuantityInfo.QuantityType == QuantityType.VoltageUnbalanceZeroPhase ||
                        measurement.QuantityInfo.QuantityType == QuantityType.CurrentUnbalancePositivePhase ||
                        measurement.QuantityInfo.QuantityType == QuantityType.CurrentUnbalanceNegativePhase ||
                        measurement.QuantityInfo.QuantityType == QuantityType.CurrentUnbalanceZeroPhase)
                    {
                        // Worked case: a raw value of 30 with reference 120 gives -90, which is
                        // already in range and is stored as it is.
                        var phaseDiff = measurement.Value;
                        // Removes the sync reference angle so each phase is measured relative to
                        // the reference for this window. The result is folded back into -180..180;
                        // e.g. 170 - (-100) = 270 becomes -90, and -170 - 100 = -270 becomes 90.
                        phaseDiff = phaseDiff - referenceAngle;
                        // The fold runs once in each direction, so it only handles differences
                        // within one extra turn. That covers inputs that are each within
                        // -180..180, where the raw difference stays inside -360..360.
                        if (phaseDiff < -180) phaseDiff += 360;
                        if (phaseDiff > 180.0) phaseDiff -= 360.0;
                        // Written back in place. The scalar stays in PQAllScalars with its window
                        // and quantity unchanged.
                        measurement.Value = phaseDiff;
                    }

                }
            }
        }

        /// <summary>
        /// Appends per-window data to _data: frequency, harmonic channel data, per-phase values and
        /// totals. It returns _data itself. The harmonic channels must already exist from
        /// BuildChannels, or GetHarmonics finds nothing to fill.
        /// </summary>
        private PQData PqData(PhaseType phaseType, PhaseWiring wiring)
        {
            // Selector for the phase-0 element. It defaults to N and feeds both the neutral
            // harmonics and the phase-0 per-window values.
            Func<ProjectRECORDSRECORD_RESULTS, ProjectRECORDSRECORD_RESULTSL> neutral = x => x.N;
            // With Narod4 or Lneg4 wiring, the "neutral" slot (phase 0) is read from the INV
            // element instead of N.
            if (_wiring == PhaseWiring.Inverter3W || _wiring == PhaseWiring.Inverter1W)
            {
                neutral = s => s.INV;
            }

            // Shared window index. It is reset to 0 before each per-phase loop, so every loop
            // numbers its windows 0..n-1 in RECORD_RESULTS order.
            var counter = 0;

            // Frequency is tagged with phase number 1 in both branches. Only the phase type
            // differs.
            if (phaseType == PhaseType.Phase)
            {
                // Frequency is stored once per window, indexed by a running counter, so the window
                // index matches the position in RECORD_RESULTS.
                foreach (var i in _results.RECORD_RESULTS.Select(x => x.L1))
                {
                    // f_200ms is stored as the text read from the file. counter++ passes the
                    // current window and then advances it.
                    _data.PQDataRecords[0].PQRecord.PQAllScalars.Add(new ScalarValue(new QuantityInfo(QuantityType.Frequency,
                        PhaseType.Phase, 1), i.f_200ms, counter++));
                }
            }
            else
            {
                foreach (var i in _results.RECORD_RESULTS.Select(x => x.L12))
                {
                    _data.PQDataRecords[0].PQRecord.PQAllScalars.Add(new ScalarValue(new QuantityInfo(QuantityType.Frequency,
                        PhaseType.Line, 1), i.f_200ms, counter++));
                }
            }

            /*************************************************************************
             THD Harmonics
             *************************************************************************/

            if (phaseType == PhaseType.Phase)
            {
                // The selector is typed v[] but GetHarmonics takes Func<..., object>. Delegate
                // covariance allows the assignment because v[] is a reference type.
                Func<ProjectRECORDSRECORD_RESULTS, v[]> p = x => x.L1.HARM_U;
                // Phase number 1 matches the phase-1 channels that BuildChannels created for this
                // quantity type.
                GetHarmonics(p, QuantityType.VoltageHarmonic, 1);

                p = x => x.L1.INTER_HARM_U;
                GetHarmonics(p, QuantityType.VoltageInterHarmonic, 1);

                p = x => x.L1.HARM_I;
                GetHarmonics(p, QuantityType.CurrentHarmonic, 1);

                p = x => x.L1.INTER_HARM_I;
                GetHarmonics(p, QuantityType.CurrentInterHarmonic, 1);

                // Reset, because the frequency loop left counter at the number of windows.
                counter = 0;

                foreach (var i in _results.RECORD_RESULTS.Select(x => x.L1))
                {
                    // L1 values become phase 1 for every wiring.
                    SingleMeasurements(counter++, i, phaseType, 1);
                }

                // Neutral harmonics are skipped for Narod4 and Lneg4. Their INV element still
                // feeds the per-window scalars just below.
                if (_wiring != PhaseWiring.Inverter3W && _wiring != PhaseWiring.Inverter1W)
                {
                    // Calls neutral(x), so the same selector decides where phase 0 is read from.
                    p = x => neutral(x).HARM_U;
                    GetHarmonics(p, QuantityType.VoltageHarmonic, 0);

                    p = x => neutral(x).INTER_HARM_U;
                    GetHarmonics(p, QuantityType.VoltageInterHarmonic, 0);

                    p = x => neutral(x).HARM_I;
                    GetHarmonics(p, QuantityType.CurrentHarmonic, 0);

                    p = x => neutral(x).INTER_HARM_I;
                    GetHarmonics(p, QuantityType.CurrentInterHarmonic, 0);
                }

                counter = 0;

                // Phase-0 per-window values are written for every wiring in the Phase branch, from
                // N or from INV, depending on neutral.
                foreach (var i in _results.RECORD_RESULTS.Select(neutral))
                {
                    SingleMeasurements(counter++, i, phaseType, 0);
                }

                // L2 is read for every wiring except Single and Lneg4. L3 additionally requires
                // that the wiring is not Two.
                if (wiring != PhaseWiring.OneWire && wiring != PhaseWiring.Inverter1W)
                {
                    // Phase 2 data. BuildChannels created phase-2 channels even for wirings that
                    // skip this block, and those channels stay empty.
                    p = x => x.L2.HARM_U;
                    GetHarmonics(p, QuantityType.VoltageHarmonic, 2);

                    p = x => x.L2.INTER_HARM_U;
                    GetHarmonics(p, QuantityType.VoltageInterHarmonic, 2);

                    p = x => x.L2.HARM_I;
                    GetHarmonics(p, QuantityType.CurrentHarmonic, 2);

                    p = x => x.L2.INTER_HARM_I;
                    GetHarmonics(p, QuantityType.CurrentInterHarmonic, 2);

                    counter = 0;

                    foreach (var i in _results.RECORD_RESULTS.Select(x => x.L2))
                    {
                        SingleMeasurements(counter++, i, phaseType, 2);
                    }

                    // The L3 block is nested, so it also requires that the outer wiring check
                    // passed.
                    if (wiring != PhaseWiring.TwoWire)
                    {
                        p = x => x.L3.HARM_U;
                        GetHarmonics(p, QuantityType.VoltageHarmonic, 3);

                        p = x => x.L3.INTER_HARM_U;
                        GetHarmonics(p, QuantityType.VoltageInterHarmonic, 3);

                        p = x => x.L3.HARM_I;
                        GetHarmonics(p, QuantityType.CurrentHarmonic, 3);

                        p = x => x.L3.INTER_HARM_I;
                        GetHarmonics(p, QuantityType.CurrentInterHarmonic, 3);

                        counter = 0;

                        // L3 values become phase 3, with window numbers restarting at 0.
                        foreach (var i in _results.RECORD_RESULTS.Select(x => x.L3))
                        {
                            SingleMeasurements(counter++, i, phaseType, 3);
                        }
                    }
                }
            }
            else
            {
                // Non-single phase types read line-to-line elements L12, L23 and L31 as phases 1,
                // 2 and 3. No neutral (phase 0) data is filled here.
                Func<ProjectRECORDSRECORD_RESULTS, v[]> p = x => x.L12.HARM_U;
                // The line-to-line branch calls GetHarmonics in a different order from the Phase
                // branch. Each call touches only channels of its own type and phase, so the order
                // does not change the result.
                GetHarmonics(p, QuantityType.VoltageHarmonic, 1);

                p = x => x.L12.HARM_I;
                GetHarmonics(p, QuantityType.CurrentHarmonic, 1);

                p = x => x.L12.INTER_HARM_U;
                GetHarmonics(p, QuantityType.VoltageInterHarmonic, 1);

                p = x => x.L12.INTER_HARM_I;
                GetHarmonics(p, QuantityType.CurrentInterHarmonic, 1);

                counter = 0;

                // L12 values are tagged with the line phase type for voltage, and
                // SingleMeasurements tags current values as Phase.
                foreach (var i in _results.RECORD_RESULTS.Select(x => x.L12))
                {
                    SingleMeasurements(counter++, i, phaseType, 1);
                }

                p = x => x.L23.HARM_U;
                GetHarmonics(p, QuantityType.VoltageHarmonic, 2);

                p = x => x.L23.HARM_I;
                GetHarmonics(p, QuantityType.CurrentHarmonic, 2);

                p = x => x.L23.INTER_HARM_U;
                GetHarmonics(p, QuantityType.VoltageInterHarmonic, 2);

                p = x => x.L23.INTER_HARM_I;
                GetHarmonics(p, QuantityType.CurrentInterHarmonic, 2);

                counter = 0;

                // L23 is stored as phase number 2.
                foreach (var i in _results.RECORD_RESULTS.Select(x => x.L23))
                {
                    SingleMeasurements(counter++, i, phaseType, 2);
                }

                p = x => x.L31.HARM_U;
                GetHarmonics(p, QuantityType.VoltageHarmonic, 3);

                p = x => x.L31.HARM_I;
                GetHarmonics(p, QuantityType.CurrentHarmonic, 3);

                p = x => x.L31.INTER_HARM_U;
                GetHarmonics(p, QuantityType.VoltageInterHarmonic, 3);

                p = x => x.L31.INTER_HARM_I;
                GetHarmonics(p, QuantityType.CurrentInterHarmonic, 3);

                counter = 0;

                // L31 is stored as phase number 3.
                foreach (var i in _results.RECORD_RESULTS.Select(x => x.L31))
                {
                    SingleMeasurements(counter++, i, phaseType, 3);
                }
            }

            /*************************************************************************
             Power values
             *************************************************************************/

            counter = 0;

            // Totals are stored with PhaseType.Totals and phase number 0, sharing the window
            // counter scheme of the per-phase values.
            foreach (var result in _results.RECORD_RESULTS.Select(x => x.RESULTS))
            {
                // Totals are read from each record's RESULTS element. The sequence angles that
                // Repair later rewrites are added here.
                SingleTotalMeasurements(counter++, result, PhaseType.Totals, 0);
            }

            // Same reference that GetPQData holds in _data.
            return _data;
        }

        /// <summary>
        /// Creates empty snapshot channels for one quantity type, grouped by harmonic order. For
        /// each order, phases 0 to 3 are added one after another, so with 51 orders and four phases
        /// this is 204 channels, and 153 for Delta or ThreeWire.
        /// </summary>
        private void BuildChannels(PhaseType phaseType, PhaseWiring wiring, QuantityType qType, Unit unit)
        {
            // At most 51 harmonic orders (0..50), or fewer if the first record carries a shorter
            // HARM_U list. The length is always taken from HARM_U, even when building current or
            // inter-harmonic channels.
            var maximum = 51;

            // Uses the first record only, and throws if RECORD_RESULTS is empty. Single-phase
            // files carry L1, while others carry L12.
            if (_results.RECORD_RESULTS.FirstOrDefault().L1 != null)
            {
                // Example: if the first L1 record has 41 HARM_U entries, maximum becomes 41 and
                // orders 0..40 get channels.
                if (maximum > _results.RECORD_RESULTS.First().L1.HARM_U.Length)
                {
                    maximum = _results.RECORD_RESULTS.First().L1.HARM_U.Length;
                }
            }
            else if (maximum > _results.RECORD_RESULTS.First().L12.HARM_U.Length)
            {
                // Line-to-line files take the limit from the first L12 record's HARM_U length
                // instead.
                maximum = _results.RECORD_RESULTS.First().L12.HARM_U.Length;
            }


            // Harmonic order is the outer loop. Filtering by type and phase in GetHarmonics
            // therefore yields channels in ascending order, which matches array index i.
            for (int i = 0; i < maximum; i++)
            {
                PQChannel channel;

                // Open-delta and three-wire connections get no phase-0 channel. Phases 1 to 3 are
                // always built.
                if (wiring != PhaseWiring.Delta && wiring != PhaseWiring.ThreeWire)
                {
                    // Phase 0 receives a channel slot for every other wiring. It is filled only if
                    // GetHarmonics is called for phase 0.
                    channel = BuildSingleChannel(phaseType, wiring, 0, i, qType, IntervalType.Undefined, unit);
                    _data.PQDataRecords[0].PQRecord.PQChannels.Add(channel);
                }

                // Phases 1 to 3 are built regardless of wiring, including OneWire. GetHarmonics
                // leaves unused phases without data.
                channel = BuildSingleChannel(phaseType, wiring, 1, i, qType, IntervalType.Undefined, unit);
                _data.PQDataRecords[0].PQRecord.PQChannels.Add(channel);

                channel = BuildSingleChannel(phaseType, wiring, 2, i, qType, IntervalType.Undefined, unit);
                _data.PQDataRecords[0].PQRecord.PQChannels.Add(channel);

                channel = BuildSingleChannel(phaseType, wiring, 3, i, qType, IntervalType.Undefined, unit);
                _data.PQDataRecords[0].PQRecord.PQChannels.Add(channel);
            }
        }

        /// <summary>
        /// Builds one channel for the given quantity, phase and harmonic order. The wiring is
        /// passed to the channel builder, and the interval type and unit go to the channel's single
        /// measurement.
        /// </summary>
        private PQChannel BuildSingleChannel(PhaseType phaseType, PhaseWiring wiring, int phaseNr, int harmNo,
            QuantityType qType, IntervalType iType, Unit unit)
        {
            // Marked as a harmonic-list snapshot, with the harmonic number set to the order index
            // from BuildChannels.
            var pqChannel = new PQChannelBuilder(wiring).StartBuilding()
                .WithQuantityType(qType)
                .WithPhaseType(phaseType)
                .WithPhaseNumber(phaseNr)
                .WithHarmonicNumber(harmNo)
                .WithIsHarmonicListSnapshot(true)
                .Build();

            // Exactly one measurement is added. GetHarmonics writes into PQMeasurements[0], so it
            // must stay first.
            pqChannel.PQMeasurements.Add(new PQMeasurement(iType, unit));

            return pqChannel;
        }

        /// <summary>
        /// Fills channels of one quantity type and phase number from a per-record harmonic array.
        /// Channel i receives element i of each record's array, one value per window. The selector
        /// is applied to every record, so a missing element, such as an absent L2, throws rather
        /// than being skipped.
        /// </summary>
        private void GetHarmonics(Func<ProjectRECORDSRECORD_RESULTS, object> p,
            QuantityType qType, int phaseNo)
        {
            // ToList fixes the filtered channel list, so indexing by i below does not filter the
            // full channel list again.
            var lstChannels = _data.PQDataRecords[0].PQRecord.PQChannels
                .Where(x => x.QuantityInfo.QuantityType == qType && x.QuantityInfo.PhaseNumber == phaseNo)
                .ToList();

            // One value per window. This is also the length of the array passed to SetData.
            var upperBound = _results.RECORD_RESULTS.Length;
            // If no channel matches the type and phase, the count is 0 and nothing is read.
            var numberOfChannels = lstChannels.Count;

            // Channel i is filled from element i of each record's array, so channel order must
            // match harmonic order. The channel list comes back in the order BuildChannels added
            // them.
            for (int i = 0; i < numberOfChannels; i++)
            {
                int counterArg = 0;
                // One slot per window. Every record must supply at least numberOfChannels entries,
                // or item[i] throws.
                float[] temporaryValues = new float[upperBound];

                // Select is deferred, so the selector runs again over all records for each channel
                // index i.
                var lstResults = _results.RECORD_RESULTS.Select(p);
                // If the first record's array is empty, no channel of this type and phase is
                // filled, and those channels keep no data.
                if (!((v[])lstResults.First()).Any())
                {
                    break;
                }

                foreach (v[] item in lstResults)
                {
                    float tempFloat;
                    // Unparsable values become NaN, so one bad entry does not shift or drop the
                    // other windows.
                    if (float.TryParse(item[i].Value, NumberStyles.Any, CultureInfo.InvariantCulture, out tempFloat))
                    {
                        temporaryValues[counterArg] = tempFloat;;
                    }
                    else
                    {
                        temporaryValues[counterArg] = float.NaN;
                    }
                    counterArg++;
                }

                // Replaces the data of the channel's only measurement with the values for all
                // windows.
                lstChannels.ElementAt(i).PQMeasurements[0].SetData(temporaryValues);
            }
        }

        /// <summary>
        /// Adds the total (three-phase) values for one window: sequence values, and symmetry values
        /// where supported, from SYM; then power and energy from POWER_ENERGY_TOTAL. Values are
        /// passed on as the file text, except the angles converted by GetPhaseDegrees.
        /// </summary>
        private void SingleTotalMeasurements(int window, ProjectRECORDSRECORD_RESULTSRESULTS results,
            PhaseType phase, int phaseNum)
        {
            // Sequence magnitudes are written for every wiring and file version. Only the block
            // below depends on support.
            var symValues = results.SYM;
            _data.PQDataRecords[0].PQRecord.PQAllScalars.Add(new ScalarValue(
                new QuantityInfo(QuantityType.PositiveSequenceVoltage, phase, phaseNum), symValues.SYM_Um, window));
            _data.PQDataRecords[0].PQRecord.PQAllScalars.Add(new ScalarValue(
                new QuantityInfo(QuantityType.PositiveSequenceCurrent, phase, phaseNum), symValues.SYM_Im, window));
            _data.PQDataRecords[0].PQRecord.PQAllScalars.Add(new ScalarValue(
                new QuantityInfo(QuantityType.ZeroSequenceVoltage, phase, phaseNum), symValues.SYM_Uo, window));
            _data.PQDataRecords[0].PQRecord.PQAllScalars.Add(new ScalarValue(
                new QuantityInfo(QuantityType.ZeroSequenceCurrent, phase, phaseNum), symValues.SYM_Io, window));

            // Symmetry phase angles, amplitudes and vectors exist only where the wiring and file
            // version support them. Otherwise Repair finds nothing to rewrite.
            if (SupportedSettingsProvider.SymScalarsSupported(_wiring, _fileVersion))
            {
                // The file's positive, negative and zero sequence angles are stored under the U1,
                // U2 and U3 sync slots respectively, in degrees. The same applies to currents and
                // I1..I3.
                _data.PQDataRecords[0].PQRecord.PQAllScalars.Add(new ScalarValue(
                    new QuantityInfo(QuantityType.VoltageUnbalancePositivePhase, phase, phaseNum)
                    ,
                    GetPhaseDegrees(symValues.Up.phase), window));
                // Each angle goes through GetPhaseDegrees, so unparsable text becomes "0" rather
                // than being skipped.
                _data.PQDataRecords[0].PQRecord.PQAllScalars.Add(new ScalarValue(
                    new QuantityInfo(QuantityType.VoltageUnbalanceNegativePhase, phase, phaseNum)
                    ,
                    GetPhaseDegrees(symValues.Um.phase), window));
                _data.PQDataRecords[0].PQRecord.PQAllScalars.Add(new ScalarValue(
                    new QuantityInfo(QuantityType.VoltageUnbalanceZeroPhase, phase, phaseNum)
                    ,
                    GetPhaseDegrees(symValues.Uo.phase), window));

                // The three current angles use the same phase type and number as the voltage
                // angles, so Repair groups all six per window.
                _data.PQDataRecords[0].PQRecord.PQAllScalars.Add(new ScalarValue(
                    new QuantityInfo(QuantityType.CurrentUnbalancePositivePhase, phase, phaseNum)
                    ,
                    GetPhaseDegrees(symValues.Ip.phase), window));
                _data.PQDataRecords[0].PQRecord.PQAllScalars.Add(new ScalarValue(
                    new QuantityInfo(QuantityType.CurrentUnbalanceNegativePhase, phase, phaseNum)
                    ,
                    GetPhaseDegrees(symValues.Im.phase), window));
                _data.PQDataRecords[0].PQRecord.PQAllScalars.Add(new ScalarValue(
                    new QuantityInfo(QuantityType.CurrentUnbalanceZeroPhase, phase, phaseNum)
                    ,
                    GetPhaseDegrees(symValues.Io.phase), window));

                // Symmetry amplitudes are stored as the raw A text, while the vectors below parse
                // the same A with NumberStyles.Float.
                _data.PQDataRecords[0].PQRecord.PQAllScalars.Add(new ScalarValue(
                    new QuantityInfo(QuantityType.VoltageSymmetryPositive, phase, phaseNum)
                    ,
                    symValues.Up.A, window));
                _data.PQDataRecords[0].PQRecord.PQAllScalars.Add(new ScalarValue(
                    new QuantityInfo(QuantityType.VoltageSymmetryNegative, phase, phaseNum)
                    ,
                    symValues.Um.A, window));
                _data.PQDataRecords[0].PQRecord.PQAllScalars.Add(new ScalarValue(
                    new QuantityInfo(QuantityType.VoltageSymmetryZero, phase, phaseNum)
                    ,
                    symValues.Uo.A, window));

                _data.PQDataRecords[0].PQRecord.PQAllScalars.Add(new ScalarValue(
                    new QuantityInfo(QuantityType.CurrentSymmetryPositive, phase, phaseNum)
                    ,
                    symValues.Ip.A, window));
                _data.PQDataRecords[0].PQRecord.PQAllScalars.Add(new ScalarValue(
                    new QuantityInfo(QuantityType.CurrentSymmetryNegative, phase, phaseNum)
                    ,
                    symValues.Im.A, window));
                _data.PQDataRecords[0].PQRecord.PQAllScalars.Add(new ScalarValue(
                    new QuantityInfo(QuantityType.CurrentSymmetryZero, phase, phaseNum)
                    ,
                    symValues.Io.A, window));

                // Vectors store the raw phase value read from the file as their angle, not the
                // degree conversion, and are rescaled to amplitude A.
                ManipulateSysmmetryValues(window, phase, phaseNum, symValues.Uo, QuantityType.VoltageSymmetryZero, QuantityType.Voltage);
                // Zero, positive and negative sequence vectors are added for voltage and current.
                // The unit type passed here fixes each vector's unit.
                ManipulateSysmmetryValues(window, phase, phaseNum, symValues.Io, QuantityType.CurrentSymmetryZero, QuantityType.Current);

                ManipulateSysmmetryValues(window, phase, phaseNum, symValues.Up, QuantityType.VoltageSymmetryPositive, QuantityType.Voltage);
                ManipulateSysmmetryValues(window, phase, phaseNum, symValues.Ip, QuantityType.CurrentSymmetryPositive, QuantityType.Current);

                ManipulateSysmmetryValues(window, phase, phaseNum, symValues.Um, QuantityType.VoltageSymmetryNegative, QuantityType.Voltage);
                ManipulateSysmmetryValues(window, phase, phaseNum, symValues.Im, QuantityType.CurrentSymmetryNegative, QuantityType.Current);               
            }

            /*************************************************************************
             Power energy values
             *************************************************************************/
            var powValues = results.POWER_ENERGY_TOTAL;

            // Totals for active and reactive power, from POWER_ENERGY_TOTAL.
            _data.PQDataRecords[0].PQRecord.PQAllScalars.Add(new ScalarValue(new QuantityInfo(QuantityType.ActivePower,
                phase, phaseNum), powValues.P, window));
            _data.PQDataRecords[0].PQRecord.PQAllScalars.Add(new ScalarValue(new QuantityInfo(QuantityType.ReactivePower,
                phase, phaseNum), powValues.Q, window));
            _data.PQDataRecords[0].PQRecord.PQAllScalars.Add(new ScalarValue(
                new QuantityInfo(QuantityType.ApparentPower, phase, phaseNum), powValues.Sv, window));
            _data.PQDataRecords[0].PQRecord.PQAllScalars.Add(new ScalarValue(new QuantityInfo(QuantityType.ApparentPowerEffective,
                phase, phaseNum), powValues.Se, window));
            _data.PQDataRecords[0].PQRecord.PQAllScalars.Add(new ScalarValue(
                new QuantityInfo(QuantityType.FundamentalApparentPower, phase, phaseNum), powValues.SpFund, window));
            _data.PQDataRecords[0].PQRecord.PQAllScalars.Add(new ScalarValue(
                new QuantityInfo(QuantityType.UnbalancedFundamentalApparentPower, phase, phaseNum), powValues.SfundU, window));
            _data.PQDataRecords[0].PQRecord.PQAllScalars.Add(new ScalarValue(
                new QuantityInfo(QuantityType.FundamentalActivePower, phase, phaseNum), powValues.PpFund, window));
            _data.PQDataRecords[0].PQRecord.PQAllScalars.Add(
                new ScalarValue(new QuantityInfo(QuantityType.FundamentalReactivePower, phase, phaseNum),
                    powValues.QpFund, window));
            _data.PQDataRecords[0].PQRecord.PQAllScalars.Add(new ScalarValue(
                new QuantityInfo(QuantityType.ApparentReactivePower, phase, phaseNum), powValues.SeN, window));
            _data.PQDataRecords[0].PQRecord.PQAllScalars.Add(new ScalarValue(new QuantityInfo(QuantityType.CurrentDistortionReactivePower,
                phase, phaseNum), powValues.DeI, window));
            _data.PQDataRecords[0].PQRecord.PQAllScalars.Add(new ScalarValue(new QuantityInfo(QuantityType.VoltageDistortionReactivePower,
                phase, phaseNum), powValues.DeV, window));
            _data.PQDataRecords[0].PQRecord.PQAllScalars.Add(new ScalarValue(
                new QuantityInfo(QuantityType.ApparentHarmonicPower, phase, phaseNum), powValues.SeH, window));
            _data.PQDataRecords[0].PQRecord.PQAllScalars.Add(new ScalarValue(new QuantityInfo(QuantityType.HarmonicActivePower,
                phase, phaseNum), powValues.Ph, window));
            _data.PQDataRecords[0].PQRecord.PQAllScalars.Add(new ScalarValue(new QuantityInfo(QuantityType.HarmonicDistortionReactivePower,
                phase, phaseNum), powValues.DeH, window));
            // PFe, PFpFund and PFv are objects whose value field holds the number. A null object
            // throws here.
            _data.PQDataRecords[0].PQRecord.PQAllScalars.Add(new ScalarValue(new QuantityInfo(QuantityType.PowerFactorEffective, phase,
                phaseNum), powValues.PFe.value, window));
            _data.PQDataRecords[0].PQRecord.PQAllScalars.Add(new ScalarValue(
                new QuantityInfo(QuantityType.DisplacementFactor, phase, phaseNum), powValues.PFpFund.value, window));
            _data.PQDataRecords[0].PQRecord.PQAllScalars.Add(new ScalarValue(
                new QuantityInfo(QuantityType.HarmonicPollution, phase, phaseNum), powValues.HP, window));
            _data.PQDataRecords[0].PQRecord.PQAllScalars.Add(new ScalarValue(
                new QuantityInfo(QuantityType.LoadUnbalance, phase, phaseNum), powValues.LUfund, window));
            // Positive and negative active energy, then fundamental reactive energy, stored per
            // window like the power values.
            _data.PQDataRecords[0].PQRecord.PQAllScalars.Add(new ScalarValue(
                new QuantityInfo(QuantityType.ActiveEnergyPositive, phase, phaseNum), powValues.Ep_p, window));
            _data.PQDataRecords[0].PQRecord.PQAllScalars.Add(new ScalarValue(
                new QuantityInfo(QuantityType.ActiveEnergyNegative, phase, phaseNum), powValues.Ep_m, window));
            _data.PQDataRecords[0].PQRecord.PQAllScalars.Add(new ScalarValue(
                new QuantityInfo(QuantityType.FundamentalReactiveEnergyPositive, phase, phaseNum), powValues.Eq_p, window));
            _data.PQDataRecords[0].PQRecord.PQAllScalars.Add(new ScalarValue(
                new QuantityInfo(QuantityType.FundamentalReactiveEnergyNegative, phase, phaseNum), powValues.Eq_m, window));


            _data.PQDataRecords[0].PQRecord.PQAllScalars.Add(new ScalarValue(
                new QuantityInfo(QuantityType.PowerFactor, phase, phaseNum), powValues.PFv.value, window));
            // Sa and Qa are added before the PFa check, so they exist even in files without PFa.
            _data.PQDataRecords[0].PQRecord.PQAllScalars.Add(new ScalarValue(
                new QuantityInfo(QuantityType.ApparentPowerArithmetic, phase, phaseNum), powValues.Sa, window));
            _data.PQDataRecords[0].PQRecord.PQAllScalars.Add(new ScalarValue(
                new QuantityInfo(QuantityType.ReactivePowerArithmetic, phase, phaseNum), powValues.Qa, window));


            // The following block requires PFa. Files without it stop after the unbalanced-power
            // scalars above.
            if (powValues.PFa == null) return;

            /***********OBJEKTBEZOGENE KENNGRÖßEN *****************************/
            _data.PQDataRecords[0].PQRecord.PQAllScalars.Add(
                new ScalarValue(new QuantityInfo(QuantityType.Tangens, phase, phaseNum), powValues.tgF.value,
                    window));
            // These repeat the unbalanced apparent and reactive scalars already added above, so
            // this window holds them twice.
            _data.PQDataRecords[0].PQRecord.PQAllScalars.Add(new ScalarValue(
                new QuantityInfo(QuantityType.ApparentPowerArithmetic, phase, phaseNum), powValues.Sa, window));
            // After this line, ReactivePowerArithmetic also appears twice for this window.
            _data.PQDataRecords[0].PQRecord.PQAllScalars.Add(new ScalarValue(
                new QuantityInfo(QuantityType.ReactivePowerArithmetic, phase, phaseNum), powValues.Qa, window));
            _data.PQDataRecords[0].PQRecord.PQAllScalars.Add(new ScalarValue(
                new QuantityInfo(QuantityType.PowerFactorArithmetic, phase, phaseNum), powValues.PFa.value, window));
            // FundamentalActivePower was already added from PpFund. Here it is added again from
            // Pfund, so this window holds it twice.
            _data.PQDataRecords[0].PQRecord.PQAllScalars.Add(new ScalarValue(
                new QuantityInfo(QuantityType.FundamentalActivePower, phase, phaseNum), powValues.Pfund, window));
            _data.PQDataRecords[0].PQRecord.PQAllScalars.Add(new ScalarValue(
                new QuantityInfo(QuantityType.FundamentalReactivePowerVector, phase, phaseNum), powValues.QvFund, window));
            _data.PQDataRecords[0].PQRecord.PQAllScalars.Add(new ScalarValue(
                new QuantityInfo(QuantityType.FundamentalApparentPowerVector, phase, phaseNum), powValues.SvFund, window));
            // PFvFund, PFaFund and PFa are dereferenced through .value. Only PFa is checked for
            // null above.
            _data.PQDataRecords[0].PQRecord.PQAllScalars.Add(new ScalarValue(
                new QuantityInfo(QuantityType.FundamentalPowerFactorVector, phase, phaseNum), powValues.PFvFund.value, window));
            _data.PQDataRecords[0].PQRecord.PQAllScalars.Add(new ScalarValue(
                new QuantityInfo(QuantityType.FundamentalApparentPowerArithmetic, phase, phaseNum), powValues.SaFund, window));
            _data.PQDataRecords[0].PQRecord.PQAllScalars.Add(new ScalarValue(
                new QuantityInfo(QuantityType.FundamentalReactivePowerArithmetic, phase, phaseNum), powValues.QaFund, window));
            _data.PQDataRecords[0].PQRecord.PQAllScalars.Add(new ScalarValue(
                new QuantityInfo(QuantityType.FundamentalPowerFactorArithmetic, phase, phaseNum), powValues.PFaFund.value, window));
        }

        /// <summary>
        /// Converts a radian string to degrees text. If parsing fails, TryParse leaves 0, so the
        /// angle becomes "0" rather than an error.
        /// </summary>
        private string GetPhaseDegrees(string radians)
        {
            // Left at 0 when the parse fails, because TryParse sets the out value to its default.
            double phaseInRadians;
            double.TryParse(radians, NumberStyles.Any, CultureInfo.InvariantCulture, out phaseInRadians);
            // The invariant culture makes the text use "." as the decimal separator on every
            // machine, which matches how the other values are parsed.
            return _phaseConverter.Convert(phaseInRadians).ToString(CultureInfo.InvariantCulture);
        }

        /// <summary>
        /// Adds a vector only when the amplitude parses. An unparsable angle still yields a vector
        /// with NaN angle.
        /// </summary>
        private void ManipulateSysmmetryValues(int window, PhaseType phase, int phaseNum, ProjectRECORDSRECORD_RESULTSRESULTSSYMUO sym, QuantityType symmetryType, QuantityType unitType)
        {
            // NumberStyles.Float accepts a sign, a decimal point and an exponent, but not
            // thousands separators.
            double value;
            if (double.TryParse(sym.A, NumberStyles.Float, CultureInfo.InvariantCulture, out value))
            {
                double angle;
                if (!double.TryParse(sym.phase, NumberStyles.Float, CultureInfo.InvariantCulture, out angle)) angle = double.NaN;
                // The vector is constructed from the raw sym.phase value and then receives the
                // parsed amplitude through Rescale, so its angle is not in degrees like the scalar
                // angles.
                var scalar = new VectorValue(angle)
                {
                    QuantityInfo = new QuantityInfo(symmetryType, phase, phaseNum),
                    UnitInfo = new UnitInfo(unitType),
                    Window = window
                };
                scalar.Rescale(value);
                // Vectors go into PQVectors, a separate list from PQAllScalars, so Repair does not
                // touch them.
                _data.PQDataRecords[0].PQRecord.PQVectors.Add(scalar);
            }
        }

        /// <summary>
        /// Per-phase voltage and current values for one window. Voltage uses the given phase type,
        /// while current-related values are always tagged PhaseType.Phase.
        /// </summary>
        private void SingleMeasurements(int window, IProjectRECORDSRECORD_RESULTS results,
            PhaseType phase, int phaseNum)
        {
            // The vector angle comes from PHASE_U and its magnitude from harmonic order 1 (the
            // fundamental). If either fails to parse, no vector is added.
            var value = results.PHASE_U;
            // Both PHASE_U and the fundamental must parse for the voltage vector to be added. A
            // failure in either one skips only this vector, not the scalars below.
            double dValue;
            if (double.TryParse(value, NumberStyles.Float, CultureInfo.InvariantCulture, out dValue))
            {
                var vector = new VectorValue(dValue)
                {
                    QuantityInfo = new QuantityInfo(QuantityType.Voltage, phase, phaseNum),
                    UnitInfo = new UnitInfo(QuantityType.Voltage),
                    Window = window
                };

                double dFundValue;
                // Element 1 is the fundamental because index 0 holds order 0. This needs at least
                // two harmonic entries.
                if (double.TryParse(results.HARM_U.ElementAt(1).Value,
                    NumberStyles.Float, CultureInfo.InvariantCulture, out dFundValue))
                {
                    // Example: PHASE_U "0.5" and HARM_U[1] "230.1" yield a vector with angle 0.5
                    // and amplitude 230.1.
                    vector.Rescale(dFundValue);
                    _data.PQDataRecords[0].PQRecord.PQVectors.Add(vector);
                }
            }

            // The current vector follows the same steps with PHASE_I and HARM_I[1]. It also needs
            // at least two HARM_I entries.
            value = results.PHASE_I;
            double dValueI;
            if (double.TryParse(value, NumberStyles.Float, CultureInfo.InvariantCulture, out dValueI))
            {
                var vectorI = new VectorValue(dValueI)
                {
                    QuantityInfo = new QuantityInfo(QuantityType.Current, PhaseType.Phase, phaseNum),
                    UnitInfo = new UnitInfo(QuantityType.Current),
                    Window = window
                };

                double dFundValueI;
                if (double.TryParse(results.HARM_I.ElementAt(1).Value,
                    NumberStyles.Float, CultureInfo.InvariantCulture, out dFundValueI))
                {
                    vectorI.Rescale(dFundValueI);
                    _data.PQDataRecords[0].PQRecord.PQVectors.Add(vectorI);
                }
            }

            // From here on, values are passed as the file text without parsing, so an unparsable
            // value is stored rather than dropped.
            value = results.UL;
            _data.PQDataRecords[0].PQRecord.PQAllScalars.Add(
                new ScalarValue(new QuantityInfo(QuantityType.Voltage, phase, phaseNum)
                    , value, window));

            value = results.IL;
            _data.PQDataRecords[0].PQRecord.PQAllScalars.Add(
                new ScalarValue(new QuantityInfo(QuantityType.Current, PhaseType.Phase, phaseNum)
                    , value, window));

            value = results.THD_I;
            _data.PQDataRecords[0].PQRecord.PQAllScalars.Add(
                new ScalarValue(new QuantityInfo(QuantityType.CurrentTHD, PhaseType.Phase, phaseNum),
                    value, window));

            value = results.THD_U;
            _data.PQDataRecords[0].PQRecord.PQAllScalars.Add(
                new ScalarValue(new QuantityInfo(QuantityType.VoltageTHD, phase, phaseNum),
                    value, window));

            // CurrentTHD and VoltageTHD are each added twice per window. The _PR variants are
            // distinguished only by the Percent unit.
            value = results.THD_I_PR;
            _data.PQDataRecords[0].PQRecord.PQAllScalars.Add(
                new ScalarValue(new QuantityInfo(QuantityType.CurrentTHD, PhaseType.Phase, phaseNum),
                    value, window, Unit.Percent));

            value = results.THD_U_PR;
            _data.PQDataRecords[0].PQRecord.PQAllScalars.Add(
                new ScalarValue(new QuantityInfo(QuantityType.VoltageTHD, phase, phaseNum),
                    value, window, Unit.Percent));

            /*************************************************************************
             Flicker
             *************************************************************************/
            foreach (var flk in results.FLICKER)
            {
                // One set of three flicker scalars is added per FLICKER entry. Several entries
                // give several scalars of the same type in one window, and an empty list gives
                // none.
                _data.PQDataRecords[0].PQRecord.PQAllScalars.Add(new ScalarValue(
                    new QuantityInfo(QuantityType.FlickerPLT, phase, phaseNum), flk.P_LT, window));
                _data.PQDataRecords[0].PQRecord.PQAllScalars.Add(new ScalarValue(
                    new QuantityInfo(QuantityType.FlickerPST, phase, phaseNum), flk.P_ST, window));
                _data.PQDataRecords[0].PQRecord.PQAllScalars.Add(new ScalarValue(
                    new QuantityInfo(QuantityType.FlickerPST1min, phase, phaseNum), flk.P_ST_1MIN, window));
            }

            /*************************************************************************
             Max/Min/Peak/CF
             *************************************************************************/
            value = results.MAX12_U;
            // Extremes are added for every phase number, including phase 0. Voltage uses the given
            // phase type and current uses Phase.
            _data.PQDataRecords[0].PQRecord.PQAllScalars.Add(
                new ScalarValue(new QuantityInfo(QuantityType.VoltageMaxRmsSincePeakReset, phase, phaseNum), value, window));

            value = results.MAX12_I;
            _data.PQDataRecords[0].PQRecord.PQAllScalars.Add(
                new ScalarValue(new QuantityInfo(QuantityType.CurrentMaxRmsSincePeakReset, PhaseType.Phase, phaseNum), value, window));

            value = results.MIN12_U;
            _data.PQDataRecords[0].PQRecord.PQAllScalars.Add(
                new ScalarValue(new QuantityInfo(QuantityType.VoltageMinRmsSincePeakReset, phase, phaseNum), value, window));

            value = results.MIN12_I;
            _data.PQDataRecords[0].PQRecord.PQAllScalars.Add(
                new ScalarValue(new QuantityInfo(QuantityType.CurrentMinRmsSincePeakReset, PhaseType.Phase, phaseNum), value, window));

            value = results.PEAK_U;
            _data.PQDataRecords[0].PQRecord.PQAllScalars.Add(
                new ScalarValue(new QuantityInfo(QuantityType.VoltageMaxPeak, phase, phaseNum), value, window));

            value = results.PEAK_I;
            _data.PQDataRecords[0].PQRecord.PQAllScalars.Add(
                new ScalarValue(new QuantityInfo(QuantityType.CurrentMaxPeak, PhaseType.Phase, phaseNum), value, window));

            value = results.CF_U;
            _data.PQDataRecords[0].PQRecord.PQAllScalars.Add(
                new ScalarValue(new QuantityInfo(QuantityType.VoltageCrestFactor, phase, phaseNum), value, window));

            value = results.CF_I;
            _data.PQDataRecords[0].PQRecord.PQAllScalars.Add(
                new ScalarValue(new QuantityInfo(QuantityType.CurrentCrestFactor, PhaseType.Phase, phaseNum), value, window));


            // The neutral or INV phase (0) has no per-phase power block, so it stops after the
            // extremes.
            if (phaseNum == 0) return;

            // POWER_ENERGY is read only for phases 1 to 3. For phase 0 the method has already
            // returned.
            var ig = results.POWER_ENERGY;

            value = ig.P;
            // Per-phase active power is tagged with the given phase type and number, unlike the
            // totals, which use PhaseType.Totals and phase 0.
            _data.PQDataRecords[0].PQRecord.PQAllScalars.Add(new ScalarValue(new QuantityInfo(QuantityType.ActivePower, phase, phaseNum),
                value, window));
            value = ig.Q;
            _data.PQDataRecords[0].PQRecord.PQAllScalars.Add(new ScalarValue(new QuantityInfo(QuantityType.ReactivePower, phase, phaseNum),
                value, window));

            // Only the first PF and DPF entries are used. An empty list throws.
            value = ig.PF.ToList()[0].value;
            _data.PQDataRecords[0].PQRecord.PQAllScalars.Add(new ScalarValue(
                new QuantityInfo(QuantityType.PowerFactor, phase, phaseNum), value, window));

            // Only element 0 of the displacement-factor list is stored, as for PF above.
            value = ig.DPF.ToList()[0].value;
            _data.PQDataRecords[0].PQRecord.PQAllScalars.Add(new ScalarValue(
                new QuantityInfo(QuantityType.DisplacementFactor, phase, phaseNum), value, window));

            // Apparent power closes the per-phase block.
            value = ig.S;
            _data.PQDataRecords[0].PQRecord.PQAllScalars.Add(new ScalarValue(
                new QuantityInfo(QuantityType.ApparentPower, phase, phaseNum), value, window));
        }
    }
}
