/*
 * Shows, in a grid, the time points of a record where any of four flicker-related flag arrays (PST
 * 8 s, PLT, PST 10 s, PST 1 min) is flagged, with a description per flag. The host supplies or
 * requests a FlaggedDataPanel, then calls Update. When the flags view is enabled in the display
 * settings, the table is built on a background task and bound to the grid on the UI thread.
 */
using System.Windows.Forms;
using Elsalix.PowerView.Analyzer.WindowsForms;
using Elsalix.PowerView.Common;
using Elsalix.PowerView.Presentation;
using Elsalix.PowerView.Presentation.Flagging;
using Elsalix.PowerView.Presentation.TreeModel;
using System.Data;
using System.Threading.Tasks;
using Elsalix.PowerView.PQ;

namespace Elsalix.PowerView.Analyzer.Views
{
    public class FlaggedDataView : SingleView
    {

        /// <summary>
        /// This is set by SetSupportedGuiControl or GetDefaultGuiControl, and the UpdateLocal
        /// continuation dereferences it, so one of those must run before Update.
        /// </summary>
        private FlaggedDataPanel _ctl;
        public override Control Control => _ctl;
        public override void SetSupportedGuiControl(Control control)
        {
            // A control of any other type is replaced by a fresh panel instead of being rejected.
            _ctl = control as FlaggedDataPanel ?? new FlaggedDataPanel();
        }

        public override bool IsDataSupported(DataNodeType dataNodeType)
        {
            return dataNodeType == DataNodeType.TabularData;
        }

        /// <summary>
        /// This follows the display setting, so turning the flags view off also makes Update return
        /// without work.
        /// </summary>
        public override bool ContainsData => SettingsHelper<ViewOptions>.Current.Display.ShowFlagsView;

        public override string Name => Localization.GetString("FlaggedIntervals");

        public override string Text => Localization.GetString("FlaggedIntervals");

        public override int SortOrder => 1090;

        public override int FocusPriority => 20000;

        public void UpdateLocal(IDataNodeView dataNode)
        {
            // GetData runs off the UI thread. The continuation is scheduled on the caller's
            // synchronization context, so this must be called from a thread that has one, such as
            // the WinForms UI thread.
            Task<DataTable> dataTask = Task.Factory.StartNew(() => GetData(dataNode));
            dataTask.ContinueWith(antecendent =>
            {

                // Reading Result rethrows any exception from GetData wrapped in an
                // AggregateException.
                _ctl.GridControl.DataSource = dataTask.Result;
                // Columns are regenerated from the new table on every update.
                _ctl.GridView.PopulateColumns();
            }, TaskScheduler.FromCurrentSynchronizationContext());
        }

        public override void Update(IDataNodeView dataNode)
        {
            if (!ContainsData)
            {                
                return;
            }
            
            UpdateLocal(dataNode);
        }

        private DataTable GetData(IDataNodeView dataNode)
        {
            IFlagIntervalChecker checker = new FlagIntervalChecker(new DefaultApplicableFlagCodes());
            IFlagDescription desc = new FlagDescription(new SingleFlagDescription(), new DescriptionApplicableFlagCodes(), new FlagDescriptionLineFormatter());
            // All four flag arrays are read for the totals phase. An array whose length differs
            // from the time axis is ignored in the loop below.
            int[] pstData = dataNode.ParentRecord.FlagsProvider.GetFlags(new QuantityInfo(QuantityType.PST_8s, PhaseType.Totals));
            int[] pltData = dataNode.ParentRecord.FlagsProvider.GetFlags(new QuantityInfo(QuantityType.FlickerPLT, PhaseType.Totals));
            int[] pstData10s = dataNode.ParentRecord.FlagsProvider.GetFlags(new QuantityInfo(QuantityType.PST_10s, PhaseType.Totals));
            int[] pst1minData = dataNode.ParentRecord.FlagsProvider.GetFlags(new QuantityInfo(QuantityType.PST_1m, PhaseType.Totals));
            System.DateTime[] date = dataNode.ParentRecord.PQTimeAxis.ActualDateTime;
            System.Data.DataTable dt = new System.Data.DataTable();
            dt.Columns.Add(new DataColumn("date", typeof(string)) { Caption = "" });
            dt.Columns.Add(new DataColumn("measurement", typeof(string)) { Caption = Localization.GetString("ExportTableMeasurements") });
            dt.Columns.Add(new DataColumn("plt", typeof(string)) { Caption = Localization.GetSymbolOnly(QuantityType.FlickerPLT) });
            dt.Columns.Add(new DataColumn("pst", typeof(string)) { Caption = Localization.GetSymbolOnly(QuantityType.PST_10s) });
            dt.Columns.Add(new DataColumn("pst1min", typeof(string)) { Caption = Localization.GetSymbolOnly(QuantityType.PST_1m) });

            IPQFlag flagPST = Elsalix.PowerView.PQ.PQFlag.Null;
            IPQFlag flagPLT = Elsalix.PowerView.PQ.PQFlag.Null;
            IPQFlag flagPST10s = Elsalix.PowerView.PQ.PQFlag.Null;
            IPQFlag flagPST1min = Elsalix.PowerView.PQ.PQFlag.Null;

            // A flag is refreshed only when its array length matches the time axis; otherwise it
            // stays PQFlag.Null for every row. Example: with 144 timestamps, a 144-entry PLT array
            // and an empty PST array, only the PLT flag varies per row.
            for (int i = 0; i < date.Length; i++)
            {
                if (pstData.Length == date.Length)
                    flagPST = new PQFlag(pstData[i]);
                if (pltData.Length == date.Length)
                    flagPLT = new PQFlag(pltData[i]);
                if (pstData10s.Length == date.Length)
                    flagPST10s = new PQFlag(pstData10s[i]);
                if (pst1minData.Length == date.Length)
                    flagPST1min = new PQFlag(pst1minData[i]);

                if (checker.IsAnyIntervalFlagged(new IPQFlag[] { flagPST, flagPLT, flagPST10s, flagPST1min } ))
                {
                    // Values go in by position: the date, then the descriptions of flagPST,
                    // flagPLT, flagPST10s and flagPST1min, filling the remaining four columns in
                    // order.
                    dt.Rows.Add(new object[] { date[i], desc.GetDescription(flagPST), desc.GetDescription(flagPLT), desc.GetDescription(flagPST10s), desc.GetDescription(flagPST1min) });
                }
            }
            return dt;
        }

        protected override void InitInternal()
        {

        }

        public override Control GetDefaultGuiControl()
        {
            // This replaces any earlier panel, so later updates bind to the control returned here.
            _ctl = new FlaggedDataPanel();
            return _ctl;
        }

        public override bool IsRecordSupported(IDataNodeView recordDataNode)
        {
            DataNodeType type = recordDataNode.DataNodeType;
            return type.IsNodeTypeRecordIp();
        }
    }
}
