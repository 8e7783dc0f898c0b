/*
 * Builds a table of ten-minute values from the first checked logging record and binds it to the
 * panel's grid. UpdateMultiple takes the first and last timestamps on the fundamental-voltage time
 * axis that fall at minute 5 or 35, and marks the row indices covered by interruption events. It
 * then adds one double column per selected channel and walks the axis two samples at a time. Each
 * kept row combines samples i and i+1, and any row that touches a marked index is dropped. The
 * table sits in a static field exposed through DataTab, so every instance sees the table built
 * last.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using Elsalix.PowerView.Presentation;
using Elsalix.PowerView.PQ;
using System.Data;
using Elsalix.PowerView.Common;
using Elsalix.PowerView.Presentation.TreeModel;

namespace Elsalix.PowerView.Analyzer.Views
{
    public class CustomTabularView10Min : MultipleView
    {
        #region Protected Members
        private CustomTabularDataPanel10Min _ctl;
        private List<CustomDataInfo10Min> _data;
        /// <summary>
        /// This field is static, so DataTab returns whichever instance's table was built last. It
        /// is null until the first UpdateMultiple.
        /// </summary>
        private static DataTable _dataTable;
        #endregion

        #region properties

        public override Control Control
        {
            get
            {
                return _ctl;
            }
        }

        public static DataTable DataTab
        {
            get
            {
                return _dataTable;
            }
        }

        #endregion

        #region MultipleView Overrides

        /// <summary>
        /// The control is stored only if it is a CustomTabularDataPanel10Min; for any other control
        /// the cast yields null.
        /// </summary>
        public override void SetSupportedGuiControl(Control control)
        {
            _ctl = control as CustomTabularDataPanel10Min;
        }

        public override bool IsDataSupported(DataNodeType dataNodeType)
        {
            return dataNodeType == DataNodeType.LoggingData;
        }

        public override bool ContainsData
        {
            get
            {
                // Reflects the panel's Show10MinData flag, which UpdateMultiple sets to false
                // before it rebuilds the table.
                return _ctl.Show10MinData;
            }
        }

        protected override void InitInternal()
        {
        }

        public override void Clear()
        {
        }

        public override void UpdateMultiple(IEnumerable<IDataNodeView> checkedNodes)
        {
            _ctl.Show10MinData = false;
            _data = null;

            // The table is rebuilt on every update from the currently checked nodes.
            if (_data == null)
            {
                List<int> invalidInterval = new List<int>();
                _data = new List<CustomDataInfo10Min>();
                // A fresh table is created on each call, with the DateTime Time column first, so
                // channel values start at column 1 (m = 1 below).
                _dataTable = new DataTable();
                _dataTable.Columns.Add("Time");
                _dataTable.Columns["Time"].DataType = typeof(DateTime);

                    // Only the parent record of the first checked node is used; other checked
                    // nodes are ignored. An empty sequence makes ElementAt throw
                    // ArgumentOutOfRangeException.
                    IDataNodeView dnv = checkedNodes.ElementAt(0);
                    PQDataSingleRecord psRec = dnv.ParentRecord;
                    
                    // Selects the voltage Un, current In and total active power channels. Their
                    // enumeration order fixes both the column order and the order in which values
                    // are written into each row.
                    SmartQIList<PQChannel> channelVal = psRec.PQRecord.GetChannels(x => (x.QuantityInfo.QuantityType == QuantityType.VoltageUn || x.QuantityInfo.QuantityType == QuantityType.CurrentIn) || x.QuantityInfo.QuantityType == QuantityType.ActivePowerTotal);
                    PQChannel demand = psRec.PQRecord.FindChannel(x => x.QuantityInfo.QuantityType ==
                            QuantityType.VoltageFundamental);
                    // The fundamental-voltage channel supplies the time axis for every row and
                    // every interval offset. Both indices are -1 when no timestamp falls at minute
                    // 5 or 35.
                    int startindex = GetFirstValidIndex(demand.TimeAxis.ActualDateTime);
                    int endindex = GetLastValidIndex(demand.TimeAxis.ActualDateTime);
                    System.Collections.ObjectModel.Collection<PQEvent> events = psRec.PQRecord.PQEventGroups;
                    int phoneNo = 0;
                    DateTime startTime = DateTime.MinValue;
                    DateTime endTime = DateTime.MaxValue;
                    // For each event group, the PhaseNo values of its interruption sub-events are
                    // summed. Only a total of exactly 6, such as sub-events on phases 1, 2 and 3,
                    // leads to rows being marked.
                    foreach (PQEvent pqe in events)
                    {
                        // subevents is a lazy Where query, so it is enumerated twice: once for the
                        // phase sum and once for the time span.
                        IEnumerable<PQEvent> subevents = pqe.SubEvents.Where(x => (x.Type == EventType.Interruption));
                        phoneNo = 0;
                        startTime = DateTime.MinValue;
                        endTime = DateTime.MaxValue;
                        foreach (PQEvent pq in subevents)
                        {
                            phoneNo = phoneNo + pq.PhaseNo;
                        }
                        if (phoneNo == 6)
                        {
                            // Starting from MinValue and MaxValue, startTime ends as the latest
                            // sub-event start and endTime as the earliest sub-event end. Together
                            // they give the span that all the sub-events share.
                            foreach (PQEvent pq in subevents)
                            {
                                if (startTime < pq.StartTime)
                                {
                                    startTime = pq.StartTime;
                                }
                                if (endTime > pq.EndTime)
                                {
                                    endTime = pq.EndTime;
                                }
                            }
                            double startDiff, endDiff;
                            int temp, temp1;
                            // Offsets are measured from the first valid timestamp in 300-second
                            // steps and floored. Example: a start 750 s after that timestamp gives
                            // 2.5, which becomes 2; an end 1000 s after it gives 3.33, which
                            // becomes 3.
                            TimeSpan ts = (startTime - demand.TimeAxis.ActualDateTime[startindex]);
                            startDiff = ts.TotalSeconds / 300;
                            ts = endTime - demand.TimeAxis.ActualDateTime[startindex];
                            endDiff = ts.TotalSeconds / 300;
                            temp = (int)Math.Floor(startDiff);
                            temp1 = (int)Math.Floor(endDiff);
                            // Step offsets are moved to absolute indices and by 4 before they are
                            // marked as invalid row indices.
                            invalidInterval = InsertIndex(invalidInterval, startindex + temp + 4, startindex + temp1 + 4);
                        }
                    }
                    int startphase = 0;
                    // For each channel, the first measurement with a matching interval type names
                    // a double column. Interval is used for current, RmsAvg for voltage, and
                    // either for the rest. Two channels yielding the same name make Columns.Add
                    // throw DuplicateNameException.
                    foreach (PQChannel pqc in channelVal)
                    {
                        if (pqc.QuantityInfo.QuantityType == QuantityType.CurrentIn)
                        {
                            startphase = pqc.PQMeasurements.Select(x => x.IntervalType == IntervalType.Interval).IndexOf(true);
                        }
                        else if (pqc.QuantityInfo.QuantityType == QuantityType.VoltageUn || pqc.QuantityInfo.QuantityType == QuantityType.VoltFlicker)
                        {
                            startphase = pqc.PQMeasurements.Select(x => x.IntervalType == IntervalType.RmsAvg).IndexOf(true);
                        }
                        else
                        {
                            startphase = pqc.PQMeasurements.Select(x => (x.IntervalType == IntervalType.Interval || x.IntervalType == IntervalType.RmsAvg)).IndexOf(true);
                        }
                        string cname = pqc.PQMeasurements[startphase].Name;
                        _dataTable.Columns.Add(pqc.PQMeasurements[startphase].Name);
                        _dataTable.Columns[cname].DataType = typeof(double);
                    }

                    double adjustment = 0;
                    int inc = 0;
                    double nominalVolt = psRec.GetNominalVoltage();
                    // The loop stops at endindex-2 so that i+1 never goes past the last valid
                    // index. Because inc alternates, only i = startindex, startindex+2 and so on
                    // produce rows, and each row pairs one sample with the next.
                    for (int i = startindex; i < endindex-1; i++)
                    {
                        CustomDataInfo10Min dInfo = new CustomDataInfo10Min();
                        
                            DataRow dr = _dataTable.NewRow();
                            // m advances in channel order, matching the columns added above,
                            // because the Time column occupies index 0.
                            int m = 1;

                            if (inc % 2 == 0)
                            {
                                bool isvalid = true;
                                foreach (PQChannel pqc in channelVal)
                                {
                                    // The measurement is chosen by the same interval-type rules as
                                    // the column loop, so each value lands under the column built
                                    // from the same measurement.
                                    int p;
                                    if (pqc.QuantityInfo.QuantityType == QuantityType.CurrentIn)
                                    {
                                        p = pqc.PQMeasurements.Select(x => x.IntervalType == IntervalType.Interval).IndexOf(true);
                                    }
                                    else if (pqc.QuantityInfo.QuantityType == QuantityType.VoltageUn)
                                    {
                                        p = pqc.PQMeasurements.Select(x => x.IntervalType == IntervalType.RmsAvg).IndexOf(true);
                                    }
                                    else if (pqc.QuantityInfo.QuantityType == QuantityType.VoltFlicker)
                                    {
                                        p = pqc.PQMeasurements.Select(x => x.IntervalType == IntervalType.RmsAvg).IndexOf(true);
                                    }
                                    else 
                                        p = pqc.PQMeasurements.Select(x => x.IntervalType == IntervalType.Interval || x.IntervalType == IntervalType.RmsAvg).IndexOf(true);
                                    // The row is stamped with the second sample of the pair. The
                                    // same value is written on each pass of the channel loop.
                                    dInfo.Time = demand.TimeAxis.ActualDateTime[i + 1];
                                    dr[0] = dInfo.Time;
                                    // If either sample of the pair is marked, the rest of the
                                    // channels are skipped and the partly filled row is discarded.
                                    if (invalidInterval.Contains(i) || invalidInterval.Contains(i+1))
                                    {
                                        isvalid = false;
                                        break;
                                    }
                                    else
                                    {
                                        if (pqc.QuantityInfo.QuantityType == QuantityType.ActivePowerTotal)
                                        {
                                            // Total active power takes sample i alone, with no
                                            // averaging.
                                            adjustment = pqc.PQMeasurements[p].AsArray[i];
                                        }
                                        else
                                        {
                                            // Gives the root mean square of the pair. Example: 230
                                            // and 232 give sqrt((52900 + 53824) / 2) = sqrt(53362)
                                            // ≈ 231.0.
                                            adjustment = Math.Sqrt(((pqc.PQMeasurements[p].AsArray[i] * pqc.PQMeasurements[p].AsArray[i]) + (pqc.PQMeasurements[p].AsArray[i + 1] * pqc.PQMeasurements[p].AsArray[i + 1])) / 2);
                                        }
                                        if (pqc.QuantityInfo.QuantityType == QuantityType.VoltageUn)
                                        {
                                            // Voltage is expressed as a percentage of nominal.
                                            // Example: 231 against a nominal of 230 gives about
                                            // 100.43.
                                            adjustment = (adjustment / nominalVolt) * 100;
                                        }
                                        dr[m] = adjustment;
                                        m = m + 1;
                                    }
                                }
                                if (isvalid)
                                {
                                    _dataTable.Rows.Add(dr);
                                }
                            }
                            inc++;
                    }
                    // Binding the newly built table replaces whatever the grid showed before.
                    _ctl.gdc.DataSource = _dataTable;
            }
        }

        /// <summary>
        /// Appends every index from start to end inclusive to the same list and returns that list.
        /// Example: 10 to 12 adds 10, 11 and 12, while an end below the start adds nothing.
        /// Overlapping events add duplicates, which Contains tolerates.
        /// </summary>
        private List<int> InsertIndex(List<int> invalidIntervals, int invalidStartIndex, int invalidEndIndex)
        {
            for (int r = invalidStartIndex; r <= invalidEndIndex; r++)
            {
                invalidIntervals.Add(r);
            }
            return invalidIntervals;
        }

        public override string Name
        {
            get
            {
                return "Custom Tabular Data";
            }
        }

        public override string Text
        {
            get
            {
                return Localization.GetString("Aggregation10Min");
            }
        }

        public override int SortOrder
        {
            get
            {
                return 1001;
            }
        }

        public override int FocusPriority
        {
            get
            {
                return 10000;
            }
        }
        public override Control GetDefaultGuiControl()
        {
            _ctl = new CustomTabularDataPanel10Min();
            return _ctl;
        }

        public override bool IsRecordSupported(IDataNodeView recordDataNode)
        {
            return recordDataNode.DataNodeType.IsNodeTypeRecordIp();
        }

        #endregion

        /// <summary>
        /// True only for minute 5 or 35, whatever the hour and seconds. For example, 10:05:00 and
        /// 10:35:59 both qualify.
        /// </summary>
        private static bool IsValidInterval(DateTime time)
        {
            return ((time.Minute == 5) || (time.Minute == 35));
        }

        /// <summary>
        /// Scans forward for the first qualifying timestamp and returns -1 if there is none.
        /// GetLastValidIndex does the same scanning backward.
        /// </summary>
        private int GetFirstValidIndex(DateTime[] rec)
        {
            for (int i = 0; i < rec.Length; i++)
            {
                if (IsValidInterval(rec[i]))
                    return i;
            }

            return -1;
        }

        private int GetLastValidIndex(DateTime[] rec)
        {
            for (int i = rec.Length - 1; i >= 0; i--)
            {
                if (IsValidInterval(rec[i]))
                    return i;
            }

            return -1;
        }
    }
}
