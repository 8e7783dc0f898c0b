using System;
using System.Drawing;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using Elsalix.PowerView.Analyzer.NodeMenus.PV.Mean;
using Elsalix.PowerView.Analyzer.Views;
using Elsalix.PowerView.Common;
using Elsalix.PowerView.PQ;
using Elsalix.PowerView.Presentation;
using Elsalix.PowerView.Presentation.ModelCommands;
using Elsalix.PowerView.Controls;
using System.Threading.Tasks;
using System.Threading;
using Elsalix.PowerView.Reporting.Evmeno;
using Elsalix.PowerView.Reporting.Evmeno.MeasurementCalculators;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Controls;
using Elsalix.PowerView.Presentation.TreeModel;

namespace Elsalix.PowerView.Analyzer.NodeMenus.PV {
    /// <summary>
    /// Prepares the Evmeno report for a single record from a Power Quality Plus instrument with
    /// five-minute intervals.
    /// </summary>
    public class EvmenoMenuItem: NodeMenuItem {
        public EvmenoMenuItem(ISupportTreeViewModel dataExplorer): base(dataExplorer) { }

        public override MenuGroupType MenuGroupType {
            get { return MenuGroupType.Action; }
        }

        public override string MenuItemText {
            get { return Localization.GetString("EvmenoReportMenuItem"); }
        }

        public override Image MenuItemImage {
            get {
                return Localization.GetSmallNodeIcon("IconEvmenoReport");
            }
        }

        /// <summary>
        /// The record must have a 300 second interval and last at least 24 hours. Otherwise the
        /// click does nothing.
        /// </summary>
        protected override void MenuItemClickedEventHandler(object sender, EventArgs e) {
            if(this.TreeView.SelectedNodes.Count != 1)
                return;
            var rec = this.TreeView.ActiveDataNode.ActualData as PQDataSingleRecord;
            if(rec.PQRecordProperties.ActualSettingsUsed.IntervalDuration != 300)
                return;
            if(rec.PQRecordProperties.Duration.TotalHours<24)
                return;
            var selectedDataNode = this.TreeView.SelectedNode.DataNode;
            // The copy keeps the logged 10 s frequency and voltage for the report channels added
            // after the averaging below.
            var recordCopy = (selectedDataNode.ActualData as PQDataSingleRecord)?.GetUniqueDeepCopy();
            var record = selectedDataNode.ActualData as PQDataSingleRecord;
            if(recordCopy == null)
                return;
            record.PQRecordProperties.MainType = RecordMainType.NA10MinCopy;
            int firstValidIndex = GetFirstValidIndex(recordCopy.PQTimeAxis.ActualDateTime);
            // Samples before the first :05 or :35 timestamp are deleted. For example, a first
            // valid index of 3 removes the range 0..2; with no such timestamp (-1) none are.
            if(firstValidIndex > 0) {
                var cmd =
                    new Elsalix.PowerView.Controls.TreeViewEditCommand(this.dataExplorer.TreeView, new PartialRecordDeleteCommand(selectedDataNode, new Elsalix.PowerView.Common.Range<int>(0, firstValidIndex - 1)));
                this.DataExplorer.CommandManager.Execute(cmd);
            }

            // Samples after the last :05 or :35 timestamp are deleted; that sample itself is kept.
            // The index is taken on the active record, which the delete above has replaced with
            // its trimmed copy.
            rec = this.TreeView.ActiveDataNode.ActualData as PQDataSingleRecord;
            int lastValidIndex = GetLastValidIndex(rec.PQTimeAxis.ActualDateTime);
            // When no timestamp qualifies, GetLastValidIndex returns -1 and nothing is deleted.
            if(lastValidIndex >= 0 && lastValidIndex != rec.PQTimeAxis.ActualDateTime.Length - 1) {
                var cmd =
                    new Elsalix.PowerView.Controls.TreeViewEditCommand(this.dataExplorer.TreeView, new PartialRecordDeleteCommand(this.TreeView.ActiveDataNode, new Elsalix.PowerView.Common.Range<int>(lastValidIndex + 1, rec.PQTimeAxis.ActualDateTime.Length - 1)));
                this.DataExplorer.CommandManager.Execute(cmd);
            }
            // The record is read again from the active node because the delete commands above
            // changed it.
            record = this.TreeView.ActiveDataNode.ActualData as PQDataSingleRecord;
            double length = record.PQRecordProperties.ActualSettingsUsed.IntervalDuration;
            var meanLogic =
                new V3.Common.Mean.MeanMeasurementProcessorFactory().Get(new EvmenoFilter(), new V3.Common.Mean.EvmenoNumOfRecToAvgProvider((int)length));
            // Shows a loading dialog without a cancel button while the mean values are calculated
            // on a worker thread.
            var f = new AsyncLoadingMessage { button1 = { Visible = false } };
            var task = Task.Factory.StartNew(() => {
                var interval = TimeSpan.FromMinutes(1);
                meanLogic.ProcessData(interval, this.TreeView.ActiveDataNode);
                Thread.Sleep(2000);

            });

            // The continuation runs off the UI thread, so the refresh and the close are marshalled
            // through the tree, whose handle exists even before the dialog has created its own.
            task.ContinueWith((antecendent) => {
                this.TreeView.BeginInvoke((Action)(() => {
                    this.dataExplorer.RefreshViews(this.TreeView.ActiveDataNode);
                    this.TreeView.ActiveDataNode.DataNodeView.ResetMultipleIntervalsCache();
                    f.Close();
                }));

            });
            // The dialog is shown modally only while the task is still running. Its close then
            // comes from the continuation.
            if(!task.IsCompleted)
                using(f)
                    f.ShowDialog();
            
            var of = new EvmenoForm1();
            of.SetRecord(record);
            of.setGridView10 = CustomTabularView10Min.DataTab;
            of.setGridView15 = CustomTabularView15Min.DataTab;
            of.repositoryItemButtonEdit1.ButtonClick += this.RepositoryItemButtonEdit1OnButtonClick;  
            
            of.Show((IWin32Window)this.dataExplorer);
            // The extra report channels are added only when the record has no
            // voltage-over-time-series channel yet, so they are not added twice.
            if(recordCopy.PQRecord.FindChannel(x => x.QuantityInfo.QuantityType == QuantityType.Voltage_Over_Time_Series) == null) {
                var wiring = record.GetPhaseWiring();
                var f15 = new F15Over10SGenerator(wiring);
                var vsfReport = new VsfGenerator(wiring);
                var deltaVReport = new DeltaVoltageGenerator(wiring);
                var voltageCriteria = deltaVReport.Get(of.VoltageCriteriaResults);
                var freq = vsfReport.Get(recordCopy.PQRecord.PQVoltageQualityData.Frequency10sIntervals);
                record.PQRecord.AddChannel(freq);
                // This replaces the Voltage10ss channel. First() throws if the record has none.
                record.PQRecord.RemoveChannel(record.PQRecord.GetChannels(x => x.QuantityInfo.QuantityType == QuantityType.Voltage10ss).First());
                record.PQRecord.AddChannel(recordCopy.PQRecord.GetChannels(x => x.QuantityInfo.QuantityType == QuantityType.Voltage10ss).First());
                record.PQRecord.AddChannel(f15.Get(record.PQRecord, true));
                foreach(var c in voltageCriteria) {
                    record.PQRecord.AddChannel(c);
                }
                this.dataExplorer.Model.RecreateAllRecordChildNodes(this.TreeView.ActiveDataNode);
            }
            
        }

