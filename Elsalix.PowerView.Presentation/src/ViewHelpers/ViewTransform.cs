/*
 * Turns a flat list of scalar values into table rows with five phase columns, ready for binding.
 * Values are grouped by phase, and the L1N group is padded with NaN placeholders so that each
 * quantity seen in another column gets a row. Each row then takes, per column, the first value
 * that RmsSameRow pairs with that row's L1N entry.
 */
using System.Collections.Generic;
using System.ComponentModel;

using Elsalix.PowerView.Common;
using Elsalix.PowerView.Presentation.ClassLocalization;
using Elsalix.PowerView.PQ;
using Elsalix.PowerView.PQ.PV;

namespace Elsalix.PowerView.Presentation.ViewHelpers
{
    public class ViewTransform
    {
        public BindingList<LocalizedRmsSingleRow> GetTableRows(IEnumerable<ScalarValue> list)
        {
            // An input that is already a SmartQUList is used as it is; any other sequence is
            // passed to a new one.
            SmartQUList<ScalarValue> singlePhaseValuesList = list as SmartQUList<ScalarValue> ?? new SmartQUList<ScalarValue>(list);

            BindingList<LocalizedRmsSingleRow> totalResult = new BindingList<LocalizedRmsSingleRow>();
            SmartQUList<ScalarValue>[] rmsByPhase = new SmartQUList<ScalarValue>[5];
            // Five columns indexed by phase number; averages and totals go to the L4N slot, the
            // Total column.
            for (int index = 0; index < 5; index++)
            {
                rmsByPhase[index] = new SmartQUList<ScalarValue>();
            }

            singlePhaseValuesList.ExecuteForAll(rms =>
            {
                int phaseIdx = rms.QuantityInfo.PhaseNumber;

                // Avg and Totals values ignore their phase number. Any other value needs a phase
                // number from 0 to 4, or the array index throws.
                if (rms.QuantityInfo.PhaseType == PhaseType.Avg || rms.QuantityInfo.PhaseType == PhaseType.Totals)
                {
                    phaseIdx = (int)QuantityPhase.L4N;
                }

                rmsByPhase[phaseIdx].Add(rms);

            });

            // Main row and row count is determined by L1N group.
            // +1 is for avarage
            SmartQUList<ScalarValue> quantityPhaseL1GroupOfPhases = rmsByPhase[(int)QuantityPhase.L1N];

            // The L1N group named above is the bucket itself, so placeholders added here also
            // appear in the L1N column and are checked by later buckets. A quantity found on both
            // L2N and L3N but missing from L1N therefore adds one NaN row, not two.
            for (int phaseIdx = 0; phaseIdx < 5; phaseIdx++)
            {
                if (phaseIdx == (int)QuantityPhase.L1N)
                {
                    // Don't merge L1N with itself
                    continue;
                }
                foreach (ScalarValue rms in rmsByPhase[phaseIdx])
                {
                    bool found = false;
                    foreach (ScalarValue rms2 in quantityPhaseL1GroupOfPhases)
                    {
                        if (RmsSameRow(rms2, rms))
                        {
                            found = true;
                            break;
                        }
                    }
                    if (!found)
                    {
                        // Add nan entries
                        quantityPhaseL1GroupOfPhases.Add(new ScalarValue(rms.QuantityInfo, rms.UnitInfo, double.NaN));
                    }
                }
            }

            // The row count is fixed after padding. For example, 3 L1N values plus a Totals value
            // with no Totals entry in L1N give 4 rows.
            int rowCount = quantityPhaseL1GroupOfPhases.Count;

            Log.DebugWriteLine(this, "rowCount=", rowCount.ToString());
            // row main loop
            for (int rowIndex = 0; rowIndex < rowCount; rowIndex++)
            {
                ScalarValue q1 = quantityPhaseL1GroupOfPhases[rowIndex];
                ScalarValue[] scalars = new ScalarValue[5];

                for (int colIndex = 0; colIndex < 5; colIndex++)
                {
                    SmartQUList<ScalarValue> group = rmsByPhase[colIndex];

                    // The first matching value in a group fills the cell, and a column with no
                    // match stays null. The L1N cell is never null, because each row's own entry
                    // at least matches itself.
                    scalars[colIndex] = null;
                    // find L1N counterpart
                    foreach (ScalarValue scalar in group)
                    {
                        if (RmsSameRow(q1, scalar))
                        {
                            scalars[colIndex] = scalar;
                            break;
                        }
                    }
                }
                totalResult.Add(new LocalizedRmsSingleRow(scalars));
            }

            return totalResult;
        }

        /// <summary>
        /// Pairs a value with an L1N row when base quantity type and unit are equal, sign is equal
        /// for the four listed types, and phase type is equal unless the second argument is Avg.
        /// The check is not symmetric, since only the second argument's Avg status is exempt.
        /// </summary>
        private static bool RmsSameRow(ISupportQuantityUnit quantityPhaseL1, ISupportQuantityUnit singleValue)
        {
            if (singleValue.QuantityInfo.QuantityTypeWithoutQualifierAndSign != quantityPhaseL1.QuantityInfo.QuantityTypeWithoutQualifierAndSign)
            {
                return false;
            }
            if (singleValue.QuantityInfo.QuantitySign != quantityPhaseL1.QuantityInfo.QuantitySign &&
                // for these special quantities the sign must match as well
                (singleValue.QuantityInfo.QuantityTypeWithoutQualifierAndSign == QuantityType.RapidVoltageChanges ||
                 singleValue.QuantityInfo.QuantityTypeWithoutQualifierAndSign == QuantityType.TimeOverThresholdTHD ||
                 singleValue.QuantityInfo.QuantityTypeWithoutQualifierAndSign == QuantityType.NrOfTimesOverThresholdTHD ||
                 singleValue.QuantityInfo.QuantityTypeWithoutQualifierAndSign == QuantityType.FlickerPST))
            {
                return false;
            }
            if (singleValue.UnitInfo.Unit != quantityPhaseL1.UnitInfo.Unit)
            {
                return false;
            }
            if (singleValue.QuantityInfo.PhaseType != quantityPhaseL1.QuantityInfo.PhaseType && singleValue.QuantityInfo.PhaseType != PhaseType.Avg)
            {
                return false;
            }

            return true;
        }
    }
}
