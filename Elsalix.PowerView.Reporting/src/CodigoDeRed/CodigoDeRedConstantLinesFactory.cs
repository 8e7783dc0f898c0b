using System.Collections.Generic;
using System.Linq;
using Elsalix.PowerView.PQ;
using Elsalix.PowerView.Reporting.Common.Chart;

namespace Elsalix.PowerView.Reporting.CodigoDeRed
{
    /// <summary>
    /// Limit lines of the grid-code charts, drawn from the report's criteria: the first criterion of
    /// a quantity gives the inner lines, the last the outer ones.
    /// </summary>
    internal class CodigoDeRedConstantLinesFactory : ConstantLinesFactoryBase
    {
        private readonly IPQCriteriaProvider _criteria;

        public CodigoDeRedConstantLinesFactory(IPQCriteriaProvider criteria)
        {
            _criteria = criteria;
        }

        public IEnumerable<IConstantLine> GetVoltageLines() => GetBandLines(QuantityType.Voltage);

        public IEnumerable<IConstantLine> GetFrequencyLines() => GetBandLines(QuantityType.Frequency10sDetailed);

        public IEnumerable<IConstantLine> GetPowerFactorLines() => GetBandLines(QuantityType.PowerFactorVector);

        public IEnumerable<IConstantLine> GetFlickerLines(QuantityType quantityType) => GetUpperLines(quantityType);

        public IEnumerable<IConstantLine> GetCurrentUnbalanceLines() => GetUpperLines(QuantityType.NegativeSequenceCurrentRatio);

        public IEnumerable<IConstantLine> GetVoltageUnbalanceLines() => GetUpperLines(QuantityType.NegativeSequenceVoltageRatio);

        /// <summary>Lower and upper limit of the first and of the last criterion.</summary>
        private IEnumerable<IConstantLine> GetBandLines(QuantityType quantityType)
        {
            // The provider's own two criteria come first; the dependent bands after them reach to infinity.
            var criteria = Of(quantityType).Take(2).ToList();
            if (criteria.Count == 0)
            {
                yield break;
            }

            var inner = criteria.First();
            yield return Line(inner, inner.GetMinThreshold(), Limit.Inner);
            yield return Line(inner, inner.GetMaxThreshold(), Limit.Inner);
            if (criteria.Count > 1)
            {
                var outer = criteria.Last();
                yield return Line(outer, outer.GetMinThreshold(), Limit.Outer);
                yield return Line(outer, outer.GetMaxThreshold(), Limit.Outer);
            }
        }

        /// <summary>A limit of the criterion in the unprefixed unit of the chart data: a kV criterion gives volts.</summary>
        private IConstantLine Line(PQCriteria criterion, double threshold, Limit limit)
        {
            return new ValueLine((criterion.ReferenceValue + threshold) * criterion.UnitInfo.UnitPrefix.GetRatioFromUnitPrefix(), Colors[limit]);
        }

        /// <summary>Upper limit of each criterion: the quantity only has a maximum.</summary>
        private IEnumerable<IConstantLine> GetUpperLines(QuantityType quantityType)
        {
            return Of(quantityType).Select((c, i) => (IConstantLine)new ValueLine(c.ReferenceValue + c.GetMaxThreshold(), Colors[i == 0 ? Limit.Inner : Limit.Outer]));
        }

        private List<PQCriteria> Of(QuantityType quantityType)
        {
            return _criteria.List.Where(x => x.QuantityInfo.QuantityType == quantityType).ToList();
        }
    }
}
