/*
 * Fluent helper for building a filter element one property at a time. Each With call sets one
 * field on a single element created in the constructor and returns the builder, so calls can be
 * chained. Properties that are never set keep their default values.
 */
using System;
using Elsalix.PowerView.PQ;

namespace Elsalix.PowerView.Presentation.Export
{
    [Serializable]
    public class FilterElementBuilder
    {
        private readonly FilterElement _filterElement;

        public FilterElementBuilder()
        {
            _filterElement = new FilterElement();
        }

        public FilterElementBuilder WithQuantity(QuantityType quantity)
        {
            _filterElement.QuantityType = quantity;
            return this;
        }

        public FilterElementBuilder WithPhase(PhaseType phaseType)
        {
            _filterElement.PhaseType = phaseType;
            return this;
        }

        public FilterElementBuilder WithIntervalType(BasicIntervalType intType)
        {
            _filterElement.IntervalType = intType;
            return this;
        }

        public FilterElementBuilder WithPhaseNo(int phaseNo)
        {
            _filterElement.PhaseNo = phaseNo;
            return this;
        }

        public FilterElementBuilder WithUnit(Unit unit)
        {
            _filterElement.Unit = unit;
            return this;
        }

        public FilterElementBuilder WithHarmonicNo(int harmNo)
        {
            _filterElement.HarmNo = harmNo;
            return this;
        }

        /// <summary>
        /// Returns the same instance on every call, without copying. A With call made after Build
        /// changes the element that was already handed out.
        /// </summary>
        public FilterElement Build()
        {
            return _filterElement;
        }
    }
}
