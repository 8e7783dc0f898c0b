/*
 * Builds table rows of labelled values, adding one TableCell per input value in input order.
 * Vector rows show magnitude and angle, with the angle shifted by the adjustment. Scalar rows show
 * the value with its unit. The mixed constructor takes the angle from each vector but the
 * magnitude and unit from the scalar with the same phase number.
 */
using System.Collections.Generic;
using System.Linq;
using static Elsalix.PowerView.Controls.VectorDiagram;
using Elsalix.PowerView.PQ;
using Elsalix.PowerView.Presentation;

namespace Elsalix.PowerView.Analyzer.Views
{
    internal class QuantityRow : TableRow
    {
        private void AddQuantityUnitInfo(ISupportQuantityUnit q, double value)
        {
            QuantityType t = q.QuantityInfo.QuantityTypeWithoutQualifierAndSign;
            // Ratio voltage and ratio current are labelled with the vector symbol of the quantity
            // type. Every other quantity gets a phase symbol.
            if (t == QuantityType.RatioVoltage || t == QuantityType.RatioCurrent)
            {
                Add(new TableCell(Localization.GetSymbolVector(q.QuantityInfo.QuantityType), Localization.GetValueWithUnit(value, q.UnitInfo)));
            }
            else
            {
                Add(new TableCell(Localization.GetSymbolPhase(q.QuantityInfo), Localization.GetValueWithUnit(value, q.UnitInfo)));
            }
        }

        public QuantityRow(IEnumerable<VectorValue> vectorValues, double angleAdjustment)
        {
            foreach (VectorValue vector in vectorValues)
            {
                // The adjustment changes only the displayed angle; the magnitude is shown
                // unchanged.
                Add(new TableCell(Localization.GetSymbolPhase(vector.QuantityInfo.SetIsSingleHarmonic(false)), Localization.GetVectorAbsAndAngle(vector.AbsoluteValue, vector.Angle + angleAdjustment, vector.UnitInfo)));
            }
        }

        public QuantityRow(IEnumerable<ScalarValue> scalarValues)
        {
            foreach (ScalarValue scalar in scalarValues)
            {
                AddQuantityUnitInfo(scalar, scalar.Value);
            }
        }

        public QuantityRow(List<ScalarValue> scalarValues, IEnumerable<VectorValue> vectorValues, double angleAdjustment)
        {
            foreach (VectorValue vector in vectorValues)
            {
                // The first scalar whose phase number matches the vector is used, and any later
                // matches are ignored.
                ScalarValue s = scalarValues.FirstOrDefault(x => x.QuantityInfo.PhaseNumber == vector.QuantityInfo.PhaseNumber);
                Add(new TableCell(Localization.GetSymbolPhase(vector.QuantityInfo.SetIsSingleHarmonic(false)), Localization.GetVectorAbsAndAngle(s.Value, vector.Angle + angleAdjustment, s.UnitInfo)));
            }
        }
    }
}
