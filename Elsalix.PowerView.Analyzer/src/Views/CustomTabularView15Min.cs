/*
 * Builds a DataTable of 15-minute values from the 5-minute samples of one logging record and binds
 * it to the panel's grid. UpdateMultiple takes the record of the first checked node, picks
 * channels by quantity type, and uses the first voltage channel's time axis to find the first and
 * last samples stamped at minute 5 or 35. Summary sub-events whose phase numbers add up to 6 mark
 * sample indexes as invalid through InsertIndex. Each selected channel then gets a column, and
 * every third sample starts a row that combines three samples per channel unless one of them is
 * marked invalid. The finished table is also reachable through the static DataTab.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows.Forms;
using Elsalix.PowerView.Common;
using Elsalix.PowerView.Presentation;
using Elsalix.PowerView.PQ;
using System.Data;
using Elsalix.PowerView.Presentation.TreeModel;

namespace Elsalix.PowerView.Analyzer.Views
{
    /// <summary>
    /// Represents a tabular data view for 15-minute aggregated data.
    /// </summary>
    public class CustomTabularView15Min : MultipleView
    {

        /// <summary>
        /// Row source for the grid; rebuilt on every UpdateMultiple call.
        /// </summary>
        private CustomTabularDataPanel15Min _ctl;
        private List<CustomDataInfo15Min> _data;
        /// <summary>
        /// Static, so all instances share one table and DataTab returns the table of whichever
        /// instance updated last; each UpdateMultiple call replaces it with a new DataTable.
        /// </summary>
        private static DataTable _dataTable;

        public static DataTable DataTab
        {
            get
            {
                return _dataTable;
            }
        }
        /// <summary>
        /// Gets the main control of the view.
        /// </summary>
        public override Control Control
        {
            get { return this._ctl; }
        }

        /// <summary>
        /// Sets the supported GUI control that is compatible with current View.
        /// </summary>
        /// <param name="control">A <see cref="Control"/> compatible with current View.</param>
        public override void SetSupportedGuiControl(Control control)
        {
            // An 'as' cast, so a control of any other type leaves _ctl null.
            this._ctl = control as CustomTabularDataPanel15Min;
        }

        /// <summary>
        /// Gets whether the View is able to display given type of data.
        /// </summary>
        public override bool IsDataSupported(DataNodeType dataNodeType)
        {
            return dataNodeType == DataNodeType.LoggingData;
        }

        /// <summary>
        /// Gets whether the view contains data and can be visible.
        /// </summary>
        public override bool ContainsData
        {
            // Reads the panel flag that UpdateMultiple sets to false at its start, so _ctl must be
            // set before this is read.
            get { return _ctl.Show15MinData; }
        }

        /// <summary>
        /// When overridden in derived class, performs the view initialization.
        /// </summary>
        protected override void InitInternal()
        {

        }

        public override void Clear()
        {

        }

        /// <summary>
        /// Updates the view for multiple data sets.
        /// </summary>
        /// <param name="checkedNodes">The IEnumerable source of <see cref="IDataNodeView"/>.</param>
        public override void UpdateMultiple(IEnumerable<IDataNodeView> checkedNodes)
        {
            _ctl.Show15MinData = false;
            _data = null;

            // Rebuilt on every update from the currently checked nodes.
            if (_data == null)
            {
                // Absolute indexes into the voltage time axis whose samples fall inside an event
                // window; a row is dropped if any of its three samples is listed here.
                List<int> InvalidIntervals = new List<int>();
                _data = new List<CustomDataInfo15Min>();
                _dataTable = new DataTable();
                // Column 0 holds the row time; the channel columns added below follow from column
                // 1.
                _dataTable.Columns.Add("Time");
                _dataTable.Columns["Time"].DataType = typeof(DateTime);

                // Only the parent record of the first checked node is used and any other nodes are
                // ignored; an empty sequence makes ElementAt throw ArgumentOutOfRangeException.
                PQDataSingleRecord rec = checkedNodes.ElementAt(0).ParentRecord;
                // Selects channels by quantity type, with the numeric casts matched as they stand.
                // The last eleven values, 83 through 63, are the same set that the row loop sums
                // instead of averaging.
                var selectedChannels = rec.PQRecord.GetChannels(delegate(PQChannel x)
                {
                    return x.QuantityInfo.QuantityType == QuantityType.Voltage ||
                        x.QuantityInfo.QuantityType == QuantityType.Current ||
                        x.QuantityInfo.QuantityType == QuantityType.Powerq ||
                        x.QuantityInfo.QuantityType == QuantityType.PowerFactor ||
                        x.QuantityInfo.QuantityType == (QuantityType)84 ||
                        x.QuantityInfo.QuantityType == (QuantityType)72 ||
                        x.QuantityInfo.QuantityType == (QuantityType)52 ||
                        x.QuantityInfo.QuantityType == (QuantityType)50 ||
                        x.QuantityInfo.QuantityType == (QuantityType)116 ||
                        x.QuantityInfo.QuantityType == (QuantityType)73 ||
                        x.QuantityInfo.QuantityType == (QuantityType)51 ||
                        x.QuantityInfo.QuantityType == (QuantityType)49 ||
                        x.QuantityInfo.QuantityType == (QuantityType)70 ||
                        x.QuantityInfo.QuantityType == (QuantityType)48 ||
                        x.QuantityInfo.QuantityType == (QuantityType)47 ||
                        x.QuantityInfo.QuantityType == (QuantityType)71 ||
                        x.QuantityInfo.QuantityType == (QuantityType)158 ||
                        x.QuantityInfo.QuantityType == (QuantityType)159 ||
                        x.QuantityInfo.QuantityType == (QuantityType)156 ||
                        x.QuantityInfo.QuantityType == (QuantityType)155 ||
                        x.QuantityInfo.QuantityType == (QuantityType)148 ||
                        x.QuantityInfo.QuantityType == (QuantityType)150 ||
                        x.QuantityInfo.QuantityType == (QuantityType)149 ||
                        x.QuantityInfo.QuantityType == (QuantityType)69 ||
                        x.QuantityInfo.QuantityType == (QuantityType)113 ||
                        x.QuantityInfo.QuantityType == (QuantityType)115 ||
                        x.QuantityInfo.QuantityType == (QuantityType)114 ||
                        x.QuantityInfo.QuantityType == (QuantityType)46 ||
                        x.QuantityInfo.QuantityType == (QuantityType)45 ||
                        x.QuantityInfo.QuantityType == (QuantityType)151 ||
                        x.QuantityInfo.QuantityType == (QuantityType)153 ||
                        x.QuantityInfo.QuantityType == (QuantityType)152 ||
                        x.QuantityInfo.QuantityType == (QuantityType)103 ||
                        x.QuantityInfo.QuantityType == (QuantityType)105 ||
                        x.QuantityInfo.QuantityType == (QuantityType)104 ||
                        x.QuantityInfo.QuantityType == (QuantityType)128 ||
                        x.QuantityInfo.QuantityType == (QuantityType)130 ||
                        x.QuantityInfo.QuantityType == (QuantityType)129 ||
                        x.QuantityInfo.QuantityType == (QuantityType)131 ||
                        x.QuantityInfo.QuantityType == (QuantityType)134 ||
                        x.QuantityInfo.QuantityType == (QuantityType)136 ||
                        x.QuantityInfo.QuantityType == (QuantityType)135 ||
                        x.QuantityInfo.QuantityType == (QuantityType)133 ||
                        x.QuantityInfo.QuantityType == (QuantityType)132 ||
                        x.QuantityInfo.QuantityType == (QuantityType)99 ||
                        x.QuantityInfo.QuantityType == (QuantityType)101 ||
                        x.QuantityInfo.QuantityType == (QuantityType)100 ||
                        x.QuantityInfo.QuantityType == (QuantityType)140 ||
                        x.QuantityInfo.QuantityType == (QuantityType)144 ||
                        x.QuantityInfo.QuantityType == (QuantityType)143 ||
                        x.QuantityInfo.QuantityType == (QuantityType)142 ||
                        x.QuantityInfo.QuantityType == (QuantityType)141 ||
                        x.QuantityInfo.QuantityType == (QuantityType)145 ||
                        x.QuantityInfo.QuantityType == (QuantityType)147 ||
                        x.QuantityInfo.QuantityType == (QuantityType)146 ||
                        x.QuantityInfo.QuantityType == (QuantityType)109 ||
                        x.QuantityInfo.QuantityType == (QuantityType)111 ||
                        x.QuantityInfo.QuantityType == (QuantityType)110 ||
                        x.QuantityInfo.QuantityType == (QuantityType)83 ||
                        x.QuantityInfo.QuantityType == (QuantityType)62 ||
                        x.QuantityInfo.QuantityType == (QuantityType)61 ||
                        x.QuantityInfo.QuantityType == (QuantityType)82 ||
                        x.QuantityInfo.QuantityType == (QuantityType)68 ||
                        x.QuantityInfo.QuantityType == (QuantityType)67 ||
                        x.QuantityInfo.QuantityType == (QuantityType)81 ||
                        x.QuantityInfo.QuantityType == (QuantityType)66 ||
                        x.QuantityInfo.QuantityType == (QuantityType)65 ||
                        x.QuantityInfo.QuantityType == (QuantityType)64 ||
                        x.QuantityInfo.QuantityType == (QuantityType)63;

                });
                // The first voltage channel supplies the time axis for every channel. Row times,
                // event offsets and the index i into each channel's AsArray all come from it, so
                // all selected channels are read at the same positions.
                PQChannel vChannel = rec.PQRecord.FindChannel(delegate(PQChannel x)
                {
                    return x.QuantityInfo.QuantityType == QuantityType.Voltage;
                });

                // Both scans look for a timestamp at minute 5 or 35 and return -1 when none
                // exists.
                int firstValidStartIndex = GetFirstValidIndex(vChannel.TimeAxis.ActualDateTime);
                int lastValidEndIndex = GetLastValidIndex(vChannel.TimeAxis.ActualDateTime);

                Collection<PQEvent> pqEvents = rec.PQRecord.PQEventGroups;
                int PHT = 0;

                DateTime start = DateTime.MinValue;
                DateTime end = DateTime.MaxValue;
                foreach (PQEvent pe in pqEvents)
                {
                    // Each top-level event is judged only by its Summary sub-events, and PHT and
                    // the window are reset for each event.
                    IEnumerable<PQEvent> summaryEvents = pe.SubEvents.Where(x => x.Type == EventType.Summary);
                    PHT = 0;
                    start = DateTime.MinValue;
                    end = DateTime.MaxValue;
                    foreach (PQEvent se in summaryEvents)
                    {
                        PHT += se.PhaseNo;
                    }
                    // Only events whose sub-event PhaseNo values add up to 6, for example three
                    // sub-events numbered 1, 2 and 3, mark samples as invalid.
                    if (PHT == 6)
                    {
                        foreach (PQEvent se in summaryEvents)
                        {
                            // Start moves to the latest sub-event start and end to the earliest
                            // sub-event end, so the window is the span that all summary sub-events
                            // share.
                            if (start < se.StartTime)
                                start = se.StartTime;
                            if (end > se.EndTime)
                                end = se.EndTime;
                        }
                        // Converts offsets from the first valid sample at 300 seconds per index.
                        // Example: a first valid sample at 00:05 and a start at 00:17 give 720 /
                        // 300 = 2.4, which is floored to 2.
                        var indexStart = (start - vChannel.TimeAxis.ActualDateTime[firstValidStartIndex]).TotalSeconds / 300;
                        var indexEnd = (end - vChannel.TimeAxis.ActualDateTime[firstValidStartIndex]).TotalSeconds / 300;

                        int invalidStartIndex = (int)System.Math.Floor(indexStart);
                        int invalidEndIndex = ((int)System.Math.Floor(indexEnd));

                        // The offsets are moved to absolute sample indexes, and the +4 shifts both
                        // ends before they are stored. Both ends are inclusive, and overlapping
                        // events may add the same index more than once, which Contains tolerates.
                        InvalidIntervals = InsertIndex(InvalidIntervals, firstValidStartIndex + invalidStartIndex + 4, firstValidStartIndex + invalidEndIndex + 4);
                    }

                }
                // Adds one double column per channel in the same order in which the row loop fills
                // them through s++, so both loops must walk selectedChannels alike. Columns.Add
                // throws DuplicateNameException if two channels yield the same measurement name.
                foreach (PQChannel ch in selectedChannels)
                {
                    int index;
                    // Powerq channels take their RmsMin measurement for the column name. All other
                    // channels take the first measurement of any listed interval type. If nothing
                    // matches, IndexOf gives -1 and the indexer throws.
                    if(ch.QuantityInfo.QuantityType == QuantityType.Powerq)
                        index = ch.PQMeasurements.Select(x => x.IntervalType == IntervalType.RmsMin).IndexOf(true);
                    else
                        index = ch.PQMeasurements.Select(x => x.IntervalType == IntervalType.Avg200Ms || x.IntervalType == IntervalType.RmsMin || x.IntervalType == IntervalType.Interval15Min).IndexOf(true);
                    string s = (ch.PQMeasurements[index]).Name;
                    _dataTable.Columns.Add(s);
                    _dataTable.Columns[s].DataType = typeof(double);
                }

                int cnt = 0;
                // Stopping at lastValidEndIndex - 2 keeps i + 2 below the last valid index. cnt
                // starts at zero at firstValidStartIndex, so rows begin there and at every third
                // index after it: samples at 00:05, 00:10 and 00:15 form the first row, which
                // ActualDateTime[i + 2] stamps 00:15.
                for (int i = firstValidStartIndex; i < lastValidEndIndex - 2; i++)
                {
                    CustomDataInfo10Min data = new CustomDataInfo10Min();
                    DataRow dataRow = _dataTable.NewRow();
                    // Column 0 is Time, so channel values start at column 1.
                    int s = 1;
                    if (cnt % 3 == 0)
                    {
                        bool addLine = true;

                        foreach (PQChannel ch in selectedChannels)
                        {
                            int index = ch.PQMeasurements.Select(x => x.IntervalType == IntervalType.Avg200Ms || x.IntervalType == IntervalType.RmsMin || x.IntervalType == IntervalType.Interval15Min).IndexOf(true);

                            data.Time = vChannel.TimeAxis.ActualDateTime[i + 2];
                            dataRow[0] = data.Time;

                            // The test does not depend on the channel, so the first channel
                            // decides it, and the whole row is skipped if any of its three samples
                            // lies in an event window.
                            if (InvalidIntervals.Contains(i) || InvalidIntervals.Contains(i + 1) || InvalidIntervals.Contains(i + 2))
                            {
                                addLine = false;
                                break;
                            }
                            else
                            {
                                double valForChannel;
                                // Voltage and current combine as the root mean square of the three
                                // samples: 230, 231 and 229 give sqrt((52900 + 53361 + 52441) / 3)
                                // ≈ 230.00.
                                if (ch.QuantityInfo.QuantityType == QuantityType.Voltage || ch.QuantityInfo.QuantityType == QuantityType.Current)
                                    valForChannel = Math.Sqrt(((Math.Pow(ch.PQMeasurements[index].AsArray[i], 2)) + Math.Pow(ch.PQMeasurements[index].AsArray[i + 1], 2) + Math.Pow(ch.PQMeasurements[index].AsArray[i + 2], 2)) / 3);
                                else if (ch.QuantityInfo.QuantityType == QuantityType.PowerFactor)
                                    valForChannel = (ch.PQMeasurements[index].AsArray[i] + ch.PQMeasurements[index].AsArray[i + 1] + ch.PQMeasurements[index].AsArray[i + 2]) / 3;
                                else if (ch.QuantityInfo.QuantityType == (QuantityType)83 || ch.QuantityInfo.QuantityType == (QuantityType)62 || ch.QuantityInfo.QuantityType == (QuantityType)61 || ch.QuantityInfo.QuantityType == (QuantityType)82 || ch.QuantityInfo.QuantityType == (QuantityType)68 || ch.QuantityInfo.QuantityType == (QuantityType)67 || ch.QuantityInfo.QuantityType == (QuantityType)81 || ch.QuantityInfo.QuantityType == (QuantityType)66 || ch.QuantityInfo.QuantityType == (QuantityType)65 || ch.QuantityInfo.QuantityType == (QuantityType)64 || ch.QuantityInfo.QuantityType == (QuantityType)63)
                                    valForChannel = ch.PQMeasurements[index].AsArray[i] + ch.PQMeasurements[index].AsArray[i + 1] + ch.PQMeasurements[index].AsArray[i + 2];
                                else
                                    valForChannel = (ch.PQMeasurements[index].AsArray[i] + ch.PQMeasurements[index].AsArray[i + 1] + ch.PQMeasurements[index].AsArray[i + 2]) / 3;

                                dataRow[s++] = valForChannel;
                            }
                        }
                        if (addLine)
                            _dataTable.Rows.Add(dataRow);
                    }
                    cnt++;
                }
                // Binding the new table replaces whatever the grid showed before.
                _ctl.gdc.DataSource = _dataTable;
            }
        }

        /// <summary>
        /// Matches on the minute only, so hour and seconds are ignored: 10:35:00 and 10:35:40 both
        /// pass.
        /// </summary>
        private static bool IsValidInterval(DateTime time)
        {
            return (time.Minute == 5 || time.Minute == 35);
        }
        /// <summary>
        /// Linear scan from the front; returns -1 when no timestamp qualifies.
        /// </summary>
        public int GetFirstValidIndex(DateTime[] rec)
        {
            for (int i = 0; i < rec.Length; i++)
            {
                if (IsValidInterval(rec[i]))
                {
                    return i;
                }
            }
            return -1;
        }

        /// <summary>
        /// Appends every index from start to end inclusive to the given list and returns that same
        /// list. Example: 7 and 9 add 7, 8 and 9, and a start greater than the end adds nothing.
        /// </summary>
        List<int> InsertIndex(List<int> invalidIntervals, int invalidStartIndex, int invalidEndIndex)
        {
            for (int i = invalidStartIndex; i <= invalidEndIndex; i++)
            {
                invalidIntervals.Add(i);
            }
            return invalidIntervals;
        }

        /// <summary>
        /// Same test as GetFirstValidIndex, but scans from the back, so it returns the last
        /// qualifying index or -1.
        /// </summary>
        public int GetLastValidIndex(DateTime[] rec)
        {
            for (int i = (rec.Length - 1); i >= 0; i--)
            {
                if (IsValidInterval(rec[i]))
                {
                    return i;
                }
            }
            return -1;
        }
        /// <summary>
        /// Gets the unique internal name of the View.
        /// </summary>
        public override string Name
        {
            // A fixed string, unlike Text, which is localized.
            get { return "Custom Tabular Data"; }
        }

        /// <summary>
        /// Gets the externally displayed name of the View.
        /// </summary>
        public override string Text
        {
            get { return Localization.GetString("Aggregation15Min"); }
        }

        /// <summary>
        /// Gets the value that defines the sorting order of the View.
        /// </summary>
        public override int SortOrder
        {
            get { return 1001; }
        }

        /// <summary>
        /// Gets the value that defines the view focus priority.
        /// </summary>
        public override int FocusPriority
        {
            get { return 10000; }
        }

        /// <summary>
        /// Creates and returns a default GUI control that is compatible with current View.
        /// </summary>
        /// <returns>A <see cref="Control"/>.</returns>
        public override Control GetDefaultGuiControl()
        {
            // Stores the new panel so that Control, ContainsData and UpdateMultiple all use it.
            _ctl = new CustomTabularDataPanel15Min();
            return _ctl;
        }

        /// <summary>
        /// Checks whether the view supports the given record.
        /// </summary>
        /// <param name="recordDataNode">The IDataNodeView to check.</param>
        public override bool IsRecordSupported(IDataNodeView recordDataNode)
        {
            return recordDataNode.DataNodeType.IsNodeTypeRecordIp();
        }

    }
}
