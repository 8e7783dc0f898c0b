using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Reactive.Concurrency;
using System.Reactive.Linq;
using System.Reactive.Threading.Tasks;
using System.Text;
using System.Threading.Tasks;
using System.Windows.Forms;
using DevExpress.XtraGrid;
using Elsalix.PowerView.Analyzer.Reports;
using Elsalix.PowerView.Common;
using Elsalix.PowerView.PQ;
using Elsalix.PowerView.Presentation;
using Elsalix.PowerView.Presentation.Properties;
using Elsalix.PowerView.Presentation.TreeModel;

namespace Elsalix.PowerView.Analyzer.Views
{
    /// <summary>
    /// Table of detailed frequency values: one row per 10 s sample, with optional 1 min columns
    /// when that channel exists.
    /// </summary>
    class CustomTabularView : DelayedUpdateView
    {

        private CustomTabularDataPanel _ctl;
        private List<CustomDataInfo> _data;
        public override Control Control { get { return _ctl; } }
        
        /// <summary>
        /// Sets the supported GUI control. If GetDefaultGuiControl is not used first time control is get with this method
        /// </summary>
        /// <param name="control">The control.</param>
        public override void SetSupportedGuiControl(Control control)
        {
            _ctl = control as CustomTabularDataPanel;
        }


        /// <summary>
        /// Determines whether [is data supported] [the specified data node type].
        /// </summary>
        /// <param name="dataNodeType">Type of the data node.</param>
        /// <returns>
        /// True if  <c>true</c> if [is data supported] [the specified data node type]; otherwise, false.
        /// </returns>
        public override bool IsDataSupported(DataNodeType dataNodeType)
        {
            return dataNodeType == DataNodeType.TabularData;
        }

        /// <summary>
        /// True only while at least one selected node carries a detailed frequency quantity; both
        /// flags are reset on every update.
        /// </summary>
        public override bool ContainsData => _ctl.ShowFrequency1MinOver10SDetailed || _ctl.ShowFrequency10SDetailed;

        protected override void InitInternal()
        {
        }
        public override void UpdateMultiple(IEnumerable<IDataNodeView> dataNodes)
        {
            // Flags are cleared first so a selection without frequency nodes hides the table.
            _ctl.ShowFrequency1MinOver10SDetailed = false;
            _ctl.ShowFrequency10SDetailed = false;

            // Nodes without an interval cache are skipped, so multi-selection of other node kinds
            // does not count.
            foreach (var selected in dataNodes.Where(x => x.MultipleIntervalsCache != null)) // in case of multiselection on other than trends
            {
                if(selected.MultipleIntervalsCache.QuantityInfo.QuantityType == QuantityType.Frequency1MinOver10sDetailed)
                    _ctl.ShowFrequency1MinOver10SDetailed = true;
                else if (selected.MultipleIntervalsCache.QuantityInfo.QuantityType == QuantityType.Frequency10sDetailed)
                    _ctl.ShowFrequency10SDetailed = true;
            }

            if (!ContainsData)
                return;

            // Once filled, the table is not rebuilt until UpdateNow clears the data.
            if(_data != null)
                return;

            // Only the first selected node's record is used; an empty selection never gets here
            // because ContainsData would be false.
            var parentRecord = dataNodes.ElementAt(0).ParentRecord;
            // The 10 s channel is used without a null check, so the record must contain it; the 1
            // min channel is optional.
            var f10s = parentRecord.PQRecord.FindChannel(x => x.QuantityInfo.QuantityType == QuantityType.Frequency10sDetailed);
            var f1Min = parentRecord.PQRecord.FindChannel(x => x.QuantityInfo.QuantityType == QuantityType.Frequency1MinOver10sDetailed);

            _ctl.gcValue10s.Caption = $"{Localization.GetString("QTypeSymbolFrequency10sDetailed")} {Localization.GetIntervalTypeUnit(f10s.PQMeasurements[0])}";

            if(f1Min != null)
                _ctl.gcValue1min.Caption = $"{Localization.GetString("QTypeSymbolFrequency1MinOver10sDetailed")} {Localization.GetIntervalTypeUnit(f1Min.PQMeasurements[0])}";
            _ctl.gcValue1MinPerc.Caption = $"{Localization.GetString("QTypeSymbolFrequency1MinOver10sDetailed")} [%]";

            _ctl.gcTime.DisplayFormat.FormatType = DevExpress.Utils.FormatType.DateTime;
            _ctl.gcTime.DisplayFormat.FormatString = dataNodes.ElementAt(0).GetTimeFormat();

            _ctl.gcValue10s.DisplayFormat.FormatType = DevExpress.Utils.FormatType.Numeric;
            _ctl.gcValue10s.DisplayFormat.FormatString = "0.000";
            _ctl.gcValue1min.DisplayFormat.FormatType = DevExpress.Utils.FormatType.Numeric;
            _ctl.gcValue1min.DisplayFormat.FormatString = "0.000";
            _ctl.gcValue1MinPerc.DisplayFormat.FormatType = DevExpress.Utils.FormatType.Numeric;
            _ctl.gcValue1MinPerc.DisplayFormat.FormatString = "0.000";

            // Row count comes from the 10 s channel; the 1 min arrays are indexed with the same
            // index, so they must be at least as long.
            var f10SSize = f10s.PQMeasurements[0].AsArray.Length;
            // A time axis is generated from the record start time only when the channel has none,
            // and is then stored on the measurement for reuse.
            if (f10s.PQMeasurements[0].TimeAxis10s == null)
            {
                var gen = new Frequency10sDetailedTimeLineGenerator(parentRecord.PQRecord.ParentPQDataSingleRecord.PQRecordProperties.ActualStartTime);
                f10s.PQMeasurements[0].TimeAxis10s = gen.GetTimeLine(f10SSize);
            }

                
            var timeLine = f10s.PQMeasurements[0].ActualTimeAxis10s;

            // Rows are built on a worker thread so large channels do not block the UI; the result
            // returns to the calling GUI thread before touching controls.
            Task<List<CustomDataInfo>>.Run(() => 
                                         {
                                             var data = new List<CustomDataInfo>();
                                             for (int i = 0; i < f10SSize; i++)
                                             {
                                                 CustomDataInfo row = new CustomDataInfo { Time = timeLine[i], F10SValue = f10s.PQMeasurements[0].AsArray[i] };
                                                 if (f1Min != null)
                                                 {
                                                     row.F1MinValue = f1Min.PQMeasurements[0].AsArray[i];
                                                     // The second measurement of the 1 min channel holds
                                                     // the percentage column.
                                                     row.F1MinValuePercent = f1Min.PQMeasurements[1].AsArray[i];
                                                 }

                                                 data.Add(row);
                                             }

                                             return data;
                                         }).ToObservable()
                                           .ObserveOn(System.Threading.SynchronizationContext.Current)
                                           .Subscribe(x =>
                                         {
                                             // The 1 min columns stay hidden when the record has
                                             // no such channel.
                                             _ctl.gcValue1min.Visible = f1Min != null;
                                             _ctl.gcValue1MinPerc.Visible = f1Min != null;

                                            _ctl.gdc.InvokeIfRequired((y)=>y.DataSource = x);
                                         });
        }


