/*
 * Adds a menu item that opens a report form under the KOREAN_V2 standard for a single selected
 * record, rejecting single-phase records and passing default settings to the base report builder.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using Elsalix.PowerView.Instrument;
using Elsalix.PowerView.PQ;
using Elsalix.PowerView.Presentation;
using Elsalix.PowerView.Reporting.Korean.KoreanV2;

namespace Elsalix.PowerView.Analyzer.Views
{
	class CreateKoreanV2ReportMenuItem : CreateReportMenuItem
	{
		public CreateKoreanV2ReportMenuItem(ISupportTreeViewModel dataExplorer) : base(dataExplorer)
		{
		}

		protected override PQStandard ReportStandard => PQStandard.KOREAN_V2;
		public override Image MenuItemImage => Localization.GetSmallNodeIcon("IconKoreanReport");
		public override string MenuItemText => Localization.GetString("MenuItemCreateKoreanV2Report");


		protected override object GetSettings(PQDataSingleRecord rec)
		{

			// Each call returns new default settings, so this class never returns null here.
			return new KoreanV2ReportSettings();
		}
		protected override void MenuItemClickedEventHandler(object sender, EventArgs e)
		{
			// Exactly one node must be selected; any other count makes the click do nothing.
			if (TreeView.SelectedNodes.Count != 1)
				return;

			var node = TreeView.SelectedNode.DataNode;

			var rec = node.ActualData as PQDataSingleRecord;
			if (rec == null)
				return;

			// A phase count of 1 shows a warning and returns before any form is built.
			if (rec.GetPhaseCount() == 1)
			{
				MessageBox.Show(Localization.GetString("NotSupportedForThisConnectionType"), Localization.GetString("Warning"), MessageBoxButtons.OK, MessageBoxIcon.Information);
				return;
			}


			var settings = GetSettings(rec);
			if (settings == null)
				return;

			var wizardFactory =
				new ReportFormBuilder(new SimpleReportRecordProvider(rec), settings, ReportStandard);

			wizardFactory.GetForm().Show();

		}
	}
}
