/*
 * Offers to average a record's measurements over a longer interval, producing a new record.
 * GetMenuItem lists one drop-down entry for each averaging span that is a whole multiple of the
 * record's own interval, and each entry's Tag holds that TimeSpan. A click passes the span to
 * AverageAsync. AverageAsync splits the record on a thread-pool task behind a progress window,
 * inserts the result at the top of the loaded records and reports completion.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Globalization;
using System.Linq;
using System.Threading.Tasks;
using Elsalix.PowerView.Analyzer.Properties;
using Elsalix.PowerView.V3.Common.ScalarProcessors.Filters;
using Elsalix.PowerView.Presentation;
using Elsalix.PowerView.Presentation.TreeModel;
using Elsalix.PowerView.Reporting.Common;
using Elsalix.PowerView.Reporting.Custom;
using Elsalix.PowerView.V3.Common.Mean;
using Elsalix.PowerView.Analyzer.Views;
using Elsalix.PowerView.PQ;
using Image = System.Drawing.Image;
using ToolStripItem = System.Windows.Forms.ToolStripItem;

namespace Elsalix.PowerView.Analyzer.NodeMenus.PV.Mean
{
    public class MeanMeasurementsMenuItem : NodeMenuItem
    {
        /// <summary>
        /// Injected rule that hides the item for the measurement nodes it excludes.
        /// </summary>
        private readonly IFilter<DataNode> _meanMeasurementFilter;

        public MeanMeasurementsMenuItem(ISupportTreeViewModel dataExplorer, IFilter<DataNode> filter) : base(
            dataExplorer)
        {
            _meanMeasurementFilter = filter;
        }

        public override MenuGroupType MenuGroupType
        {
            get { return MenuGroupType.Action; }
        }

        public override string MenuItemText
        {
            get { return Elsalix.PowerView.Presentation.Localization.GetString("MeanMeasurementsMenuItem"); }
        }

        public override Image MenuItemImage
        {
            get { return Resources.mean_arrow; }
        }

        protected override void MenuItemClickedEventHandler(object sender, EventArgs e)
        {
            
        }

        /// <summary>
        /// Needs exactly one selected node of record type, a passed node with measurements, and a
        /// node the injected filter does not exclude.
        /// </summary>
        public override bool SupportsNode(DataNode dataNode)
        {
            if (TreeView.SelectedNodes.Count != 1)
            {
                return false;
            }
            if (!TreeView.SelectedNode.DataNode.DataNodeType.IsNodeTypeRecordIp())
            {
                return false;
            }
            if (!dataNode.ContainsMeasurements)
            {
                return false;
            }
            return !_meanMeasurementFilter.ShouldBeExcluded(dataNode);
        }

        public override bool SupportsNullNode()
        {
            return false;
        }

        protected override ToolStripItem GetMenuItem(bool enabled)
        {
            // An unsupported selection gives null, so no item is shown.
            if (!SupportsNode(DataExplorer.TreeView.SelectedNode?.DataNode))
            {
                return null;
            }
            var baseMenuItem = new System.Windows.Forms.ToolStripMenuItem(MenuItemText, MenuItemImage);
            ApplyDefaultSettings(baseMenuItem, enabled);
            if (PqModel.PQData.PQDataRecords.Count > 0 && DataExplorer.TreeView.SelectedNode != null)
            {
                // A selected index at or past the record count yields no item.
                if (DataExplorer.TreeView.SelectedNode.Index >= PqModel.PQData.PQDataRecords.Count)
                {
                    return null;
                }
                var pqRecord = DataExplorer.TreeView.SelectedNode.DataNode.ActualData as PQ.PQDataSingleRecord;
                // The source record's interval, read as seconds by TimeSpan.FromSeconds below;
                // zero or less leaves the item with no drop-down.
                var recordInterval = pqRecord.PQRecordProperties.ActualSettingsUsed.IntervalDuration;
                if (recordInterval > 0)
                {
                    baseMenuItem.DropDownItems.AddRange(GetIntervalMenuItems(TimeSpan.FromSeconds(recordInterval), enabled));
                }
            }
            return baseMenuItem;
        }

        private ToolStripItem[] GetIntervalMenuItems(TimeSpan recordInterval, bool enabled)
        {
            var list = new List<ToolStripItem>();
            var possibleSpans = AverageTimeSpans.GetPossibleSpans(recordInterval);

            foreach (var timeSpan in possibleSpans)
            {
                var stripMenuItem = new System.Windows.Forms.ToolStripMenuItem
                {
                    Tag = timeSpan,
                    Image = null
                };
                stripMenuItem.Click += OnStripMenuItemClick;
                // Text and Tag come from the same span, so the label shown matches the averaging
                // that runs.
                stripMenuItem.Text = GetDurationStringFriendly(timeSpan);
                list.Add(ApplyDefaultSettings(stripMenuItem, enabled));
            }
            return list.ToArray();
        }

        private string GetDurationStringFriendly(TimeSpan timeSpan)
        {
            // Invariant culture keeps the decimal point fixed whatever the user's locale.
            string duration = timeSpan.TotalSeconds.ToString(CultureInfo.InvariantCulture);
            string durationUnit = Presentation.Localization.GetUnit(PQ.Unit.Seconds, 0);
            // From 60 s upward the label switches to minutes: 30 s reads "30" with the seconds
            // unit, and 300 s reads "5" with the minutes unit.
            if (timeSpan.TotalSeconds >= 60)
            {
                duration = timeSpan.TotalMinutes.ToString(CultureInfo.InvariantCulture);
                durationUnit = Presentation.Localization.GetUnit(PQ.Unit.Minutes, 0);
            }
            return duration + " " + durationUnit;
        }

        private async Task AverageAsync(TimeSpan timeSpan)
        {
            var message = new AsyncLoadingMessage
            {
                Title = Presentation.Localization.GetString("Warning"),
                WarningText = Presentation.Localization.GetString("AveragingData")
            };
            // Cancel is turned off; the averaging task below takes no token.
            message.DisableCancel();
            message.Show();
            PQ.PQDataSingleRecord pqData;
            try
            {
                // Splitting runs on the thread pool so the UI thread stays responsive; the await
                // resumes on the UI context captured by the click handler.
                pqData = await Task.Run(() =>
                {
                    var pqRecord = TreeView.SelectedNode.DataNode.ActualData as PQ.PQDataSingleRecord;
                    var indexProvider = new GroupedBatchIndexProviderFactory(new GroupingFunctionProvider());
                    var recordSplitter = new GeneralRecordSplitter(new PQEventSplitter(new DummyEventConverter()),
                        new CustomAplicableChannels(), indexProvider, StartDay.Immediately, true, true);
                    // The new record covers the source's actual start to stop time, regrouped at
                    // the chosen span.
                    var newRecord = recordSplitter.GetRecord(pqRecord, timeSpan, new Itenso.TimePeriod.TimeRange(
                        pqRecord.PQRecordProperties.ActualStartTime, pqRecord.PQRecordProperties.ActualStopTime));
                    // The name is rebuilt with the span so the averaged copy can be told apart
                    // from its source.
                    newRecord.Name = Presentation.Localization.AveragedRecordName(newRecord.Name, timeSpan);
                    return newRecord;
                });
            }
            finally
            {
                // The progress window closes whether averaging gave a record, none or an error.
                message.Close();
            }
            // A null result adds nothing and shows no finished message.
            if (pqData == null)
            {
                return;
            }

            // Inserted at index 0, so the averaged record appears first in the loaded list.
            this.DataExplorer.Model.PQData.PQDataRecords.Insert(0, pqData);
            var screen = System.Windows.Forms.Screen.FromControl(Analyzer.MDIParentForm.MainForm);
            // A TopMost parent keeps the finished message above other windows.
            var parentForm = new System.Windows.Forms.Form
            {
                TopMost = true,
                StartPosition = System.Windows.Forms.FormStartPosition.Manual,
                Location = new Point(screen.Bounds.X / 2, screen.Bounds.Y / 2),
            };

            System.Windows.Forms.MessageBox.Show(parentForm, Elsalix.PowerView.Presentation.Localization.GetString("AveragingOperationFinished"));
        }

        private async void OnStripMenuItemClick(object sender, EventArgs eventArgs)
        {
            var strip = sender as System.Windows.Forms.ToolStripMenuItem;
            if (strip == null)
            {
                return;
            }

            // Tag was set to a TimeSpan in GetIntervalMenuItems, and only those entries use this
            // handler.
            var timeSpan = (TimeSpan)strip.Tag;
            await AverageAsync(timeSpan);
        }

        /// <summary>
        /// Averaging intervals offered, from 1 s to 60 min.
        /// </summary>
        /// <summary>
        /// The Evmeno averaging starts only from records with a 300 second interval.
        /// </summary>
        internal static bool IsEvmenoPossible(double intervalDuration)
        {
            // The comparison is exact: 300.0 gives true, while 299.9 or 600 give false.
            return intervalDuration == 300;
        }

        private static class AverageTimeSpans
        {
            /// <summary>
            /// The order here is the order the entries appear in the drop-down.
            /// </summary>
            private static readonly TimeSpan[] PossibleSpans = new[]
            {
            TimeSpan.FromSeconds(1),
            TimeSpan.FromSeconds(3),
            TimeSpan.FromSeconds(5),
            TimeSpan.FromSeconds(10),
            TimeSpan.FromMinutes(1),
            TimeSpan.FromMinutes(2),
            TimeSpan.FromMinutes(5),
            TimeSpan.FromMinutes(10),
            TimeSpan.FromMinutes(15),
            TimeSpan.FromMinutes(30),
            TimeSpan.FromMinutes(60),
        };

            public static IEnumerable<TimeSpan> GetPossibleSpans(TimeSpan recordInterval)
            {
                // Keeps spans that are whole multiples of the interval and drops the interval
                // itself; seconds are truncated to int. For example, a 3 s interval keeps 1, 2, 5,
                // 10, 15, 30 and 60 min. A 300 s interval keeps 10, 15, 30 and 60 min. An interval
                // under 1 s truncates to 0 and keeps none.
                return PossibleSpans
                    .Where(x => ((int)recordInterval.TotalSeconds > 0) && (int)x.TotalSeconds % (int)recordInterval.TotalSeconds == 0 && !((int)x.TotalSeconds == (int)recordInterval.TotalSeconds));
            }
        }
    }
}
