/*
 * Derives symmetrical components from the three phase voltages and currents of a waveform snapshot
 * record and writes them back into that same record. Process is the entry point and passes the
 * record straight to CalculateSymmetry. CalculateSymmetry gathers the phase vectors, computes the
 * zero, positive and negative sequence vectors for voltage and current, and adds all six to the
 * record as totals. It then adds four unbalance ratios in percent, each comparing a sequence
 * magnitude with the positive-sequence magnitude, as scalar values. A record that is null, has no
 * properties, is not a snapshot or lacks any phase voltage or current is left unchanged.
 */
namespace Elsalix.PowerView.Instrument
{
    using Elsalix.PowerView.PQ;
    using Elsalix.PowerView.Common;

    /// <summary>
    /// Computes symmetrical components and unbalance ratios from phase vectors, only for waveform
    /// snapshot records.
    /// </summary>
    internal class BaseSymmetry : IPostProcessing
    {
        /// <summary>
        /// Virtual so a subclass can change the whole calculation; the record is changed in place
        /// and nothing is returned.
        /// </summary>
        protected virtual void CalculateSymmetry(PQDataSingleRecord pqDataSingleRecord)
        {
            Log.DebugWriteLine(this, "Calculating harmonics (for snapshots only)");

            // The checks run left to right and stop at the first false one, so the properties and
            // the snapshot flag are never read from a null record.
            if (pqDataSingleRecord != null && pqDataSingleRecord.PQRecordProperties != null && pqDataSingleRecord.IsRecordWaveformSnapshot)
            {
                // Slot i holds phase i + 1; if two vectors share a phase number, the one visited
                // later replaces the earlier one.
                var Vrst = new VectorValue[3];
                var Irst = new VectorValue[3];

                // Only voltage vectors of this phase type are taken, so phase and line voltages
                // are not mixed.
                var phaseType = pqDataSingleRecord.PQRecordProperties.ActualSettingsUsed.WiringConfiguration.GetPhaseType();

                pqDataSingleRecord.PQRecord.GetVectors().ExecuteForAll(delegate (VectorValue vectorValue)
                {
                    // Phase number 0 is skipped, and only numbers 1 to 3 fit the three slots of
                    // each array.
                    if (vectorValue.QuantityInfo.PhaseNumber > 0)
                    {
                        if (vectorValue.QuantityInfo.QuantityType == QuantityType.Voltage && vectorValue.QuantityInfo.PhaseType == phaseType)
                        {
                            Vrst[vectorValue.QuantityInfo.PhaseNumber - 1] = vectorValue;
                        }
                        else
                        {
                            // Currents are taken for any phase type, while voltages must match the
                            // phase type of the wiring.
                            if (vectorValue.QuantityInfo.QuantityType == QuantityType.Current)
                            {
                                Irst[vectorValue.QuantityInfo.PhaseNumber - 1] = vectorValue;
                            }
                        }
                    }
                });

                // Rotation operators of 120 and 240 degrees in radians, used in the
                // symmetrical-component formulas.
                VectorValue operatorA = new VectorValue(2.0943951023931953);
                VectorValue operatorA2 = new VectorValue(4.1887902047863905);
                for (int i = 0; i < 3; i++)
                {

                    // Any missing phase voltage or current stops the method with nothing added to
                    // the record.
                    if (Vrst[i] == null || Irst[i] == null)
                    {
                        return;
                    }
                }
                // The zero sequence is the mean of the three phases; the positive sequence turns
                // phase 2 by operatorA and phase 3 by operatorA2, and the negative sequence swaps
                // the two operators.
                VectorValue voltageZeroSequence = (Vrst[0] + Vrst[1] + Vrst[2]) / 3.0;
                VectorValue voltagePositiveSequence = (Vrst[0] + operatorA * Vrst[1] + operatorA2 * Vrst[2]) / 3.0;
                VectorValue voltageNegativeSequence = (Vrst[0] + operatorA2 * Vrst[1] + operatorA * Vrst[2]) / 3.0;
                VectorValue currentZeroSequence = (Irst[0] + Irst[1] + Irst[2]) / 3.0;
                VectorValue currentPositiveSequence = (Irst[0] + operatorA * Irst[1] + operatorA2 * Irst[2]) / 3.0;
                VectorValue currentNegativeSequence = (Irst[0] + operatorA2 * Irst[1] + operatorA * Irst[2]) / 3.0;
                // The new values are retagged as totals, so each one is stored under its unbalance
                // quantity and not under a phase.
                voltageZeroSequence.QuantityInfo = new QuantityInfo(QuantityType.UnbalanceVoltageZero, PhaseType.Totals);
                voltagePositiveSequence.QuantityInfo = new QuantityInfo(QuantityType.UnbalanceVoltagePositive, PhaseType.Totals);
                voltageNegativeSequence.QuantityInfo = new QuantityInfo(QuantityType.UnbalanceVoltageNegative, PhaseType.Totals);
                currentZeroSequence.QuantityInfo = new QuantityInfo(QuantityType.UnbalanceCurrentZero, PhaseType.Totals);
                currentPositiveSequence.QuantityInfo = new QuantityInfo(QuantityType.UnbalanceCurrentPositive, PhaseType.Totals);
                currentNegativeSequence.QuantityInfo = new QuantityInfo(QuantityType.UnbalanceCurrentNegative, PhaseType.Totals);
                // The six vectors are added before the ratios are worked out; the ratios use the
                // local sequence values, not values read back from the record.
                pqDataSingleRecord.PQRecord.AddVector(voltageZeroSequence);
                pqDataSingleRecord.PQRecord.AddVector(voltagePositiveSequence);
                pqDataSingleRecord.PQRecord.AddVector(voltageNegativeSequence);
                pqDataSingleRecord.PQRecord.AddVector(currentZeroSequence);
                pqDataSingleRecord.PQRecord.AddVector(currentPositiveSequence);
                pqDataSingleRecord.PQRecord.AddVector(currentNegativeSequence);

                // When the positive sequence is zero the ratio is 100; every ratio is limited to
                // at most 100 percent.
                double voltageNegativeRatio = (voltagePositiveSequence.AbsoluteValue != 0.0) ? (voltageNegativeSequence.AbsoluteValue / voltagePositiveSequence.AbsoluteValue * 100.0) : 100.0;

                // For example, negative 2 against positive 230 gives about 0.87, while negative
                // 300 against positive 230 gives about 130 and is cut to 100.
                if (voltageNegativeRatio > 100.0)
                {
                    voltageNegativeRatio = 100.0;
                }

                // The zero-sequence ratios follow the same rule as the negative ones: 100 when the
                // positive sequence is zero, and capped at 100.
                double voltageZeroRatio = (voltagePositiveSequence.AbsoluteValue != 0.0) ? (voltageZeroSequence.AbsoluteValue / voltagePositiveSequence.AbsoluteValue * 100.0) : 100.0;

                if (voltageZeroRatio > 100.0)
                {
                    voltageZeroRatio = 100.0;
                }

                double currentNegativeRatio = (currentPositiveSequence.AbsoluteValue != 0.0) ? (currentNegativeSequence.AbsoluteValue / currentPositiveSequence.AbsoluteValue * 100.0) : 100.0;

                if (currentNegativeRatio > 100.0)
                {
                    currentNegativeRatio = 100.0;
                }

                double currentZeroRatio = (currentPositiveSequence.AbsoluteValue != 0.0) ? (currentZeroSequence.AbsoluteValue / currentPositiveSequence.AbsoluteValue * 100.0) : 100.0;

                if (currentZeroRatio > 100.0)
                {
                    currentZeroRatio = 100.0;
                }

                // Each ratio is stored under the quantity named after its own sequence component.
                var sv = new ScalarValue(QuantityType.UnbalanceVoltageZeroToPositive, PhaseType.Totals, voltageZeroRatio);
                pqDataSingleRecord.PQRecord.AddScalar(sv);

                sv = new ScalarValue(QuantityType.UnbalanceVoltageNegativeToPositive, PhaseType.Totals, voltageNegativeRatio);
                pqDataSingleRecord.PQRecord.AddScalar(sv);

                sv = new ScalarValue(QuantityType.UnbalanceCurrentNegativeToPositive, PhaseType.Totals, currentNegativeRatio);
                pqDataSingleRecord.PQRecord.AddScalar(sv);

                sv = new ScalarValue(QuantityType.UnbalanceCurrentZeroToPositive, PhaseType.Totals, currentZeroRatio);
                pqDataSingleRecord.PQRecord.AddScalar(sv);
            }
        }

        /// <summary>
        /// This is the post-processing hook; it adds nothing unless the record is a waveform
        /// snapshot that has all three phases.
        /// </summary>
        public void Process(PQDataSingleRecord pqDataSingleRecord)
        {
            CalculateSymmetry(pqDataSingleRecord);
        }
    }
}
