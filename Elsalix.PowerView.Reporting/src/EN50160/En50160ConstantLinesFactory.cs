/*
 * Builds the horizontal limit lines for EN50160 charts from the configured PQ criteria.
 * GetConstantLines picks one private iterator per quantity type. Each iterator filters the shared
 * criteria list by quantity type and turns reference value plus threshold into ValueLine objects,
 * coloured through the base class Colors map. Voltage and frequency first drop criteria that the
 * ignorable-criteria service excludes, then draw the first remaining criterion in the inner colour
 * and the last in the outer colour. The helpers are iterators, so the criteria are read only when
 * the caller enumerates the result.
 */
using Elsalix.PowerView.Reporting.Common;
using Elsalix.PowerView.Reporting.Common.Chart;
using Elsalix.PowerView.Reporting.Common.Interfaces;
using Elsalix.PowerView.PQ;
using System.Collections.Generic;
using System.Linq;

namespace Elsalix.PowerView.Reporting.EN50160
{
    /// <summary>
    /// Inner and Outer colours come from the ConstantLinesFactoryBase Colors lookup, keyed by its
    /// Limit values.
    /// </summary>
    internal class En50160ConstantLinesFactory : ConstantLinesFactoryBase, IConstantLinesFactory
    {
        private readonly IPQCriteriaProvider _criteria;
        private readonly IIgnorableCriteria _ignorableCriteria;

        public En50160ConstantLinesFactory(IPQCriteriaProvider criteria, IIgnorableCriteria ignorableCriteria) 
        {
            _criteria = criteria;
            _ignorableCriteria = ignorableCriteria;
        }

        /// <summary>
        /// This method is not an iterator, so an unsupported quantity type throws
        /// NotImplementedException at once, while errors inside the helpers only appear during
        /// enumeration. Frequency10s reuses the Frequency lines, which are built from criteria of
        /// type Frequency only.
        /// </summary>
        public IEnumerable<IConstantLine> GetConstantLines(QuantityType quantityType, UnitInfo unitInfo) 
        {
            switch (quantityType) {
                case QuantityType.Voltage:
                    return GetVoltageLines(unitInfo);

                case QuantityType.Frequency:
                case QuantityType.Frequency10s:
                    return GetFrequencyLines();

                case QuantityType.FlickerPST:
                    return GetFlickerLines();
                    
                case QuantityType.NegativeSequenceVoltageRatio:
                    return GetVoltageUnbalanceLines();

                case QuantityType.VoltageUnsymmetryNegative:
                    return GetVoltageUnsymmetryLines();

                case QuantityType.DphiPtot:
                    return GetTangensLines();

                default:
                    throw new System.NotImplementedException();
            }
        }

        /// <summary>
        /// Unlike the other single-limit helpers, this one accepts any number of DphiPtot criteria
        /// and yields one inner line per criterion, at ReferenceValue + MaxThreshold, with no lower
        /// line.
        /// </summary>
        private IEnumerable<IConstantLine> GetTangensLines() 
        {
            var tLines = _criteria.List.Where(x => x.QuantityInfo.QuantityType == QuantityType.DphiPtot);

            foreach (var criteria in tLines) {
                yield return new ValueLine(criteria.ReferenceValue + criteria.MaxThreshold, Colors[ConstantLinesFactoryBase.Limit.Inner]);
            }
        }

        private IEnumerable<IConstantLine> GetFlickerLines() 
        {
            // SingleOrDefault throws if more than one FlickerPST criterion exists, and gives null
            // if there is none, so no line is drawn. For example, reference 0 with MaxThreshold 1
            // yields a line at 1.
            var p = _criteria.List.Where(x => x.QuantityInfo.QuantityType == QuantityType.FlickerPST).SingleOrDefault();
            if (p != null) {
                yield return new ValueLine(p.ReferenceValue + p.MaxThreshold, Colors[ConstantLinesFactoryBase.Limit.Inner]);
            }
        }

        private IEnumerable<IConstantLine> GetVoltageUnsymmetryLines() 
        {
            // Same single-criterion rule as the flicker lines: none gives no line and duplicates
            // throw on enumeration.
            var vunsym = _criteria.List.Where(x => x.QuantityInfo.QuantityType == QuantityType.VoltageUnsymmetryNegative).SingleOrDefault();
            if (vunsym != null) {
                yield return new ValueLine(vunsym.ReferenceValue + vunsym.MaxThreshold, Colors[ConstantLinesFactoryBase.Limit.Inner]);
            }
        }

