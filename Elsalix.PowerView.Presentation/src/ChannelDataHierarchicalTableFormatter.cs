/*
 * Turns quantity and measurement metadata into the header strings used by the hierarchical channel
 * table. Group names also depend on the data node's type and the grouping criteria fixed at
 * construction; channel and measurement names depend only on the argument passed in.
 */
using Elsalix.PowerView.PQ;

namespace Elsalix.PowerView.Presentation
{
    using TreeModel;

    public class ChannelDataHierarchicalTableFormatter : IHierarchicalColumnTableFormatter
    {
        private IDataNodeView _dataNode;
        private GroupCriteria _groupCriteria;
        public ChannelDataHierarchicalTableFormatter(IDataNodeView dataNode, GroupCriteria groupCriteria)
        {
            _dataNode = dataNode;
            _groupCriteria = groupCriteria;
        }
        public string GetGroupName(QuantityInfo quantityInfo)
        {
            return Localization.GetGroupName(
                this._groupCriteria,
                _dataNode.DataNodeType,
                quantityInfo.QuantityType,
                quantityInfo.PhaseType,
                quantityInfo.PhaseNumber);
        }

        public string GetChannelName(QuantityInfo quantityInfo)
        {
            return Localization.GetSymbolPhase(quantityInfo);
        }

        public string GetMeasurementName(IPQMeasurementInfo valueMeasurement)
        {
            // A measurement with a defined interval type is labelled by interval and unit;
            // otherwise by symbol, phase and unit.
            if (valueMeasurement.IntervalType != IntervalType.Undefined)
                return Localization.GetIntervalTypeUnit(valueMeasurement);

            return Localization.GetSymbolPhaseUnit(valueMeasurement);
        }
    }
}
