/*
 * Supplies the GOST_P_54149_2010 standard, its icon and its menu text to the shared report flow,
 * and gathers optional client and company contacts into GostReportSettings, which are never null,
 * so a report is always built.
 */
using System.Drawing;
using Elsalix.PowerView.PQ;
using Elsalix.PowerView.Presentation;
using Elsalix.PowerView.Presentation.Contacts;
using Elsalix.PowerView.Reporting.GOST;
using Elsalix.PowerView.Analyzer.Views;

namespace Elsalix.PowerView.Analyzer
{
    class CreateGOSTReportMenuItem : CreateReportMenuItem
    {
        protected override PQStandard ReportStandard
        {
            get { return PQStandard.GOST_P_54149_2010; }
        }

        public override Image MenuItemImage
        {
            get
            {
                return Localization.GetSmallNodeIcon("IconGOSTReport");
            }
        }

        public override string MenuItemText
        {
            get { return Localization.GetString("MenuItemCreateGOSTReport"); }
        }

        /// <summary>
        /// Cancelling still returns settings, just without contacts, so the GOST report is built
        /// anyway.
        /// </summary>
        protected override object GetSettings(PQDataSingleRecord rec)
        {
            // Unlike the EN50160 settings, nothing here is taken from the record; the settings
            // start with their defaults.
            var settings = new GostReportSettings();
            
            using (var form = new ReportContactOnlyForm())
            {
                if (form.ShowDialog() == System.Windows.Forms.DialogResult.Cancel)
                    return settings;

                ((IContacts)settings).Client = form.Client;
                ((IContacts)settings).Company = form.Company;
            }

            // Reached for any dialog result other than Cancel, with both contacts copied from the
            // form.
            return settings;
        }

        public CreateGOSTReportMenuItem(ISupportTreeViewModel dataExplorer)
            : base(dataExplorer)
        {
        }
    }
}