        /// <summary>
        /// Only samples stamped at minute 5 or 35 count as valid boundaries.
        /// </summary>
        private static bool IsValidInterval(DateTime time) {
            return time.Minute == 5 || time.Minute == 35;
        }

        public int GetFirstValidIndex(DateTime[] rec) {
            for(int i = 0; i < rec.Length; i++) {
                if(IsValidInterval(rec[i])) {
                    return i;
                }
            }
            // -1 means no sample falls on a valid minute.
            return -1;
        }
        public int GetLastValidIndex(DateTime[] rec) {
            for(int i = rec.Length; i-- > 0; ) {
                if(IsValidInterval(rec[i])) {
                    return i;
                }
            }
            return -1;
        }

        void RepositoryItemButtonEdit1OnButtonClick(object sender, ButtonPressedEventArgs buttonPressedEventArgs) {
            EditAnalysisCriteriaMenuItem EditAnalysisCriteriaMenuItem =
                new EditAnalysisCriteriaMenuItem(this.dataExplorer);
            EditAnalysisCriteriaMenuItem.EditAnalysisCriteria(this.TreeView.SelectedNode.DataNode, PQStandard.EVMENO); 
        }


        /// <summary>
        /// The check uses the tree's selected node as well as dataNode, and exactly one node must
        /// be selected.
        /// </summary>
        public override bool SupportsNode(DataNode dataNode) {
            if(this.TreeView.SelectedNode == null)
                return false;
            var rec = this.TreeView.SelectedNode.DataNode.ActualData as PQDataSingleRecord;
            if(rec == null)
                return false;
            var valid = NodeTypeExtensions.IsNodeTypeRecordIp(dataNode.DataNodeType) && this.TreeView.SelectedNodes.Count == 1;
            if(valid == false)
                return false;
            double duration = rec.PQRecordProperties.ActualSettingsUsed.IntervalDuration;
            bool isPlus = rec.PQRecordProperties.ActualInstrumentUsed != null && rec.PQRecordProperties.ActualInstrumentUsed.Family == Family.PowerQualityPlus;
            return isPlus && MeanMeasurementsMenuItem.IsEvmenoPossible(duration);
        }

        public override bool SupportsNullNode() {
            return false;
        }
    }
}
