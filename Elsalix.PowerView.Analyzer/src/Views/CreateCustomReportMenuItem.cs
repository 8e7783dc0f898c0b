/*
 * A report menu item for custom reports. Its settings carry only the record's actual time window.
 * On click, with exactly one single record selected, it asks for contact details in a form that
 * starts empty. It then sets an export filter built from the quantities checked in the tree and
 * shows the report form. The filter makes the report cover the channels the user has ticked,
 * limited to the interval types enabled in the display options.
 */
using System.Drawing;
using Elsalix.PowerView.Analyzer.Views;
using Elsalix.PowerView.Common;
using Elsalix.PowerView.PQ;
using Elsalix.PowerView.Presentation;
using Elsalix.PowerView.Presentation.Contacts;
using Elsalix.PowerView.Presentation.Export;
using Elsalix.PowerView.Reporting.Common.Interfaces;
using Elsalix.PowerView.Reporting.Custom;
using System.Collections.Generic;
using System.Linq;
using Elsalix.PowerView.Presentation.TreeModel;

namespace Elsalix.PowerView.Analyzer.Views
{
    internal class CreateCustomReportMenuItem : CreateReportMenuItem
    {
        public CreateCustomReportMenuItem(ISupportTreeViewModel dataExplorer) : base(dataExplorer)
        {
        }

        protected override PQStandard ReportStandard => PQStandard.Custom;

        public override string MenuItemText => Localization.GetString("MenuItemCreateCustomReport");

        public override Image MenuItemImage => Localization.GetSmallNodeIcon("IconCustomReport");

        protected override void MenuItemClickedEventHandler(object sender, System.EventArgs e)
        {
            // Only a single selected node is accepted, which also guarantees the filter builder
            // below finds a first selected data node.
            if (TreeView.SelectedNodes.Count != 1)
                return;
            var rec = TreeView.SelectedNode.DataNode.ActualData as PQDataSingleRecord;
            if (rec == null) return;
            var settings = GetSettings(rec);
            if (settings == null) return;

            using (var form = new ReportContactOnlyForm())
            {
                if (form.ShowDialog() == System.Windows.Forms.DialogResult.Cancel) return;

                ((IContacts)settings).Client = form.Client;
                ((IContacts)settings).Company = form.Company;
            }
            ((CustomReportSettings)settings).ExportFilter = GetExportFilterFromCurrentView();
            // The export filter has to be on the settings before the builder receives them.
            ReportFormBuilder builder = new ReportFormBuilder(new SimpleReportRecordProvider(rec), settings, ReportStandard);

            builder.GetForm().Show();
        }

        /// <summary>
        /// Builds the filter from the checked leaf nodes under the first selected data node. It
        /// adds one element for every measurement of each leaf channel whose interval type passes
        /// the display filter. For example, a checked channel with two measurements, only one of
        /// whose interval types is enabled, adds one element. With nothing checked, the returned
        /// filter is empty.
        /// </summary>
        private ExportFilter GetExportFilterFromCurrentView()
        {
            List<DataNode> dataNodes = TreeView.SelectedDataNodes;
            ExportFilter filter = new ExportFilter();
            // Only the first selected data node is walked; leaves are taken through the
            // checked-node query filtered by IsLeaf.
            List<DataNode> leafNodes = dataNodes.FirstOrDefault().GetCheckedNodes(x => x.IsLeaf).ToList();

            foreach (DataNode dn in leafNodes)
            {
                // Each checked leaf is treated as holding a PQChannel.
                PQChannel channel = dn.ActualData as PQChannel;

                foreach (var measurement in channel.PQMeasurements)
                {
                    // HasFlag passes a measurement only when all bits of its interval type are set
                    // in the enabled filter types.
                    if (SettingsHelper<ViewOptions>.Current.Display.IntervalTypesToFilter.HasFlag(measurement.IntervalType))
                    {
                        // The channel's own quantity: a leaf node carries the grouping values only
                        // when it was made as a group node.
                        FilterElement singleFilterElement = new FilterElement()
                        {
                            HarmNo = channel.QuantityInfo.HarmonicNumber,
                            IntervalType = IntervalTypeFilters.GetBasicType(measurement.IntervalType),
                            PhaseNo = channel.QuantityInfo.PhaseNumber,
                            PhaseType = channel.QuantityInfo.PhaseType,
                            QuantityType = channel.QuantityInfo.QuantityType,
                            Unit = measurement.UnitInfo.Unit
                        };

                        filter.AddFilterElement(singleFilterElement);
                    }
                }
            }

            return filter;
        }

        /// <summary>
        /// The settings hold no contacts yet; the click handler fills them in after the contact
        /// form.
        /// </summary>
        protected override object GetSettings(PQDataSingleRecord rec)
        {
            return new CustomReportSettings()
            {
                ActualStartTime = rec.PQRecordProperties.ActualStartTime, ActualStopTime = rec.PQRecordProperties.ActualStopTime
            };
        }
    }
}
