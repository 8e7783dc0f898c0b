/*
 * Builds the "currently visible" export filter from the leaf nodes checked under the first
 * selected data-explorer node. Each checked leaf's channel contributes one filter element per
 * measurement whose interval type passes the display settings' interval-type mask. Both the empty
 * and the populated filter carry the same fixed Guid and have ShouldIgnoreSave set.
 */
using System;
using System.Linq;
using Elsalix.PowerView.PQ;
using Elsalix.PowerView.Common;
using Elsalix.PowerView.Presentation;
using Elsalix.PowerView.Presentation.Export;
using Elsalix.PowerView.Presentation.TreeModel;

namespace Elsalix.PowerView.Analyzer
{
    public class CheckedNodesExportProvider : ICheckedNodesExportProvider
    {
        /// <summary>
        /// Shared by both returned filters, so the empty and the populated filter share one
        /// identity.
        /// </summary>
        private static readonly Guid CheckedNodesFilterGuid = new Guid("5adcb59d-ecc4-4794-8bd7-eb6d241230cf");

        private readonly DocumentParent _document;

        public CheckedNodesExportProvider(DocumentParent document)
        {
            _document = document;
        }

        public ExportFilter GetCurrentlyVisibleMeasurementsFilter()
        {
            // FirstOrDefault yields null when nothing is selected, and an empty filter is returned then.
            var channelNode = _document.DataExplorer.TreeView.SelectedDataNodes.FirstOrDefault();
            if (channelNode == null)
                return new ExportFilter(Localization.GetString("CurrentlyVisible")) { Guid = CheckedNodesFilterGuid, ShouldIgnoreSave = true };
            // The predicate limits the result to checked leaves; checked inner nodes add no
            // elements themselves.
            var checkedNodes = channelNode.GetCheckedNodes(n => n.IsLeaf);
            var filter = new ExportFilter(Localization.GetString("CurrentlyVisible")) { Guid = CheckedNodesFilterGuid, ShouldIgnoreSave = true };
            foreach (DataNode node in checkedNodes)
            {
                // Each leaf's ActualData is used as a PQChannel, and every measurement of that
                // channel is examined.
                foreach (PQMeasurement measurement in (node.ActualData as PQChannel).PQMeasurements)
                {
                    var intervalType = measurement.IntervalType;
                    // HasFlag passes only when all bits of the measurement's interval type are set
                    // in the configured mask.
                    if (SettingsHelper<ViewOptions>.Current.Display.IntervalTypesToFilter.HasFlag(intervalType))
                    {
                        // Harmonic, phase and quantity come from the tree node, while the unit
                        // comes from the measurement, and the interval type is reduced to its
                        // basic type.
                        filter.ListOfFilterElements.Add(new FilterElement
                        {
                            HarmNo = node.HarmonicNumber,
                            IntervalType = IntervalTypeFilters.GetBasicType(intervalType),
                            PhaseNo = node.PhaseNo,
                            QuantityType = node.QuantityType,
                            PhaseType = node.PhaseType,
                            Unit = measurement.UnitInfo.Unit
                        });
                    }
                }
            }
            return filter;
        }
    }
}