        /// <summary>
        /// Updates the view. All derived class must override this method.
        /// </summary>
        /// <param name="dataNodes">The data nodes.</param>
        protected override void UpdateNow(IEnumerable<IDataNodeView> dataNodes)
        {
            // Resetting the flags and the cached data makes the next UpdateMultiple rebuild the
            // table from scratch.
            _ctl.ShowFrequency1MinOver10SDetailed = false;
            _ctl.ShowFrequency10SDetailed = false;
            _data = null;
        }

        /// <summary>
        /// Gets the name.
        /// </summary>
        /// <value>
        /// The name.
        /// </value>
        public override string Name
        {
            get { return "Custom Tabular Data"; }
        }

        /// <summary>
        /// Gets the text.
        /// </summary>
        /// <value>
        /// The text.
        /// </value>
        public override string Text
        {
            get { return Localization.GetString("ViewNameCustomTabularData"); }
        }

        /// <summary>
        /// Gets the sort order.
        /// </summary>
        /// <value>
        /// The sort order.
        /// </value>
        public override int SortOrder
        {
            get { return 1001; }
        }

        /// <summary>
        /// Gets the focus priority. If some view is currently active and new node is selected. If this view has higher priority new view will be displayed.
        /// </summary>
        /// <value>
        /// The focus priority.
        /// </value>
        public override int FocusPriority
        {
            get
            {
                return 10000;
            }
        }

        /// <summary>
        /// Gets the default GUI control.
        /// </summary>
        /// <returns></returns>
        public override Control GetDefaultGuiControl()
        {
            _ctl = new CustomTabularDataPanel();
            return _ctl;
        }

        /// <summary>
        /// Determines whether [is record supported] [the specified record data node].
        /// </summary>
        /// <param name="recordDataNode">The record data node.</param>
        /// <returns>
        ///   <c>true</c> if [is record supported] [the specified record data node]; otherwise, <c>false</c>.
        /// </returns>
        public override bool IsRecordSupported(IDataNodeView recordDataNode)
        {
            // Bitwise test: the node type must share a bit with MIN, and the waveform main record
            // is excluded even if it does.
            return recordDataNode.DataNodeType.IsNodeTypeRecordIp();
        }


    }
}
