/*
 * Collects vector values through a fluent interface. Each Map call turns a magnitude string and a
 * phase-angle string into a complex VectorValue with quantity and unit info and appends it, and
 * GetVectors returns what has been gathered. SetQType sets the quantity type that the shorter Map
 * overload uses.
 */
using System;
using System.Collections.Generic;
using Elsalix.PowerView.PQ;
using Elsalix.PowerView.V3.Common.Extensions;

namespace Elsalix.PowerView.V3.Common.PQBuilding.SnapshotRecord
{
    public class MapperVector
    {
        private readonly List<VectorValue> _list;
        /// <summary>
        /// Keeps its default value until SetQType is called, so the shorter Map overload needs
        /// SetQType first.
        /// </summary>
        private QuantityType _currentType;

        public MapperVector()
        {
            _list = new List<VectorValue>();
        }

        public MapperVector SetQType(QuantityType qType)
        {
            _currentType = qType;
            return this;
        }


        public MapperVector MapTotals(
            QuantityType quantityType,
            string absSize,
            string phase
            )
        {
            return Map(quantityType, PhaseType.Totals, 0, absSize, phase);
        }

        public MapperVector Map(
            PhaseType phaseType,
            int phaseNumber,
            string absSize,
            string phase
            )
        {
            return Map(_currentType, phaseType, phaseNumber, absSize, phase);
        }

        public MapperVector Map(
            QuantityType quantityType,
            PhaseType phaseType,
            int phaseNumber,
            string absSize,
            string phase
            )
        {
            double doubleAbs;
            double doubleP;
            // If either string fails to parse, nothing is added and the chain continues.
            if (!absSize.TryParseDouble(out doubleAbs) || !phase.TryParseDouble(out doubleP))
            {
                return this;
            }
            // Polar to Cartesian with the angle in radians: magnitude 10 and phase 0 give 10 + 0i,
            // and phase π/2 gives about 0 + 10i.
            double imaginaryPart = Math.Sin(doubleP)*doubleAbs;
            VectorValue monoPhase = new VectorValue(Math.Cos(doubleP)*doubleAbs, imaginaryPart);
            monoPhase.QuantityInfo = new QuantityInfo(quantityType, phaseType, phaseNumber);
            monoPhase.UnitInfo = new UnitInfo(quantityType);

            _list.Add(monoPhase);
            return this;
        }

        public IEnumerable<VectorValue> GetVectors()
        {
            return _list;
        }
    }
}
