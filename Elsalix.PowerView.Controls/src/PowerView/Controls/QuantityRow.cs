/*
 * Builds a table row of labelled cells, one per input value. The vector constructor labels each
 * cell with a phase symbol and shows the magnitude with a shifted angle. The scalar constructor
 * sends each value through AddQuantityUnitInfo, which picks the label and formats the value with
 * its unit.
 */
using System.Collections.Generic;
using Elsalix.PowerView.PQ;
using Elsalix.PowerView.Presentation;
using static Elsalix.PowerView.Controls.VectorDiagram;

namespace Elsalix.PowerView.Controls
{
    public class QuantityRow : TableRow
    {
        #region Methods
        /// <summary>
        /// Compares the quantity type stripped of qualifier and sign, so any variant of IAndGamma
        /// or InAndGamma gets a vector symbol built from the full type; all other types get a phase
        /// symbol.
        /// </summary>
        private void AddQuantityUnitInfo(ISupportQuantityUnit q, double value)
        {
            QuantityType type = q.QuantityInfo.QuantityTypeWithoutQualifierAndSign;
            if (type == Elsalix.PowerView.PQ.QuantityType.IAndGamma ||
                type == Elsalix.PowerView.PQ.QuantityType.InAndGamma)
            {
                Add(new TableCell(Localization.GetSymbolVector(q.QuantityInfo.QuantityType), Localization.GetValueWithUnit(value, q.UnitInfo)));
            }
            else
            {
                Add(new TableCell(Localization.GetSymbolPhase(q.QuantityInfo), Localization.GetValueWithUnit(value, q.UnitInfo)));
            }
        }
        #endregion

        #region Constructors
        /// <summary>
        /// Each cell shows the angle plus angleAdjustment, so an angle of 30 with an adjustment of
        /// -30 is shown as 0; the label is built with the single-harmonic flag set to false.
        /// </summary>
        public QuantityRow(IEnumerable<VectorValue> vectorValues, double angleAdjustment)
        {
            foreach (VectorValue vectorValue in vectorValues)
            {
                Add(new TableCell(
                    Localization.GetSymbolPhase(vectorValue.QuantityInfo.SetIsSingleHarmonic(false)),
                    Localization.GetVectorAbsAndAngle(vectorValue.AbsoluteValue, vectorValue.Angle + angleAdjustment, vectorValue.UnitInfo)));
            }
        }

        /// <summary>
        /// Adds one cell per scalar, in enumeration order.
        /// </summary>
        public QuantityRow(IEnumerable<ScalarValue> scalarValues)
        {
            foreach (ScalarValue scalarValue in scalarValues)
            {
                AddQuantityUnitInfo(scalarValue, scalarValue.Value);
            }
        }
        #endregion
    }
}
