/*
 * A report menu item for the LANRIMEX standard that pairs the selected record with sibling records
 * of the Lanrimex subtype. The click handler rejects single-phase records and builds settings from
 * the record's nominal voltage and time window. It then collects the Lanrimex siblings, warns when
 * there are none, and asks for client and company. Finally it hands the record and the siblings to
 * LanrimexReportRecordProvider. The provider returns the selected record as the main record and,
 * as the dependent record, the sibling whose actual start time lies closest to it.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using Elsalix.PowerView.Analyzer.Views;
using Elsalix.PowerView.Controls;
using Elsalix.PowerView.PQ;
using Elsalix.PowerView.Presentation;
using Elsalix.PowerView.Presentation.Contacts;
using Elsalix.PowerView.Reporting.IEEE519;
using Elsalix.PowerView.Reporting.LANRIMEX;

namespace Elsalix.PowerView.Analyzer.Views
{
    /// <summary>
    /// Builds the LANRIMEX report from the selected record plus a LANRIMEX-subtype sibling record.
    /// </summary>
    internal class CreateLanrimexReportMenuItem : CreateReportMenuItem
    {
        public CreateLanrimexReportMenuItem(ISupportTreeViewModel dataExplorer) : base(dataExplorer)
        {
        }

        protected override PQStandard ReportStandard => PQStandard.LANRIMEX;

        public override Image MenuItemImage => Localization.GetSmallNodeIcon("IconLanrimexReport");

        public override string MenuItemText => Localization.GetString("MenuItemCreateLanrimexReport");

        /// <summary>
        /// The settings take the bus voltage from the record's nominal voltage and the report
        /// window from its actual start and stop times.
        /// </summary>
        protected override object GetSettings(PQDataSingleRecord rec)
        {
            return new LanrimexReportSettings(new ShortCircuitCurrentCalculatorWrapper(rec))
            {
                ReportSettingsBusVoltage = rec.PQRecordProperties.ActualSettingsUsed.NominalVoltage,
                ShortCurrentType = ShortCurrentType.Normal,
                ActualStartTime = rec.PQRecordProperties.ActualStartTime,
                ActualStopTime = rec.PQRecordProperties.ActualStopTime
            };
        }

        protected override void MenuItemClickedEventHandler(object sender, System.EventArgs e)
        {
            // Looks at siblings of the selected node and keeps the records whose subtype is Lanrimex;
            // sub-site siblings are passed over.
            IEnumerable<PQDataSingleRecord> GetAllDependentUifRecords() =>
                    TreeView.SelectedNode.Parent.Children.Where(x => 
                        (x.DataNode.ActualData as PQDataSingleRecord)?.PQRecordProperties.SubType == RecordSubType.Lanrimex)
                                                         .Select(x => x.DataNode.ActualData as PQDataSingleRecord);

            // Only a single selected node is accepted.
            if (TreeView.SelectedNodes.Count != 1)
                return;
            var rec = TreeView.SelectedNode.DataNode.ActualData as PQDataSingleRecord;
            if (rec == null) return;
            // Single-phase records get an information message and no report.
            if (rec.GetPhaseCount() == 1)
            {
                System.Windows.Forms.MessageBox.Show(Localization.GetString("NotSupportedForThisConnectionType"), Localization.GetString("Warning"), System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Information);
                return;
            }
            var settings = GetSettings(rec);

            // This is the same record as rec, read again from the selected node.
            var mainRecord = TreeView.SelectedNode.DataNode.ActualData as PQDataSingleRecord;
            // The query is deferred, so it runs against the selected node's parent each time it is
            // enumerated, including inside the provider. The parent's children include the
            // selected node itself, so a selected record of Lanrimex subtype matches too.
            var recordToValidate = GetAllDependentUifRecords();
            // The handler does not return after this warning. With no siblings the report still
            // goes ahead, and the provider's dependent record is then null.
            if(recordToValidate.IsEmpty())
            {
                 System.Windows.Forms.MessageBox.Show(Localization.GetString("NonExistentUifRecord"), Localization.GetString("Warning"), System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Information);

            }
            // Cancelling the contact form is the last point at which the report is abandoned.
            using (var form = new ReportContactOnlyForm())
            {
                if (form.ShowDialog() == System.Windows.Forms.DialogResult.Cancel) return;

                ((IContacts)settings).Client = form.Client;
                ((IContacts)settings).Company = form.Company;
            }

            ReportFormBuilder builder = new ReportFormBuilder(new LanrimexReportRecordProvider(mainRecord, recordToValidate), settings, ReportStandard);
            builder.GetForm().Show();
        }

        /// <summary>
        /// Serves the LANRIMEX report its records: the main record as given, and one dependent
        /// record chosen by start time from the sibling sequence.
        /// </summary>
        internal class LanrimexReportRecordProvider : IReportRecordProvider
        {
            public LanrimexReportRecordProvider(PQDataSingleRecord mainRecord, IEnumerable<PQDataSingleRecord> nodes)
            {
                _mainRecord = mainRecord;
                _nodes = nodes;
            }

            public PQDataSingleRecord GetMainRecord()
            {
                return _mainRecord;
            }

            /// <summary>
            /// The sibling sequence is enumerated again on every call.
            /// </summary>
            public PQDataSingleRecord GetDependentRecord()
            {
                return GetClosestByStartTime();

            }

            /// <summary>
            /// This provider does not offer splitting by time span; any call throws
            /// NotSupportedException.
            /// </summary>
            public IEnumerable<PQDataSingleRecord> GetRecordsSplit<T>(TimeSpan timeSpan, ISplitRecordSettings<T> splitRecordSettings)
            {
                throw new NotSupportedException();
            }

            /// <summary>
            /// Picks the record with the smallest absolute difference in start ticks from the main
            /// record. For example, with the main record at 10:00 and siblings at 09:58 and 10:05,
            /// the differences are two and five minutes, so the 09:58 record wins. On a tie the
            /// strict comparison keeps the first one found, and an empty sequence returns null.
            /// </summary>
            private PQDataSingleRecord GetClosestByStartTime()
            {
                // Starting at long.MaxValue makes the first record examined always become the
                // initial candidate.
                long shortestTime = long.MaxValue;
                PQDataSingleRecord result = null;
                foreach (PQDataSingleRecord n in _nodes)
                {
                    if (Math.Abs(n.PQRecordProperties.ActualStartTime.Ticks - _mainRecord.PQRecordProperties.ActualStartTime.Ticks) < shortestTime)
                    {
                        shortestTime = Math.Abs(n.PQRecordProperties.ActualStartTime.Ticks - _mainRecord.PQRecordProperties.ActualStartTime.Ticks);
                        result = n;
                    }
                }

                return result;
            }

            private readonly PQDataSingleRecord _mainRecord;
            private readonly IEnumerable<PQDataSingleRecord> _nodes;
        }
    }
}