        private IEnumerable<IConstantLine> GetVoltageUnbalanceLines() 
        {
            // Same pattern for NegativeSequenceVoltageRatio criteria; only the upper bound is
            // drawn.
            var vunsym = _criteria.List.Where(x => x.QuantityInfo.QuantityType == QuantityType.NegativeSequenceVoltageRatio).SingleOrDefault();
            if (vunsym != null) {
                yield return new ValueLine(vunsym.ReferenceValue + vunsym.MaxThreshold, Colors[ConstantLinesFactoryBase.Limit.Inner]);
            }
        }

        private IEnumerable<IConstantLine> GetVoltageLines(UnitInfo unitInfo) 
        {
            var voltages = _criteria.List.Where(x => x.QuantityInfo.QuantityType == QuantityType.Voltage).ToList();

            // The list is walked from the end, so a removal does not shift the positions still to
            // be visited. Exclusion is judged against the nominal voltage from the criteria
            // settings.
            for (int i = voltages.Count - 1; i >= 0; i--) {
                var voltage = voltages.ElementAt(i);
                if (_ignorableCriteria.IsCriteriaExcluded(voltage, _criteria.Settings.NominalVoltage)) {
                    voltages.Remove(voltage);
                }
            }

            // After filtering, the first criterion gives the inner pair of lines and the last
            // gives the outer pair. With a single criterion, both pairs come from it, giving two
            // values each drawn twice in different colours.
            var normal = voltages.FirstOrDefault();
            var scaler = new BasicScaler();
            if (normal != null) {
                // Reference plus threshold gives the absolute bound: with reference 230 and a min
                // threshold of -23 the line sits at 207. ChangePrefix takes the criterion's unit
                // prefix and the requested prefix, so the line matches the chart's unit scale.
                var value = scaler.ChangePrefix(normal.UnitInfo.UnitPrefix, (float)(normal.ReferenceValue + normal.GetMinThreshold()), unitInfo.UnitPrefix);
                yield return new ValueLine(value, Colors[ConstantLinesFactoryBase.Limit.Inner]);
                value = scaler.ChangePrefix(normal.UnitInfo.UnitPrefix, (float)(normal.ReferenceValue + normal.GetMaxThreshold()), unitInfo.UnitPrefix);
                yield return new ValueLine(value, Colors[ConstantLinesFactoryBase.Limit.Inner]);
            }
            normal = voltages.LastOrDefault();
            if (normal != null) {
                var value = scaler.ChangePrefix(normal.UnitInfo.UnitPrefix, (float)(normal.ReferenceValue + normal.GetMinThreshold()), unitInfo.UnitPrefix);
                yield return new ValueLine(value, Colors[ConstantLinesFactoryBase.Limit.Outer]);
                value = scaler.ChangePrefix(normal.UnitInfo.UnitPrefix, (float)(normal.ReferenceValue + normal.GetMaxThreshold()), unitInfo.UnitPrefix);
                yield return new ValueLine(value, Colors[ConstantLinesFactoryBase.Limit.Outer]);
            }
        }

        private IEnumerable<IConstantLine> GetFrequencyLines() 
        {
            var frequencies = _criteria.List.Where(x => x.QuantityInfo.QuantityType == QuantityType.Frequency).ToList();
            for (int i = frequencies.Count - 1; i >= 0; i--) {
                var frequency = frequencies.ElementAt(i);
                // Frequency exclusion passes 0 where voltage passes the nominal voltage, and the
                // frequency values are not rescaled by unit prefix.
                if (_ignorableCriteria.IsCriteriaExcluded(frequency, 0d)) {
                    frequencies.Remove(frequency);
                }
            }

            var criteria = frequencies.FirstOrDefault();
            if (criteria != null) {
                yield return new ValueLine(criteria.ReferenceValue + criteria.GetMinThreshold(), Colors[ConstantLinesFactoryBase.Limit.Inner]);
                yield return new ValueLine(criteria.ReferenceValue + criteria.GetMaxThreshold(), Colors[ConstantLinesFactoryBase.Limit.Inner]);
            }

            criteria = frequencies.LastOrDefault();
            if (criteria != null) {
                yield return new ValueLine(criteria.ReferenceValue + criteria.GetMinThreshold(), Colors[ConstantLinesFactoryBase.Limit.Outer]);
                yield return new ValueLine(criteria.ReferenceValue + criteria.GetMaxThreshold(), Colors[ConstantLinesFactoryBase.Limit.Outer]);
            }
        }
    }
}
