/*
 * Creates one ExportFilter, tagged with a fixed Guid and an optional name, and fills it with a
 * hard-coded list of filter elements that describe power-quality quantities for export. The
 * constructor creates the filter and sets its Version. BuildFilter then appends every element
 * through AddFilterElement and returns that same filter object. Each element comes from a new
 * FilterElementBuilder chain that sets the quantity, interval type, unit, phase type and phase
 * number, and every element asks for the minimum interval. The field _eFilter is the only state,
 * so the constructor runs first and each BuildFilter call adds to whatever earlier calls left
 * there.
 */
using System;
using Elsalix.PowerView.PQ;

namespace Elsalix.PowerView.Presentation.Export.FilterBuilder
{
    /// <summary>
    /// Implements IExportFilterBuilder, and BuildFilter takes no inputs, so the element list, its
    /// order and the identifier are all fixed in code. Two instances make the same sequence of
    /// AddFilterElement calls and pass the same Guid; only the name given to the constructor can
    /// differ between them.
    /// </summary>
    public class Evmeno15minExportFilterBuilder : IExportFilterBuilder
    {
        /// <summary>
        /// This is an instance auto-property initializer, so it runs before the constructor body,
        /// which is what lets the constructor pass MyGuid into ExportFilter. The string is a
        /// constant, so every instance carries an equal Guid. Guid.Parse would throw
        /// FormatException during construction if the literal were edited into an invalid form.
        /// </summary>
        public Guid MyGuid { get; } = Guid.Parse("06a27a0a-79be-4d19-b475-d912b5dad698");

        /// <summary>
        /// The property has no setter and no initializer, and nothing in this class writes it, so
        /// it always holds Int32's default of 0. Any value meant to reach the filter has to be in
        /// place before the constructor copies it, because that copy happens only once.
        /// </summary>
        public Int32 FilterVersion { get; }

        /// <summary>
        /// The one filter this builder owns: it is created in the constructor, appended to by
        /// BuildFilter and returned by reference. readonly only fixes the reference. The object it
        /// points to keeps changing with each BuildFilter call, even after a caller has received
        /// it.
        /// </summary>
        private readonly ExportFilter _eFilter;

        /// <summary>
        /// The name goes to ExportFilter without any check, so whatever the caller passes, null
        /// included, reaches that constructor unchanged. Nothing here adds elements. Until
        /// BuildFilter runs, the filter holds only what ExportFilter's own constructor put in it,
        /// and no one else can reach it, because only BuildFilter returns the field.
        /// </summary>
        public Evmeno15minExportFilterBuilder(String name = "")
        {
            // This must come before the Version assignment below, which writes onto this object.
            // The Guid passed here is the value already set by the property initializer.
            this._eFilter = new ExportFilter(name, MyGuid);
            // Copies FilterVersion once, at construction, so the filter's Version starts as 0.
            // BuildFilter never touches Version again.
            this._eFilter.Version = this.FilterVersion;
        }

