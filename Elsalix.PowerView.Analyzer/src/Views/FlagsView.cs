using Elsalix.PowerView.Analyzer.WindowsForms;
using Elsalix.PowerView.Presentation.TreeModel;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;
using System.Windows.Forms;

namespace Elsalix.PowerView.Analyzer.Views
{
    /// <summary>
    /// Grid view listing one row per recorded time point, with the status flags as 32-digit binary
    /// next to the three phase currents, neutral current and frequency.
    /// </summary>
    internal class FlagsView : SingleView
    {
        private CustomTabularFlagsPanel _ctl;
        private List<CustomFlagInfo> _data;

        public override string Name
        {
            get { return "Flag data"; }
        }

        public override string Text
        {
            get { return "Flag data"; }
        }

        public override int SortOrder
        {
            get
            {
                return 1100;
            }
        }

        public override int FocusPriority
        {
            get { return 20000; }
        }

        public override Control Control
        {
            get { return _ctl; }
        }

        public override Control GetDefaultGuiControl()
        {
            _ctl = new CustomTabularFlagsPanel();
            return _ctl;
        }

        public override void SetSupportedGuiControl(Control control)
        {
            _ctl = control as CustomTabularFlagsPanel;
        }

        public override bool IsRecordSupported(IDataNodeView recordDataNode)
        {
            return recordDataNode.DataNodeType.IsNodeTypeRecordIp();
        }

        public override bool IsDataSupported(DataNodeType dataNodeType)
        {
            return dataNodeType ==DataNodeType.LoggingData;
        }

        public override bool ContainsData
        {
            get { return true; }
        }

        protected override void InitInternal()
        {
            
        }

        public override void Update(IDataNodeView dataNode)
        {
            if (!ContainsData)
                return;

            // The table is built only once; later updates return early and keep the first rows,
            // even if a different node is passed in.
            if (_data != null)
                return;

            // The list is assigned before the time-axis check, so a record without timestamps
            // leaves an empty list and is never retried.
            _data = new List<CustomFlagInfo>();

            var checkedNode = dataNode.ParentRecord;

            if (checkedNode.PQTimeAxis.ActualDateTime == null)
                return;

            InitColumnFormat(dataNode);

            var i1 = checkedNode.PQRecord.PQChannels.FirstOrDefault(x => x.QuantityInfo.QuantityType == Elsalix.PowerView.PQ.QuantityType.Current && x.QuantityInfo.PhaseNumber == 1);
            var i2 = checkedNode.PQRecord.PQChannels.FirstOrDefault(x => x.QuantityInfo.QuantityType == Elsalix.PowerView.PQ.QuantityType.Current && x.QuantityInfo.PhaseNumber == 2);
            var i3 = checkedNode.PQRecord.PQChannels.FirstOrDefault(x => x.QuantityInfo.QuantityType == Elsalix.PowerView.PQ.QuantityType.Current && x.QuantityInfo.PhaseNumber == 3);
            // Phase number 0 selects the neutral current channel.
            var i4 = checkedNode.PQRecord.PQChannels.FirstOrDefault(x => x.QuantityInfo.QuantityType == Elsalix.PowerView.PQ.QuantityType.Current && x.QuantityInfo.PhaseNumber == 0);
            var freq = checkedNode.PQRecord.PQChannels.FirstOrDefault(x => x.QuantityInfo.QuantityType == Elsalix.PowerView.PQ.QuantityType.Frequency);
            // The time axis decides the row count; each flag and measurement array is indexed with
            // the same i, so all of them must be at least this long.
            for (int i = 0; i < checkedNode.PQTimeAxis.ActualDateTime.Length; i++)
            {

                var fli = new CustomFlagInfo();
                fli.Time = checkedNode.PQTimeAxis.ActualDateTime[i];
                var flag = "";
                // With no flags the string stays empty and the Flag column shows nothing.
                if (checkedNode.PQRecord.Flags != null && checkedNode.PQRecord.Flags.Length > 0)
                    flag = Convert.ToString(checkedNode.PQRecord.Flags[i], 2).PadLeft(32, '0');
                // Inserts a space after every 4 digits, giving 8 groups ending in a trailing
                // space, for example "0000 ... 0101 ".
                fli.Flag = Regex.Replace(flag, ".{4}", "$0 ");
                // Currents use the 3S interval series and frequency uses the _3NC series; a
                // missing channel or series leaves the cell null instead of failing.
                fli.I1 = i1?.PQMeasurements.FirstOrDefault(x => x.IntervalType == Elsalix.PowerView.PQ.IntervalType.Avg3s)?.AsArray?[i];
                fli.I2 = i2?.PQMeasurements.FirstOrDefault(x => x.IntervalType == Elsalix.PowerView.PQ.IntervalType.Avg3s)?.AsArray?[i];
                fli.I3 = i3?.PQMeasurements.FirstOrDefault(x => x.IntervalType == Elsalix.PowerView.PQ.IntervalType.Avg3s)?.AsArray?[i];
                fli.IN = i4?.PQMeasurements.FirstOrDefault(x => x.IntervalType == Elsalix.PowerView.PQ.IntervalType.Avg3s)?.AsArray?[i];
                fli.Freq = freq?.PQMeasurements.FirstOrDefault(x => x.IntervalType == Elsalix.PowerView.PQ.IntervalType.Avg3s)?.AsArray?[i];

                _data.Add(fli);
            }

            // The grid is bound to the list instance, so rows added to the list after this line
            // are not picked up automatically.
            _ctl.gridControl1.DataSource = _data;
        }

        private void InitColumnFormat(IDataNodeView checkedNode)
        {
            _ctl.gcTime.DisplayFormat.FormatType = DevExpress.Utils.FormatType.DateTime;
            // The time column uses the node's own time format, so it follows the record's setting
            // and not a fixed pattern.
            _ctl.gcTime.DisplayFormat.FormatString = checkedNode.GetTimeFormat();

            // Flags are preformatted strings and need no numeric formatting.
            _ctl.gcFlag.DisplayFormat.FormatType = DevExpress.Utils.FormatType.None;
            _ctl.gcI1.DisplayFormat.FormatType = DevExpress.Utils.FormatType.Numeric;
            _ctl.gcI1.DisplayFormat.FormatString = "0.00";

            _ctl.gcI2.DisplayFormat.FormatType = DevExpress.Utils.FormatType.Numeric;
            _ctl.gcI2.DisplayFormat.FormatString = "0.00";

            _ctl.gcI3.DisplayFormat.FormatType = DevExpress.Utils.FormatType.Numeric;
            _ctl.gcI3.DisplayFormat.FormatString = "0.00";

            _ctl.gcIN.DisplayFormat.FormatType = DevExpress.Utils.FormatType.Numeric;
            _ctl.gcIN.DisplayFormat.FormatString = "0.00";

            _ctl.cgFreq.DisplayFormat.FormatType = DevExpress.Utils.FormatType.Numeric;
            _ctl.cgFreq.DisplayFormat.FormatString = "0.00";
        }

        private class CustomFlagInfo
        {
            public DateTime Time { get; set; }
            public double? I1 { get; set; }
            public double? I2 { get; set; }
            public double? I3 { get; set; }
            public double? IN { get; set; }
            public double? Freq { get; set; }
            public string Flag { get; set; }
        }
    }
}
