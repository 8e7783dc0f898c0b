/*
 * Reads a signalling-events XML file, first converting the binary input unless its extension is
 * already .xml, and appends one PQSignallingEvent per record to the first data record of the given
 * PQData. Each event's time axis is the first-packet time followed by every END_TIMES entry. Each
 * event gets six sub-events built by MapSubEvent: line voltages U12/U23/U31 for Delta or Aron
 * wiring, otherwise phase voltages U1/U2/U3, each once for signal frequency 1 and once for signal
 * frequency 2. A per-instance counter numbers the sub-events and keeps counting across calls to
 * Process.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using Elsalix.PowerView.V3.Common.Base;
using Elsalix.PowerView.V3.Common.Converters;
using Elsalix.PowerView.V3.Common.Extensions;
using Elsalix.PowerView.V3.Common.Xml.Deserializers;
using Elsalix.PowerView.V3.Common.Xml.SignallingEventsRecord;
using Elsalix.PowerView.PQ;
using ProjectUIF_PARAMS = Elsalix.PowerView.V3.Common.Xml.ProjectUIF_PARAMS;
using PhaseWiringLogic = Elsalix.PowerView.V3.Common.Logic.PhaseWiringLogic;

namespace Elsalix.PowerView.V3.Common.PQBuilding.Xml2PQData
{
    /// <summary>
    /// Holds one piece of state, _evtNumber, so sub-event numbers depend on how many records this
    /// instance has already processed.
    /// </summary>
    internal class SignallingEventProcessor : IProcessor
    {
        private readonly IBinaryToXmlConverter _binaryToXmlConverter;
        /// <summary>
        /// Raised by one in every MapSubEvent call and never reset, so each kept record uses six
        /// consecutive numbers (0–5 for the first, 6–11 for the second), continuing across later
        /// Process calls.
        /// </summary>
        private ulong _evtNumber;
        
        internal SignallingEventProcessor(IBinaryToXmlConverter binaryToXmlConverter)
        {
            _binaryToXmlConverter = binaryToXmlConverter;
        }

        /// <summary>
        /// Expects project.Items[1] to be the UIF parameters and Items[2] the records; the 'as'
        /// casts give null for any other type, and the member access right after them then throws.
        /// pqData must already hold a record at index 0 with a PQRecord.
        /// </summary>
        public void Process(string binaryPath, PQData pqData)
        {
            string xmlPath;
            // The comparison ignores case, so "data.XML" is read directly; any other extension, or
            // none, goes through the converter, and its returned path is deserialized instead.
            var extension = Path.GetExtension(binaryPath);
            if (extension != null && extension
                .Equals(".xml", StringComparison.InvariantCultureIgnoreCase))
            {
                xmlPath = binaryPath;
            }
            else
            {
                xmlPath = _binaryToXmlConverter.ConvertAndReturnPath(binaryPath);
            }

            var signallingEventsDeserializer = new SignallingEventsDeserializer(xmlPath);
            var project = signallingEventsDeserializer.Deserialize();
            var results = project.Items[2] as ProjectRECORDS;
            var uif = project.Items[1] as ProjectUIF_PARAMS;
            var records = results.SIGNALLING_RECORD;

            var logic = new PhaseWiringLogic();
            var phaseWiring = logic.GetPhaseWiring(uif.CONNECTION);

            var s1 = uif.SIGNALING.SIGNAL1.f;
            var s2 = uif.SIGNALING.SIGNAL2.f;
            // Both frequencies are parsed with the invariant culture, so "216.5" gives 216.5f; a
            // value that fails, such as "216,5", leaves the out value at 0 without an error.
            float.TryParse(s1, NumberStyles.Float, CultureInfo.InvariantCulture, out var f1);
            float.TryParse(s2, NumberStyles.Float, CultureInfo.InvariantCulture, out var f2);

            foreach (var signallingRecord in records)
            {
                var endTimes = signallingRecord.SIGNALLING_DATA.END_TIMES;
                // A record without END_TIME elements (read as null) or with an empty list skips only
                // this record; later records are still added.
                if(endTimes == null || !endTimes.Any()) continue;
                var pqSignallingEventDateTimes = new List<DateTime>();

                // FLAG goes through int.Parse, so a non-numeric value throws and ends the whole
                // Process call, including the records not yet handled.
                var pqSignallingEvent = new PQSignallingEvent
                {
                    TimeAxis = new PQTimeAxis(),
                    Flag = int.Parse(signallingRecord.SIGNALLING_PARAMS.FLAG),
                };

                var endTimeStructures = endTimes;
                var flagStructures = signallingRecord.SIGNALLING_DATA.flags.ToList();

                var triggerString = signallingRecord.SIGNALLING_PARAMS.TRIGGER;
                var firstTimeString = signallingRecord.SIGNALLING_PARAMS.TIME_FIRST_PACKET;

                // Unlike FLAG, a trigger that can't be parsed falls back to 0 instead of throwing;
                // this value is passed to every AddSubEvent call below.
                int.TryParse(triggerString, out int trigger);

                pqSignallingEvent.TriggeredPhase = trigger;

                // The first-packet time goes in first, so with three END_TIMES entries the axis
                // has four instants, index 0 being the start.
                pqSignallingEventDateTimes.Add(firstTimeString.ConvertTimeStructure());

                pqSignallingEventDateTimes.AddRange(endTimeStructures
                    .Select(SystemExtensions.ConvertTimeStructure));

                // Each flag element goes through int.Parse, so one non-numeric flag throws, just
                // as FLAG does.
                pqSignallingEvent.Flags = flagStructures.Select(s => int.Parse(s.Value)).ToList();

                pqSignallingEvent.TimeAxis.ActualDateTime = pqSignallingEventDateTimes.ToArray();
                pqSignallingEvent.TimeAxis.Representation = Representation.ActualValues;

                // Delta and Aron use the phase-to-phase channels with PhaseType.Line; every other
                // wiring uses the per-phase channels with PhaseType.Phase.
                if (phaseWiring == PhaseWiring.Delta || phaseWiring == PhaseWiring.Aron)
                {
                    var u12_sig1 = signallingRecord.SIGNALLING_DATA.U12_SIG1;
                    var u12_sig2 = signallingRecord.SIGNALLING_DATA.U12_SIG2;
                    var u23_sig1 = signallingRecord.SIGNALLING_DATA.U23_SIG1;
                    var u23_sig2 = signallingRecord.SIGNALLING_DATA.U23_SIG2;
                    var u31_sig1 = signallingRecord.SIGNALLING_DATA.U31_SIG1;
                    var u31_sig2 = signallingRecord.SIGNALLING_DATA.U31_SIG2;

                    // MapSubEvent runs before each AddSubEvent, so numbers follow call order: here
                    // U12, U23 and U31 for signal 1 get n, n+1, n+2, and the signal 2 ones get n+3
                    // to n+5.
                    pqSignallingEvent.AddSubEvent(
                            MapSubEvent(u12_sig1, signallingRecord.SIGNALLING_PARAMS,
                                signallingRecord.SIGNALLING_DATA, 1, PhaseType.Line, f1, pqSignallingEvent),
                            trigger, PQSignallingEvent.Trigger.Phase0);

                    pqSignallingEvent.AddSubEvent(
                        MapSubEvent(u23_sig1, signallingRecord.SIGNALLING_PARAMS, signallingRecord.SIGNALLING_DATA, 2,
                            PhaseType.Line, f1, pqSignallingEvent),
                        trigger, PQSignallingEvent.Trigger.Phase1);

                    pqSignallingEvent.AddSubEvent(
                        MapSubEvent(u31_sig1, signallingRecord.SIGNALLING_PARAMS, signallingRecord.SIGNALLING_DATA, 3,
                            PhaseType.Line, f1, pqSignallingEvent),
                        trigger, PQSignallingEvent.Trigger.Phase2);

                    pqSignallingEvent.AddSubEvent(
                        MapSubEvent(u12_sig2, signallingRecord.SIGNALLING_PARAMS, signallingRecord.SIGNALLING_DATA, 1,
                            PhaseType.Line, f2, pqSignallingEvent),
                        trigger, PQSignallingEvent.Trigger.Sig2Phase1);

                    pqSignallingEvent.AddSubEvent(
                        MapSubEvent(u23_sig2, signallingRecord.SIGNALLING_PARAMS, signallingRecord.SIGNALLING_DATA, 2,
                            PhaseType.Line, f2, pqSignallingEvent),
                        trigger, PQSignallingEvent.Trigger.Sig2Phase2);

                    pqSignallingEvent.AddSubEvent(
                        MapSubEvent(u31_sig2, signallingRecord.SIGNALLING_PARAMS, signallingRecord.SIGNALLING_DATA, 3,
                            PhaseType.Line, f2, pqSignallingEvent),
                        trigger, PQSignallingEvent.Trigger.Sig2Phase3);
                }
                else
                {
                    var u1_sig1 = signallingRecord.SIGNALLING_DATA.U1_SIG1;
                    var u1_sig2 = signallingRecord.SIGNALLING_DATA.U1_SIG2;
                    var u2_sig1 = signallingRecord.SIGNALLING_DATA.U2_SIG1;
                    var u2_sig2 = signallingRecord.SIGNALLING_DATA.U2_SIG2;
                    var u3_sig1 = signallingRecord.SIGNALLING_DATA.U3_SIG1;
                    var u3_sig2 = signallingRecord.SIGNALLING_DATA.U3_SIG2;

                    // This branch interleaves the calls: U1 sig1 gets n, U1 sig2 n+1, U2 sig1 n+2,
                    // U3 sig1 n+3, U2 sig2 n+4, U3 sig2 n+5. Changing the order changes the Number
                    // values.
                    pqSignallingEvent.AddSubEvent(
                            MapSubEvent(u1_sig1, signallingRecord.SIGNALLING_PARAMS, signallingRecord.SIGNALLING_DATA, 1,
                                PhaseType.Phase, f1, pqSignallingEvent),
                            trigger, PQSignallingEvent.Trigger.Phase0);
                    pqSignallingEvent.AddSubEvent(
                        MapSubEvent(u1_sig2, signallingRecord.SIGNALLING_PARAMS, signallingRecord.SIGNALLING_DATA, 1,
                            PhaseType.Phase, f2, pqSignallingEvent),
                        trigger, PQSignallingEvent.Trigger.Sig2Phase1);
                    pqSignallingEvent.AddSubEvent(
                        MapSubEvent(u2_sig1, signallingRecord.SIGNALLING_PARAMS, signallingRecord.SIGNALLING_DATA, 2,
                            PhaseType.Phase, f1, pqSignallingEvent),
                        trigger, PQSignallingEvent.Trigger.Phase1);
                    pqSignallingEvent.AddSubEvent(
                        MapSubEvent(u3_sig1, signallingRecord.SIGNALLING_PARAMS, signallingRecord.SIGNALLING_DATA, 3,
                            PhaseType.Phase, f1, pqSignallingEvent),
                        trigger, PQSignallingEvent.Trigger.Phase2);
                    pqSignallingEvent.AddSubEvent(
                        MapSubEvent(u2_sig2, signallingRecord.SIGNALLING_PARAMS, signallingRecord.SIGNALLING_DATA, 2,
                            PhaseType.Phase, f2, pqSignallingEvent),
                        trigger, PQSignallingEvent.Trigger.Sig2Phase2);
                    pqSignallingEvent.AddSubEvent(
                        MapSubEvent(u3_sig2, signallingRecord.SIGNALLING_PARAMS, signallingRecord.SIGNALLING_DATA, 3,
                            PhaseType.Phase, f2, pqSignallingEvent),
                        trigger, PQSignallingEvent.Trigger.Sig2Phase3);
                }

                // Events are appended in record order, leaving out the records skipped above.
                pqData.PQDataRecords[0].PQRecord.PQSignallingEventGroups.Add(pqSignallingEvent);
            }
        }

        /// <summary>
        /// Builds one sub-event. StartTime comes from the first packet and EndTime from the last
        /// END_TIMES entry, which exists because Process skips records without end times. TimeAxis
        /// and Flags are taken from the parent event.
        /// </summary>
        private PQSignallingEvent MapSubEvent(IEnumerable<U> rec, ProjectRECORDSSIGNALLING_RECORDSIGNALLING_PARAMS par,
            ProjectRECORDSSIGNALLING_RECORDSIGNALLING_DATA data, byte phaseNo, PhaseType phaseType, float freq, PQSignallingEvent parent)
        {
            // Parsed again from the same parameters, so the value matches the parent's Flag.
            var flag = int.Parse(par.FLAG);
            var p = new PQSignallingEvent
            {
                StartTime = par.TIME_FIRST_PACKET.ConvertTimeStructure(),
                EndTime = data.END_TIMES.Last().ConvertTimeStructure(),
                Unit = Unit.Volts,
                PhaseNo = phaseNo,
                PhaseType = phaseType,
                Values = MapChannel(rec).ToArray(),
                SigFreq = freq,
                TimeAxis = parent.TimeAxis,
                Flag = flag,
                Number = _evtNumber++,
                Flags = parent.Flags,
            };
            // Sets the ParentRecord of the TimeAxis taken from the parent to a new, empty
            // PQDataSingleRecord, not to the record that the event is later added to.
            p.TimeAxis.ParentRecord = new PQDataSingleRecord();

            return p;
        }

        /// <summary>
        /// Gives one float per input element in the same order, so the sample count equals the XML
        /// element count.
        /// </summary>
        private static List<float> MapChannel(IEnumerable<U> arr)
        {
            var ret = new List<float>();
            
            foreach (var u in arr)
            {
                // A value that fails to parse is stored as 0, not dropped, so the later samples
                // keep their positions.
                float.TryParse(u.Value, NumberStyles.Float, CultureInfo.InvariantCulture, out float value);

                ret.Add(value);
            }

            return ret;
        }
    }
}