        /// <summary>
        /// Builds the elements block by block. Most quantities get a loop over phase numbers 1 to
        /// 3, followed, either at once or in a grouped block later, by one all-phases entry with
        /// phase number 0. On a new builder's first call this makes 39 three-pass loops (117
        /// elements) plus 41 single entries, for 158 AddFilterElement calls in all. The method
        /// works on the existing _eFilter rather than a new filter, so a second call repeats all
        /// 158 calls on the same object.
        /// </summary>
        public ExportFilter BuildFilter()
        {
            //------------------------tension minimum by phase (id=14)
            for (int pI = 1; pI <= 3; pI++)
            {
                // Per-phase entries use PhaseType.Phase with phase numbers 1, 2 and 3. The loop
                // bound fixes the export at three phases.
                var filterElement = new FilterElementBuilder()
                    .WithQuantity(QuantityType.Voltage)
                    .WithIntervalType(BasicIntervalType.Min)
                    .WithUnit(Unit.Volts)
                    .WithPhase(PhaseType.Phase)
                    .WithPhaseNo(pI)
                    .Build();
                // The method's first three AddFilterElement calls happen here, one per pass. Each
                // pass starts a new FilterElementBuilder, so no setting made for one phase carries
                // into the next.
                this._eFilter.AddFilterElement(filterElement);
            }

            //------------------------tension minimum of all phases  (id=14)
            var filterElementTensionMinAllPhases = new FilterElementBuilder()
                .WithQuantity(QuantityType.Voltage)
                .WithIntervalType(BasicIntervalType.Min)
                .WithUnit(Unit.Volts)
                .WithPhase(PhaseType.Phase)
                .WithPhaseNo(0)
                .Build();
            // This total and the current and unbalance totals below mark "all phases" as OnePhase
            // with phase number 0. The later totals use PhaseType.Totals with phase number 0.
            // Anything matching totals has to accept both forms.
            this._eFilter.AddFilterElement(filterElementTensionMinAllPhases);

            //------------------------tension minimum phase to phase (id=14)
            for (int pI = 1; pI <= 3; pI++)
            {
                // Same quantity, interval and unit as the per-phase voltage block, but with
                // PhaseType.Line. Phase numbers 1 to 3 are reused, so PhaseType is the only field
                // separating these three from the first three elements. No phase 0 entry is added
                // for this Line set anywhere in the method.
                var filterElement = new FilterElementBuilder()
                    .WithQuantity(QuantityType.Voltage)
                    .WithIntervalType(BasicIntervalType.Min)
                    .WithUnit(Unit.Volts)
                    .WithPhase(PhaseType.Line)
                    .WithPhaseNo(pI)
                    .Build();
                // After this loop the method has made seven calls: three per-phase voltage
                // entries, one voltage entry with phase 0, and these three Line entries.
                this._eFilter.AddFilterElement(filterElement);
            }

            //------------------------minimum current by phase (id=15)
            for (int pI = 1; pI <= 3; pI++)
            {
                // Mirrors the per-phase voltage block with QuantityType.Current. The all-phases
                // current entry that follows relies on phase 0 to stand apart from these phases 1
                // to 3, so the two ranges must not overlap if either is changed.
                var filterElement = new FilterElementBuilder()
                    .WithQuantity(QuantityType.Current)
                    .WithIntervalType(BasicIntervalType.Min)
                    .WithUnit(Unit.Volts)
                    .WithPhase(PhaseType.Phase)
                    .WithPhaseNo(pI)
                    .Build();
                // Calls 8 to 10 land here. The next entry is the current taken over all phases.
                this._eFilter.AddFilterElement(filterElement);
            }

            //------------------------minimum current of all phases  (id=15)
            var filterElementCurrentMinAllPhases = new FilterElementBuilder()
                .WithQuantity(QuantityType.Current)
                .WithIntervalType(BasicIntervalType.Min)
                .WithUnit(Unit.Volts)
                .WithPhase(PhaseType.Phase)
                .WithPhaseNo(0)
                .Build();
            // This entry and the three above share quantity, interval, unit and PhaseType.Phase.
            // WithPhaseNo(0) is the single difference, so a consumer can tell the current total
            // apart only by its phase number. This is call 11.
            this._eFilter.AddFilterElement(filterElementCurrentMinAllPhases);

            //Frequency FreqDev -----------------------------------------------------------------------
            //FreqDev per phase minimum value (id=32)
            for (int pI = 1; pI <= 3; pI++)
            {
                // FreqDev gets per-phase entries only. Unlike voltage, current and unbalance, no
                // phase 0 or Totals entry for FreqDev is added anywhere in this method.
                var filterElement = new FilterElementBuilder()
                    .WithQuantity(QuantityType.FreqDev)
                    .WithIntervalType(BasicIntervalType.Min)
                    .WithUnit(Unit.Volts)
                    .WithPhase(PhaseType.Phase)
                    .WithPhaseNo(pI)
                    .Build();
                // Fourteen calls have been made after this loop; the unbalance block comes next.
                this._eFilter.AddFilterElement(filterElement);
            }

            //------------------------TensionUnbalance minimum (id=28)
            for (int pI = 1; pI <= 3; pI++)
            {
                // Unlike the blocks around it, unbalance uses the Min3s interval and
                // Unit.Percent. Its all-phases element below repeats both, so the two must be
                // changed together.
                var filterElement = new FilterElementBuilder()
                    .WithQuantity(QuantityType.TensionUnbalance)
                    .WithIntervalType(BasicIntervalType.Min)
                    .WithUnit(Unit.Percent)
                    .WithPhase(PhaseType.Phase)
                    .WithPhaseNo(pI)
                    .Build();
                // These are calls 15 to 17. The unbalance set, here and in its phase 0 entry
                // below, holds the only four elements in the method built with Unit.Percent; every
                // other element passes Unit.Volts.
                this._eFilter.AddFilterElement(filterElement);
            }

            //------------------------TensionUnbalance minimum of all phases (id=28)
            var filterElementTensionUnbalanceMinAllPhases = new FilterElementBuilder()
                .WithQuantity(QuantityType.TensionUnbalance)
                .WithIntervalType(BasicIntervalType.Min)
                .WithUnit(Unit.Percent)
                .WithPhase(PhaseType.Phase)
                .WithPhaseNo(0)
                .Build();
            // This is call 18, and the last of the three all-phases entries that use
            // PhaseType.Phase. Every later all-phases entry in this method uses PhaseType.Totals
            // instead.
            this._eFilter.AddFilterElement(filterElementTensionUnbalanceMinAllPhases);

            //---------Neutral current (id=47)
            for (int pI = 1; pI <= 3; pI++)
            {
                // Despite the local's name, these are per-phase entries: pI supplies phase numbers
                // 1 to 3 with PhaseType.Phase, and the quantity is NeutralCurrent. Many later
                // blocks reuse the same local name for other quantities, so only the WithQuantity
                // argument tells them apart.
                var filterElementNeutralCurrentMinAllPhases = new FilterElementBuilder()
                    .WithQuantity(QuantityType.NeutralCurrent)
                    .WithIntervalType(BasicIntervalType.Min)
                    .WithUnit(Unit.Volts)
                    .WithPhase(PhaseType.Phase)
                    .WithPhaseNo(pI)
                    .Build();
                // Calls 19 to 21.
                this._eFilter.AddFilterElement(filterElementNeutralCurrentMinAllPhases);
            }

            //---------Peak Neutral current (id=48)
            for (int pI = 1; pI <= 3; pI++)
            {
                // NeutralCurrentPeak follows the same three-phase pattern. Its builder chain
                // differs from the neutral current loop above only in the quantity.
                var filterElementNeutralCurrentMaxAllPhases = new FilterElementBuilder()
                    .WithQuantity(QuantityType.NeutralCurrentPeak)
                    .WithIntervalType(BasicIntervalType.Min)
                    .WithUnit(Unit.Volts)
                    .WithPhase(PhaseType.Phase)
                    .WithPhaseNo(pI)
                    .Build();
                // Calls 22 to 24. From here on, the all-phases entries for a group come after all
                // of that group's per-phase loops, not straight after each loop.
                this._eFilter.AddFilterElement(filterElementNeutralCurrentMaxAllPhases);
            }

            // This is the first element in the method with PhaseType.Totals. From here on, each
            // all-phases entry pairs PhaseType.Totals with phase number 0, so it differs from the
            // per-phase entries in two fields, not just the phase number.
            var filterElementNeutralCurrentMinAllPhasesA = new FilterElementBuilder()
                .WithQuantity(QuantityType.NeutralCurrent)
                .WithIntervalType(BasicIntervalType.Min)
                .WithUnit(Unit.Volts)
                .WithPhase(PhaseType.Totals)
                .WithPhaseNo(0)
                .Build();
            // Call 25 adds the NeutralCurrent total. The peak total comes next, in the same order
            // as the two loops above.
            this._eFilter.AddFilterElement(filterElementNeutralCurrentMinAllPhasesA);

            //Neutral current peak / all phases (id=48)
            var filterElementNeutralCurrentMinB = new FilterElementBuilder()
                .WithQuantity(QuantityType.NeutralCurrentPeak)
                .WithIntervalType(BasicIntervalType.Min)
                .WithUnit(Unit.Volts)
                .WithPhase(PhaseType.Totals)
                .WithPhaseNo(0)
                .Build();
            // Call 26 closes the neutral group, with the totals in loop order: NeutralCurrent,
            // then NeutralCurrentPeak.
            this._eFilter.AddFilterElement(filterElementNeutralCurrentMinB);




            //---------Flicker Pst (id=139)
            for (int pI = 1; pI <= 3; pI++)
            {
                // FlickerPST per phase, calls 27 to 29. As in the neutral group, both flicker
                // loops run first and their two Totals entries follow together. FlickerPST and
                // FlickerPLT are separate enum members from FlickerPstMax, FlickerPltMax,
                // FlickerPstTotal and FlickerPltTotal, which are used much later.
                var filterElementNeutralCurrentMaxAllPhases = new FilterElementBuilder()
                    .WithQuantity(QuantityType.FlickerPST)
                    .WithIntervalType(BasicIntervalType.Min)
                    .WithUnit(Unit.Volts)
                    .WithPhase(PhaseType.Phase)
                    .WithPhaseNo(pI)
                    .Build();
                this._eFilter.AddFilterElement(filterElementNeutralCurrentMaxAllPhases);
            }

            //--------Flicker Plt (id=140)
            for (int pI = 1; pI <= 3; pI++)
            {
                // FlickerPLT per phase, calls 30 to 32.
                var filterElementNeutralCurrentMaxAllPhases = new FilterElementBuilder()
                    .WithQuantity(QuantityType.FlickerPLT)
                    .WithIntervalType(BasicIntervalType.Min)
                    .WithUnit(Unit.Volts)
                    .WithPhase(PhaseType.Phase)
                    .WithPhaseNo(pI)
                    .Build();
                this._eFilter.AddFilterElement(filterElementNeutralCurrentMaxAllPhases);
            }

            // Totals for FlickerPST (call 33) and then FlickerPLT (call 34), in the same order as
            // the loops. A flicker quantity added above keeps the group's shape only if it also
            // gets a Totals entry here.
            var filterElementFlickerPstMinA = new FilterElementBuilder()
                .WithQuantity(QuantityType.FlickerPST)
                .WithIntervalType(BasicIntervalType.Min)
                .WithUnit(Unit.Volts)
                .WithPhase(PhaseType.Totals)
                .WithPhaseNo(0)
                .Build();
            this._eFilter.AddFilterElement(filterElementFlickerPstMinA);

            var filterElementFlickerPltMinA = new FilterElementBuilder()
                .WithQuantity(QuantityType.FlickerPLT)
                .WithIntervalType(BasicIntervalType.Min)
                .WithUnit(Unit.Volts)
                .WithPhase(PhaseType.Totals)
                .WithPhaseNo(0)
                .Build();
            this._eFilter.AddFilterElement(filterElementFlickerPltMinA);


            //--------- INTh - id=156
            for (int pI = 1; pI <= 3; pI++)
            {
                // The first of a pair, NeutralCurrentI2h and then NeutralCurrentI3h, three phases
                // each, followed by their two Totals entries. These are different enum members
                // from I2Harmonic and I3Harmonic near the end of the method.
                var filterElementNeutralCurrentMaxAllPhases = new FilterElementBuilder()
                    .WithQuantity(QuantityType.NeutralCurrentI2h)
                    .WithIntervalType(BasicIntervalType.Min)
                    .WithUnit(Unit.Volts)
                    .WithPhase(PhaseType.Phase)
                    .WithPhaseNo(pI)
                    .Build();
                // Calls 35 to 37.
                this._eFilter.AddFilterElement(filterElementNeutralCurrentMaxAllPhases);
            }

            //--------- INTh - id=157
            for (int pI = 1; pI <= 3; pI++)
            {
                // NeutralCurrentI3h per phase, calls 38 to 40.
                var filterElementNeutralCurrentMaxAllPhases = new FilterElementBuilder()
                    .WithQuantity(QuantityType.NeutralCurrentI3h)
                    .WithIntervalType(BasicIntervalType.Min)
                    .WithUnit(Unit.Volts)
                    .WithPhase(PhaseType.Phase)
                    .WithPhaseNo(pI)
                    .Build();
                this._eFilter.AddFilterElement(filterElementNeutralCurrentMaxAllPhases);
            }

            //--------- INTh - id=156
            var filterElementNeutralCurrentI2hMinA = new FilterElementBuilder()
                .WithQuantity(QuantityType.NeutralCurrentI2h)
                .WithIntervalType(BasicIntervalType.Min)
                .WithUnit(Unit.Volts)
                .WithPhase(PhaseType.Totals)
                .WithPhaseNo(0)
                .Build();
            // Call 41 adds NeutralCurrentI2h over all phases, with PhaseType.Totals and phase 0.
            this._eFilter.AddFilterElement(filterElementNeutralCurrentI2hMinA);

            //--------- INTh - id=157
            var filterElementNeutralCurrentI3hMinA = new FilterElementBuilder()
                .WithQuantity(QuantityType.NeutralCurrentI3h)
                .WithIntervalType(BasicIntervalType.Min)
                .WithUnit(Unit.Volts)
                .WithPhase(PhaseType.Totals)
                .WithPhaseNo(0)
                .Build();
            // Call 42 ends the pair; the next group widens to four quantities.
            this._eFilter.AddFilterElement(filterElementNeutralCurrentI3hMinA);

            //--------- ICW - id=165
            for (int pI = 1; pI <= 3; pI++)
            {
                // Four per-phase loops run in a row: CounterInterharmonics, PhotoFlicker,
                // DetectionInterharmonics and MarkedSignalsVoltage, giving calls 43 to 54. Their
                // four Totals entries then follow in the same quantity order as calls 55 to 58.
                var filterElementNeutralCurrentMaxAllPhases = new FilterElementBuilder()
                    .WithQuantity(QuantityType.CounterInterharmonics)
                    .WithIntervalType(BasicIntervalType.Min)
                    .WithUnit(Unit.Volts)
                    .WithPhase(PhaseType.Phase)
                    .WithPhaseNo(pI)
                    .Build();
                this._eFilter.AddFilterElement(filterElementNeutralCurrentMaxAllPhases);
            }

            //--------- ip - id=166
            for (int pI = 1; pI <= 3; pI++)
            {
                // PhotoFlicker per phase, calls 46 to 48.
                var filterElementNeutralCurrentMaxAllPhases = new FilterElementBuilder()
                    .WithQuantity(QuantityType.PhotoFlicker)
                    .WithIntervalType(BasicIntervalType.Min)
                    .WithUnit(Unit.Volts)
                    .WithPhase(PhaseType.Phase)
                    .WithPhaseNo(pI)
                    .Build();
                this._eFilter.AddFilterElement(filterElementNeutralCurrentMaxAllPhases);
            }

            //--------- ip - id=169
            for (int pI = 1; pI <= 3; pI++)
            {
                // DetectionInterharmonics per phase, calls 49 to 51. It comes before
                // MarkedSignalsVoltage here and again in the Totals below.
                var filterElementNeutralCurrentMaxAllPhases = new FilterElementBuilder()
                    .WithQuantity(QuantityType.DetectionInterharmonics)
                    .WithIntervalType(BasicIntervalType.Min)
                    .WithUnit(Unit.Volts)
                    .WithPhase(PhaseType.Phase)
                    .WithPhaseNo(pI)
                    .Build();
                this._eFilter.AddFilterElement(filterElementNeutralCurrentMaxAllPhases);
            }


            //--------- ip - id=168
            for (int pI = 1; pI <= 3; pI++)
            {
                // MarkedSignalsVoltage per phase, calls 52 to 54. Its Totals entry is the last of
                // the four below.
                var filterElementNeutralCurrentMaxAllPhases = new FilterElementBuilder()
                    .WithQuantity(QuantityType.MarkedSignalsVoltage)
                    .WithIntervalType(BasicIntervalType.Min)
                    .WithUnit(Unit.Volts)
                    .WithPhase(PhaseType.Phase)
                    .WithPhaseNo(pI)
                    .Build();
                this._eFilter.AddFilterElement(filterElementNeutralCurrentMaxAllPhases);
            }

            //--------- ICW - id=165
            var filterElementCounterILeMinA = new FilterElementBuilder()
            .WithQuantity(QuantityType.CounterInterharmonics)
            .WithIntervalType(BasicIntervalType.Min)
            .WithUnit(Unit.Volts)
            .WithPhase(PhaseType.Totals)
            .WithPhaseNo(0)
            .Build();
            // Call 55 adds the first of the four group totals, CounterInterharmonics with
            // PhaseType.Totals and phase 0. The three after it keep the loop order.
            this._eFilter.AddFilterElement(filterElementCounterILeMinA);

            //--------- ip - id=166
            var filterElementPhotoFlickerMinA = new FilterElementBuilder()
            .WithQuantity(QuantityType.PhotoFlicker)
            .WithIntervalType(BasicIntervalType.Min)
            .WithUnit(Unit.Volts)
            .WithPhase(PhaseType.Totals)
            .WithPhaseNo(0)
            .Build();
            this._eFilter.AddFilterElement(filterElementPhotoFlickerMinA);

            //--------- ip - id=169
            var filterElementDetectionInterharmonicsMinA = new FilterElementBuilder()
            .WithQuantity(QuantityType.DetectionInterharmonics)
            .WithIntervalType(BasicIntervalType.Min)
            .WithUnit(Unit.Volts)
            .WithPhase(PhaseType.Totals)
            .WithPhaseNo(0)
            .Build();
            this._eFilter.AddFilterElement(filterElementDetectionInterharmonicsMinA);

            //--------- ip - id=168
            var filterElementMarkedSignalsVoltageMinA = new FilterElementBuilder()
            .WithQuantity(QuantityType.MarkedSignalsVoltage)
            .WithIntervalType(BasicIntervalType.Min)
            .WithUnit(Unit.Volts)
            .WithPhase(PhaseType.Totals)
            .WithPhaseNo(0)
            .Build();
            // Call 58 closes the four-quantity group, so 58 elements have been added at this
            // point.
            this._eFilter.AddFilterElement(filterElementMarkedSignalsVoltageMinA);

            //--------------------- Vpst (id=151)
            for (int pI = 1; pI <= 3; pI++)
            {
                // The VPst, VPif, VBiss and VPsf group: four loops make calls 59 to 70, then four
                // Totals make calls 71 to 74, in the same order. From loop to loop, the builder
                // chain differs only in its QuantityType.
                var filterElementNeutralCurrentMaxAllPhases = new FilterElementBuilder()
                    .WithQuantity(QuantityType.VPst)
                    .WithIntervalType(BasicIntervalType.Min)
                    .WithUnit(Unit.Volts)
                    .WithPhase(PhaseType.Phase)
                    .WithPhaseNo(pI)
                    .Build();
                this._eFilter.AddFilterElement(filterElementNeutralCurrentMaxAllPhases);
            }

            //--------vpif (id=152)
            for (int pI = 1; pI <= 3; pI++)
            {
                var filterElementNeutralCurrentMaxAllPhases = new FilterElementBuilder()
                    .WithQuantity(QuantityType.VPif)
                    .WithIntervalType(BasicIntervalType.Min)
                    .WithUnit(Unit.Volts)
                    .WithPhase(PhaseType.Phase)
                    .WithPhaseNo(pI)
                    .Build();
                this._eFilter.AddFilterElement(filterElementNeutralCurrentMaxAllPhases);
            }

            //-------vbis(id=153)
            for (int pI = 1; pI <= 3; pI++)
            {
                var filterElementNeutralCurrentMaxAllPhases = new FilterElementBuilder()
                    .WithQuantity(QuantityType.VBiss)
                    .WithIntervalType(BasicIntervalType.Min)
                    .WithUnit(Unit.Volts)
                    .WithPhase(PhaseType.Phase)
                    .WithPhaseNo(pI)
                    .Build();
                this._eFilter.AddFilterElement(filterElementNeutralCurrentMaxAllPhases);
            }

            //---------vpsf (id=154)
            for (int pI = 1; pI <= 3; pI++)
            {
                var filterElementNeutralCurrentMaxAllPhases = new FilterElementBuilder()
                    .WithQuantity(QuantityType.VPsf)
                    .WithIntervalType(BasicIntervalType.Min)
                    .WithUnit(Unit.Volts)
                    .WithPhase(PhaseType.Phase)
                    .WithPhaseNo(pI)
                    .Build();
                this._eFilter.AddFilterElement(filterElementNeutralCurrentMaxAllPhases);
            }

            //-------------------- Vpst (id=151) Vpif (id=152) VBiss (id=153) VPsf (id=154)
            //--------------------by all phases
            var filterElementVPstMinA = new FilterElementBuilder()
            .WithQuantity(QuantityType.VPst)
            .WithIntervalType(BasicIntervalType.Min)
            .WithUnit(Unit.Volts)
            .WithPhase(PhaseType.Totals)
            .WithPhaseNo(0)
            .Build();
            // Call 71. The Totals entries keep the loop order VPst, VPif, VBiss, VPsf, so the
            // per-phase half and the all-phases half of the group list their quantities in
            // matching order.
            this._eFilter.AddFilterElement(filterElementVPstMinA);

            var filterElementVPifMinA = new FilterElementBuilder()
            .WithQuantity(QuantityType.VPif)
            .WithIntervalType(BasicIntervalType.Min)
            .WithUnit(Unit.Volts)
            .WithPhase(PhaseType.Totals)
            .WithPhaseNo(0)
            .Build();
            this._eFilter.AddFilterElement(filterElementVPifMinA);

            var filterElementFVBissMinA = new FilterElementBuilder()
            .WithQuantity(QuantityType.VBiss)
            .WithIntervalType(BasicIntervalType.Min)
            .WithUnit(Unit.Volts)
            .WithPhase(PhaseType.Totals)
            .WithPhaseNo(0)
            .Build();
            this._eFilter.AddFilterElement(filterElementFVBissMinA);

            var filterElementVPsfMinA = new FilterElementBuilder()
            .WithQuantity(QuantityType.VPsf)
            .WithIntervalType(BasicIntervalType.Min)
            .WithUnit(Unit.Volts)
            .WithPhase(PhaseType.Totals)
            .WithPhaseNo(0)
            .Build();
            // Call 74 closes the group.
            this._eFilter.AddFilterElement(filterElementVPsfMinA);



            //--------(id=114)
            for (int pI = 1; pI <= 3; pI++)
            {
                // The voltage harmonic and interharmonic group: U2Harmonic, U3Harmonic,
                // U2Interharmonic and U3Interharmonic. The four loops make calls 75 to 86, and the
                // Totals after them make calls 87 to 90.
                var filterElement = new FilterElementBuilder()
                    .WithQuantity(QuantityType.U2Harmonic)
                    .WithIntervalType(BasicIntervalType.Min)
                    .WithUnit(Unit.Volts)
                    .WithPhase(PhaseType.Phase)
                    .WithPhaseNo(pI)
                    .Build();
                this._eFilter.AddFilterElement(filterElement);
            }

            //--------(id=115)
            for (int pI = 1; pI <= 3; pI++)
            {
                // U3Harmonic per phase, calls 78 to 80.
                var filterElement = new FilterElementBuilder()
                    .WithQuantity(QuantityType.U3Harmonic)
                    .WithIntervalType(BasicIntervalType.Min)
                    .WithUnit(Unit.Volts)
                    .WithPhase(PhaseType.Phase)
                    .WithPhaseNo(pI)
                    .Build();
                this._eFilter.AddFilterElement(filterElement);
            }

            //--------(id=120)
            for (int pI = 1; pI <= 3; pI++)
            {
                // U2Interharmonic per phase, calls 81 to 83. These are separate quantities from
                // the U2Harmonic and U3Harmonic loops before them.
                var filterElement = new FilterElementBuilder()
                    .WithQuantity(QuantityType.U2Interharmonic)
                    .WithIntervalType(BasicIntervalType.Min)
                    .WithUnit(Unit.Volts)
                    .WithPhase(PhaseType.Phase)
                    .WithPhaseNo(pI)
                    .Build();
                this._eFilter.AddFilterElement(filterElement);
            }

            //--------(id=121)
            for (int pI = 1; pI <= 3; pI++)
            {
                var filterElement = new FilterElementBuilder()
                    .WithQuantity(QuantityType.U3Interharmonic)
                    .WithIntervalType(BasicIntervalType.Min)
                    .WithUnit(Unit.Volts)
                    .WithPhase(PhaseType.Phase)
                    .WithPhaseNo(pI)
                    .Build();
                this._eFilter.AddFilterElement(filterElement);
            }

            //------------------------by all phases (id = 114, 115, 120, 121)
            var filterElementU2HarmonicMinA = new FilterElementBuilder()
            .WithQuantity(QuantityType.U2Harmonic)
            .WithIntervalType(BasicIntervalType.Min)
            .WithUnit(Unit.Volts)
            .WithPhase(PhaseType.Totals)
            .WithPhaseNo(0)
            .Build();
            // Call 87 begins the group's Totals, in the same order as its four loops.
            this._eFilter.AddFilterElement(filterElementU2HarmonicMinA);

            var filterElementU3HarmonicMinA = new FilterElementBuilder()
            .WithQuantity(QuantityType.U3Harmonic)
            .WithIntervalType(BasicIntervalType.Min)
            .WithUnit(Unit.Volts)
            .WithPhase(PhaseType.Totals)
            .WithPhaseNo(0)
            .Build();
            this._eFilter.AddFilterElement(filterElementU3HarmonicMinA);

            var filterElementU2InterharmonicMinA = new FilterElementBuilder()
            .WithQuantity(QuantityType.U2Interharmonic)
            .WithIntervalType(BasicIntervalType.Min)
            .WithUnit(Unit.Volts)
            .WithPhase(PhaseType.Totals)
            .WithPhaseNo(0)
            .Build();
            this._eFilter.AddFilterElement(filterElementU2InterharmonicMinA);

            var filterElementU3InterharmonicMinA = new FilterElementBuilder()
            .WithQuantity(QuantityType.U3Interharmonic)
            .WithIntervalType(BasicIntervalType.Min)
            .WithUnit(Unit.Volts)
            .WithPhase(PhaseType.Totals)
            .WithPhaseNo(0)
            .Build();
            // Call 90 ends the voltage harmonic group with U3Interharmonic.
            this._eFilter.AddFilterElement(filterElementU3InterharmonicMinA);



            //--------(id=45)
            for (int pI = 1; pI <= 3; pI++)
            {
                // This group has only two loops, CurrentCrestFactor and KFactor (calls 91 to 96),
                // but four Totals entries follow.
                var filterElement = new FilterElementBuilder()
                    .WithQuantity(QuantityType.CurrentCrestFactor)
                    .WithIntervalType(BasicIntervalType.Min)
                    .WithUnit(Unit.Volts)
                    .WithPhase(PhaseType.Phase)
                    .WithPhaseNo(pI)
                    .Build();
                this._eFilter.AddFilterElement(filterElement);
            }

            //--------(id=46)
            for (int pI = 1; pI <= 3; pI++)
            {
                // KFactor per phase, calls 94 to 96.
                var filterElement = new FilterElementBuilder()
                    .WithQuantity(QuantityType.KFactor)
                    .WithIntervalType(BasicIntervalType.Min)
                    .WithUnit(Unit.Volts)
                    .WithPhase(PhaseType.Phase)
                    .WithPhaseNo(pI)
                    .Build();
                this._eFilter.AddFilterElement(filterElement);
            }

            //------------------------by all phases (id = 124, 125, 45, 46)
            var filterElementCrestFactorTotalMinA = new FilterElementBuilder()
            .WithQuantity(QuantityType.CrestFactorTotal)
            .WithIntervalType(BasicIntervalType.Min)
            .WithUnit(Unit.Volts)
            .WithPhase(PhaseType.Totals)
            .WithPhaseNo(0)
            .Build();
            // Call 97. CrestFactorTotal appears only here, as a Totals entry with phase 0. No
            // per-phase loop in this method uses it, so it is never paired with phase numbers 1 to
            // 3.
            this._eFilter.AddFilterElement(filterElementCrestFactorTotalMinA);

            var filterElementKFactorTotalMinA = new FilterElementBuilder()
            .WithQuantity(QuantityType.KFactorTotal)
            .WithIntervalType(BasicIntervalType.Min)
            .WithUnit(Unit.Volts)
            .WithPhase(PhaseType.Totals)
            .WithPhaseNo(0)
            .Build();
            // Call 98. KFactorTotal likewise appears only in this one Totals entry. It is a
            // different enum member from KFactor, whose Totals entry comes two calls later.
            this._eFilter.AddFilterElement(filterElementKFactorTotalMinA);

            var filterElementCurrentCrestFactorMinA = new FilterElementBuilder()
            .WithQuantity(QuantityType.CurrentCrestFactor)
            .WithIntervalType(BasicIntervalType.Min)
            .WithUnit(Unit.Volts)
            .WithPhase(PhaseType.Totals)
            .WithPhaseNo(0)
            .Build();
            // Call 99 adds CurrentCrestFactor again, now as PhaseType.Totals with phase 0, as the
            // partner of its per-phase loop above.
            this._eFilter.AddFilterElement(filterElementCurrentCrestFactorMinA);

            var filterElementCurrentKFactorMinA = new FilterElementBuilder()
            .WithQuantity(QuantityType.KFactor)
            .WithIntervalType(BasicIntervalType.Min)
            .WithUnit(Unit.Volts)
            .WithPhase(PhaseType.Totals)
            .WithPhaseNo(0)
            .Build();
            // Call 100 adds KFactor over all phases and completes the four.
            this._eFilter.AddFilterElement(filterElementCurrentKFactorMinA);



            //--------(id=142)
            for (int pI = 1; pI <= 3; pI++)
            {
                // FlickerPstMax and FlickerPltMax per phase, calls 101 to 106. As in the crest
                // group, the Totals below include two quantities, FlickerPstTotal and
                // FlickerPltTotal, that have no per-phase loop.
                var filterElement = new FilterElementBuilder()
                    .WithQuantity(QuantityType.FlickerPstMax)
                    .WithIntervalType(BasicIntervalType.Min)
                    .WithUnit(Unit.Volts)
                    .WithPhase(PhaseType.Phase)
                    .WithPhaseNo(pI)
                    .Build();
                this._eFilter.AddFilterElement(filterElement);
            }

            //--------(id=143)
            for (int pI = 1; pI <= 3; pI++)
            {
                // FlickerPltMax per phase, calls 104 to 106.
                var filterElement = new FilterElementBuilder()
                    .WithQuantity(QuantityType.FlickerPltMax)
                    .WithIntervalType(BasicIntervalType.Min)
                    .WithUnit(Unit.Volts)
                    .WithPhase(PhaseType.Phase)
                    .WithPhaseNo(pI)
                    .Build();
                this._eFilter.AddFilterElement(filterElement);
            }

            //------------------------by all phases (id = 145, 146, 142, 143)
            var filterElementFlickerPstTotalMinA = new FilterElementBuilder()
            .WithQuantity(QuantityType.FlickerPstTotal)
            .WithIntervalType(BasicIntervalType.Min)
            .WithUnit(Unit.Volts)
            .WithPhase(PhaseType.Totals)
            .WithPhaseNo(0)
            .Build();
            // Call 107 adds FlickerPstTotal, which occurs nowhere else in the method, so removing
            // this entry drops that quantity from everything this method adds.
            this._eFilter.AddFilterElement(filterElementFlickerPstTotalMinA);

            var filterElementFlickerPltTotalMinA = new FilterElementBuilder()
            .WithQuantity(QuantityType.FlickerPltTotal)
            .WithIntervalType(BasicIntervalType.Min)
            .WithUnit(Unit.Volts)
            .WithPhase(PhaseType.Totals)
            .WithPhaseNo(0)
            .Build();
            // Call 108 adds FlickerPltTotal, which also appears only here.
            this._eFilter.AddFilterElement(filterElementFlickerPltTotalMinA);

            var filterElementFlickerPstMaxMinA = new FilterElementBuilder()
            .WithQuantity(QuantityType.FlickerPstMax)
            .WithIntervalType(BasicIntervalType.Min)
            .WithUnit(Unit.Volts)
            .WithPhase(PhaseType.Totals)
            .WithPhaseNo(0)
            .Build();
            // Calls 109 and 110 add the all-phases partners for the two per-phase Max loops above.
            this._eFilter.AddFilterElement(filterElementFlickerPstMaxMinA);

            var filterElementFlickerPltMaxMinA = new FilterElementBuilder()
            .WithQuantity(QuantityType.FlickerPltMax)
            .WithIntervalType(BasicIntervalType.Min)
            .WithUnit(Unit.Volts)
            .WithPhase(PhaseType.Totals)
            .WithPhaseNo(0)
            .Build();
            this._eFilter.AddFilterElement(filterElementFlickerPltMaxMinA);



            //--------TDD (id=159)
            for (int pI = 1; pI <= 3; pI++)
            {
                // The TDD group: CurrentTDD, TDDOdd, TDDEven and TDDOddHarmonics per phase (calls
                // 111 to 122), then Totals for the same four in the same order (calls 123 to 126).
                var filterElementNeutralCurrentMaxAllPhases = new FilterElementBuilder()
                    .WithQuantity(QuantityType.CurrentTDD)
                    .WithIntervalType(BasicIntervalType.Min)
                    .WithUnit(Unit.Volts)
                    .WithPhase(PhaseType.Phase)
                    .WithPhaseNo(pI)
                    .Build();
                this._eFilter.AddFilterElement(filterElementNeutralCurrentMaxAllPhases);
            }

            //--------TDD (id=160)
            for (int pI = 1; pI <= 3; pI++)
            {
                var filterElementNeutralCurrentMaxAllPhases = new FilterElementBuilder()
                    .WithQuantity(QuantityType.TDDOdd)
                    .WithIntervalType(BasicIntervalType.Min)
                    .WithUnit(Unit.Volts)
                    .WithPhase(PhaseType.Phase)
                    .WithPhaseNo(pI)
                    .Build();
                this._eFilter.AddFilterElement(filterElementNeutralCurrentMaxAllPhases);
            }

            //--------TDD (id=162)
            for (int pI = 1; pI <= 3; pI++)
            {
                var filterElementNeutralCurrentMaxAllPhases = new FilterElementBuilder()
                    .WithQuantity(QuantityType.TDDEven)
                    .WithIntervalType(BasicIntervalType.Min)
                    .WithUnit(Unit.Volts)
                    .WithPhase(PhaseType.Phase)
                    .WithPhaseNo(pI)
                    .Build();
                this._eFilter.AddFilterElement(filterElementNeutralCurrentMaxAllPhases);
            }

            //---------TDD (id=163)
            for (int pI = 1; pI <= 3; pI++)
            {
                var filterElementNeutralCurrentMaxAllPhases = new FilterElementBuilder()
                    .WithQuantity(QuantityType.TDDOddHarmonics)
                    .WithIntervalType(BasicIntervalType.Min)
                    .WithUnit(Unit.Volts)
                    .WithPhase(PhaseType.Phase)
                    .WithPhaseNo(pI)
                    .Build();
                this._eFilter.AddFilterElement(filterElementNeutralCurrentMaxAllPhases);
            }

            //------------------------by all phases (id = TDD-159, TDDOdd-160, TDDEven-162, TDDOddHarmonics-163)
            var filterElementTDDOMinA = new FilterElementBuilder()
            .WithQuantity(QuantityType.CurrentTDD)
            .WithIntervalType(BasicIntervalType.Min)
            .WithUnit(Unit.Volts)
            .WithPhase(PhaseType.Totals)
            .WithPhaseNo(0)
            .Build();
            // Call 123 adds CurrentTDD over all phases; the next three follow the loop order.
            this._eFilter.AddFilterElement(filterElementTDDOMinA);

            var filterElementTDDOddMinA = new FilterElementBuilder()
            .WithQuantity(QuantityType.TDDOdd)
            .WithIntervalType(BasicIntervalType.Min)
            .WithUnit(Unit.Volts)
            .WithPhase(PhaseType.Totals)
            .WithPhaseNo(0)
            .Build();
            this._eFilter.AddFilterElement(filterElementTDDOddMinA);

            var filterElementTDDEvenMinA = new FilterElementBuilder()
            .WithQuantity(QuantityType.TDDEven)
            .WithIntervalType(BasicIntervalType.Min)
            .WithUnit(Unit.Volts)
            .WithPhase(PhaseType.Totals)
            .WithPhaseNo(0)
            .Build();
            this._eFilter.AddFilterElement(filterElementTDDEvenMinA);

            var filterElementTDDOddHarmonicsMinA = new FilterElementBuilder()
            .WithQuantity(QuantityType.TDDOddHarmonics)
            .WithIntervalType(BasicIntervalType.Min)
            .WithUnit(Unit.Volts)
            .WithPhase(PhaseType.Totals)
            .WithPhaseNo(0)
            .Build();
            // Call 126 closes the TDD group.
            this._eFilter.AddFilterElement(filterElementTDDOddHarmonicsMinA);



            //----------TDH (id=49)
            for (int pI = 1; pI <= 3; pI++)
            {
                // HarmonicCurrentTdh per phase begins a group whose loop order is Tdh, TdhEven,
                // TdhOdd, TdhOver25 (calls 127 to 138). The four Totals entries below repeat that
                // order as calls 139 to 142.
                var filterElementNeutralCurrentMaxAllPhases = new FilterElementBuilder()
                    .WithQuantity(QuantityType.HarmonicCurrentTdh)
                    .WithIntervalType(BasicIntervalType.Min)
                    .WithUnit(Unit.Volts)
                    .WithPhase(PhaseType.Phase)
                    .WithPhaseNo(pI)
                    .Build();
                this._eFilter.AddFilterElement(filterElementNeutralCurrentMaxAllPhases);
            }

            //---------TDH even (id=51)
            for (int pI = 1; pI <= 3; pI++)
            {
                var filterElementNeutralCurrentMaxAllPhases = new FilterElementBuilder()
                    .WithQuantity(QuantityType.HarmonicCurrentTdhEven)
                    .WithIntervalType(BasicIntervalType.Min)
                    .WithUnit(Unit.Volts)
                    .WithPhase(PhaseType.Phase)
                    .WithPhaseNo(pI)
                    .Build();
                this._eFilter.AddFilterElement(filterElementNeutralCurrentMaxAllPhases);
            }

            //---------TDH odd (id=50)
            for (int pI = 1; pI <= 3; pI++)
            {
                var filterElementNeutralCurrentMaxAllPhases = new FilterElementBuilder()
                    .WithQuantity(QuantityType.HarmonicCurrentTdhOdd)
                    .WithIntervalType(BasicIntervalType.Min)
                    .WithUnit(Unit.Volts)
                    .WithPhase(PhaseType.Phase)
                    .WithPhaseNo(pI)
                    .Build();
                this._eFilter.AddFilterElement(filterElementNeutralCurrentMaxAllPhases);
            }

            //---------TDH over 25 (id=52)
            for (int pI = 1; pI <= 3; pI++)
            {
                var filterElementNeutralCurrentMaxAllPhases = new FilterElementBuilder()
                    .WithQuantity(QuantityType.HarmonicCurrentTdhOver25)
                    .WithIntervalType(BasicIntervalType.Min)
                    .WithUnit(Unit.Volts)
                    .WithPhase(PhaseType.Phase)
                    .WithPhaseNo(pI)
                    .Build();
                this._eFilter.AddFilterElement(filterElementNeutralCurrentMaxAllPhases);
            }

            //------------------------all phases (id=49)
            var filterElementTDHA = new FilterElementBuilder()
            .WithQuantity(QuantityType.HarmonicCurrentTdh)
            .WithIntervalType(BasicIntervalType.Min)
            .WithUnit(Unit.Volts)
            .WithPhase(PhaseType.Totals)
            .WithPhaseNo(0)
            .Build();
            // Call 139.
            this._eFilter.AddFilterElement(filterElementTDHA);

            //------------------------all phases (id=51)
            var filterElementTDHEvenA = new FilterElementBuilder()
            .WithQuantity(QuantityType.HarmonicCurrentTdhEven)
            .WithIntervalType(BasicIntervalType.Min)
            .WithUnit(Unit.Volts)
            .WithPhase(PhaseType.Totals)
            .WithPhaseNo(0)
            .Build();
            this._eFilter.AddFilterElement(filterElementTDHEvenA);

            //------------------------all phases (id=50)
            var filterElementTDHOddA = new FilterElementBuilder()
            .WithQuantity(QuantityType.HarmonicCurrentTdhOdd)
            .WithIntervalType(BasicIntervalType.Min)
            .WithUnit(Unit.Volts)
            .WithPhase(PhaseType.Totals)
            .WithPhaseNo(0)
            .Build();
            this._eFilter.AddFilterElement(filterElementTDHOddA);

            //------------------------all phases (id=52)
            var filterElementTDHOver25A = new FilterElementBuilder()
            .WithQuantity(QuantityType.HarmonicCurrentTdhOver25)
            .WithIntervalType(BasicIntervalType.Min)
            .WithUnit(Unit.Volts)
            .WithPhase(PhaseType.Totals)
            .WithPhaseNo(0)
            .Build();
            // Call 142 ends the current harmonic distortion group.
            this._eFilter.AddFilterElement(filterElementTDHOver25A);



            //-------THD (id=67)
            for (int pI = 1; pI <= 3; pI++)
            {
                // HarmonicVoltageThd and HarmonicVoltageThdh per phase make calls 143 to 148, and
                // their two Totals make calls 149 and 150.
                var filterElementNeutralCurrentMaxAllPhases = new FilterElementBuilder()
                    .WithQuantity(QuantityType.HarmonicVoltageThd)
                    .WithIntervalType(BasicIntervalType.Min)
                    .WithUnit(Unit.Volts)
                    .WithPhase(PhaseType.Phase)
                    .WithPhaseNo(pI)
                    .Build();
                this._eFilter.AddFilterElement(filterElementNeutralCurrentMaxAllPhases);
            }

            //---------Thdh  (id=68)
            for (int pI = 1; pI <= 3; pI++)
            {
                // HarmonicVoltageThdh per phase, calls 146 to 148.
                var filterElementNeutralCurrentMaxAllPhases = new FilterElementBuilder()
                    .WithQuantity(QuantityType.HarmonicVoltageThdh)
                    .WithIntervalType(BasicIntervalType.Min)
                    .WithUnit(Unit.Volts)
                    .WithPhase(PhaseType.Phase)
                    .WithPhaseNo(pI)
                    .Build();
                this._eFilter.AddFilterElement(filterElementNeutralCurrentMaxAllPhases);
            }

            //----------Thd / Thdh all phases
            var filterElementTHDMinA = new FilterElementBuilder()
            .WithQuantity(QuantityType.HarmonicVoltageThd)
            .WithIntervalType(BasicIntervalType.Min)
            .WithUnit(Unit.Volts)
            .WithPhase(PhaseType.Totals)
            .WithPhaseNo(0)
            .Build();
            this._eFilter.AddFilterElement(filterElementTHDMinA);

            var filterElementTHDhMinA = new FilterElementBuilder()
            .WithQuantity(QuantityType.HarmonicVoltageThdh)
            .WithIntervalType(BasicIntervalType.Min)
            .WithUnit(Unit.Volts)
            .WithPhase(PhaseType.Totals)
            .WithPhaseNo(0)
            .Build();
            // Call 150.
            this._eFilter.AddFilterElement(filterElementTHDhMinA);



            //----------INTh (id=106)
            for (int pI = 1; pI <= 3; pI++)
            {
                // I2Harmonic and I3Harmonic per phase make calls 151 to 156, and their Totals make
                // calls 157 and 158. These are the last elements the method adds.
                var filterElementNeutralCurrentMaxAllPhases = new FilterElementBuilder()
                    .WithQuantity(QuantityType.I2Harmonic)
                    .WithIntervalType(BasicIntervalType.Min)
                    .WithUnit(Unit.Volts)
                    .WithPhase(PhaseType.Phase)
                    .WithPhaseNo(pI)
                    .Build();
                this._eFilter.AddFilterElement(filterElementNeutralCurrentMaxAllPhases);
            }

            //--------------INTh (id=107)
            for (int pI = 1; pI <= 3; pI++)
            {
                // I3Harmonic per phase, calls 154 to 156.
                var filterElementNeutralCurrentMaxAllPhases = new FilterElementBuilder()
                    .WithQuantity(QuantityType.I3Harmonic)
                    .WithIntervalType(BasicIntervalType.Min)
                    .WithUnit(Unit.Volts)
                    .WithPhase(PhaseType.Phase)
                    .WithPhaseNo(pI)
                    .Build();
                this._eFilter.AddFilterElement(filterElementNeutralCurrentMaxAllPhases);
            }

            //-------------------INTh (id=106)
            var filterElementI2hMinA = new FilterElementBuilder()
            .WithQuantity(QuantityType.I2Harmonic)
            .WithIntervalType(BasicIntervalType.Min)
            .WithUnit(Unit.Volts)
            .WithPhase(PhaseType.Totals)
            .WithPhaseNo(0)
            .Build();
            this._eFilter.AddFilterElement(filterElementI2hMinA);

            //-----------------INTh (id=107)
            var filterElementI3hMinA = new FilterElementBuilder()
            .WithQuantity(QuantityType.I3Harmonic)
            .WithIntervalType(BasicIntervalType.Min)
            .WithUnit(Unit.Volts)
            .WithPhase(PhaseType.Totals)
            .WithPhaseNo(0)
            .Build();
            // Call 158, the final AddFilterElement of one pass through this method.
            this._eFilter.AddFilterElement(filterElementI3hMinA);

            // Returns the field itself, so the caller and this builder hold the same ExportFilter.
            // A second BuildFilter on this instance appends another 158 elements to that object,
            // 316 calls in total, and the caller's earlier reference sees them. Getting a separate
            // filter takes a separate builder.
            return this._eFilter;
        }
    }
}
