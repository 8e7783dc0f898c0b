/*
 * Adds a tree-node menu action that adds the one selected record to a shared energy report form
 * and shows it. EnergyForm holds a single instance. When none exists yet, a click first asks for
 * client and company contact details in a modal dialog, and Cancel stops without creating the
 * form. On each click that is not cancelled, fresh settings that request the energy demand report
 * are assigned to EnergyForm.Settings before Instance is read. The menu text changes between
 * create and open wording depending on whether the instance exists. The item is offered only for
 * one selected record node whose instrument family is MI3155.
 */
using System.Drawing;
using Elsalix.PowerView.Presentation;
using Elsalix.PowerView.Presentation.Contacts;
using Elsalix.PowerView.Presentation.TreeModel;
using Elsalix.PowerView.PQ;
using Elsalix.PowerView.Reporting.Energy;
using Elsalix.PowerView.Analyzer.Views;

namespace Elsalix.PowerView.Analyzer
{
    internal class EnergyReportMenuItem : NodeMenuItem
	{
		public EnergyReportMenuItem(ISupportTreeViewModel dataExplorer)
			: base(dataExplorer)
		{
		}

		public override MenuGroupType MenuGroupType
		{
			get { return MenuGroupType.Action; }
		}

		public override string MenuItemText
		{
			get { return EnergyForm.InstanceNotExistant ? Localization.GetString("CreateEnergyReportMenuItem") : Localization.GetString("EnergyReportMenuItem"); }
		}

        public override Image MenuItemImage
        {
            get
            {
                return Localization.GetSmallNodeIcon("IconEnergyDataSmall");
            }
        }

        protected override void MenuItemClickedEventHandler(object sender, System.EventArgs e)
        {
            // The record wrapper is built before the form is requested, so it is created even when
            // the contact dialog is then cancelled.
            var recordInfo = new EnergyRecordInfo(TreeView.SelectedNode.DataNode.ActualData as PQDataSingleRecord);
            var form = GetInstanceForm();
            if (form == null)
            {
                // User hit cancel
                return;
            }

            form.ViewModel.AddRecord(recordInfo);
            form.Show();
            form.Focus();
        }

		/// <summary>
		/// Returns null only when the contact dialog is cancelled. When the form already exists,
		/// the dialog is skipped and the new settings carry no contact details.
		/// </summary>
		private static EnergyForm GetInstanceForm()
		{
			EnergyReportSettings settingsWithContacts = GetSettings();
			if (EnergyForm.InstanceNotExistant)
			{
				using (ReportContactOnlyForm modal = new ReportContactOnlyForm())
				{
					// User was offered the option to enter the contact info for optional use in reports and has chosen Cancel
					if (modal.ShowDialog() == System.Windows.Forms.DialogResult.Cancel)
					{
						return null;
					}
					// User has entered contact info
					((IContacts)settingsWithContacts).Client = modal.Client;
					((IContacts)settingsWithContacts).Company = modal.Company;
				}
			}

			EnergyForm.Settings = settingsWithContacts;
			return EnergyForm.Instance;

		}

		public override bool SupportsNode(DataNode dataNode)
		{
            var selectedRecord = TreeView.SelectedNode?.DataNode.ActualData as PQDataSingleRecord;
            if (selectedRecord == null)
            {
                return false;
            }
            if (dataNode.DataNodeType.IsNodeTypeRecordIp() && TreeView.SelectedNodes.Count == 1)
            {
                return selectedRecord.PQRecordProperties.ActualInstrumentUsed != null && selectedRecord.PQRecordProperties.ActualInstrumentUsed.Family == Family.MI3155;
            }
            return false;
		}

		public override bool SupportsNullNode()
		{
			return false;
		}

		private static EnergyReportSettings GetSettings()
		{
            var energyReport = new EnergyReportSettings();
            energyReport.IncludeEnergyDemandReport = true;
			return energyReport;
		}
	}
}
