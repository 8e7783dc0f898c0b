/*
 * Builds, once in the constructor, the grouped channel model that the table classes read. Data
 * nodes whose type passes the flag filter are kept. Their intervals are optionally filtered by
 * interval type, and nodes left with none go to HiddenNodes. The rest append their measurements to
 * one flat list, with a parallel list holding one range-based number formatter per measurement.
 * Each kept node joins the first group whose first channel matches it under the grouping criteria,
 * or starts a new group. The time axis comes from the first kept node. All later members are
 * read-only lookups by group, channel or flat measurement index.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Elsalix.PowerView.Common;

namespace Elsalix.PowerView.Presentation
{
    using Elsalix.PowerView.PQ;
    using TreeModel;
    using TreeModel.ValueMeasurement;

    public class ChannelGroupsDataManager : IChannelGroupsDataManager
    {
        /// <summary>
        /// Outer list is groups in order of first appearance; each inner list holds the channels,
        /// as their interval sets, that matched that group.
        /// </summary>
        private readonly List<List<MultipleIntervals>> _channelGroups = new List<List<MultipleIntervals>>();
        /// <summary>
        /// Flat measurement index: GetMeasurementInfo, GetMeasurementData and
        /// _floatingPointFormatList all share this numbering.
        /// </summary>
        private readonly List<ValueMeasurement> _measurementList = new List<ValueMeasurement>();
        private readonly List<FloatingPointFormatter> _floatingPointFormatList = new List<FloatingPointFormatter>();
        private readonly TimeMeasurement _actualTimeData;
        private readonly string[] _timeData;
        private readonly IFlagIntervalChecker _flagIntervalChecker;

        /// <summary>
        /// Matches on all six fields, including interval type, and returns the position of the
        /// first matching measurement in the flat list.
        /// </summary>
        public int GetMeasurementIndex(QuantityInfo quantityType)
        {
            return _measurementList.IndexOfFirst(x =>
                x.QuantityInfo.QuantityType == quantityType.QuantityType &&
                x.QuantityInfo.PhaseNumber == quantityType.PhaseNumber &&
                x.QuantityInfo.PhaseType == quantityType.PhaseType &&
                x.IntervalType == quantityType.IntervalType &&
                x.QuantityInfo.HarmonicNumber == quantityType.HarmonicNumber &&
                x.QuantityInfo.QuantitySign == quantityType.QuantitySign);
        }

        public ChannelGroupsDataManager(
            IFlagIntervalChecker flagIntervalChecker,
            IEnumerable<IDataNodeView> channelDataNodes,
            GroupCriteria groupBy,
            IntervalType intervalTypesToFilter,
            DataNodeType dataNodeTypesToFilter,
            string timeFormat)
        {
            _flagIntervalChecker = flagIntervalChecker;
            HiddenNodes = new List<IDataNodeView>();

            foreach (var channelDataNode in channelDataNodes)
            {
                // Flag test: a node is kept when its type shares any bit with the filter mask.
                if ((channelDataNode.DataNodeType & dataNodeTypesToFilter) > 0)
                {
                    // Counted before the empty-interval check, so nodes later moved to HiddenNodes
                    // still add to NumberOfChannels.
                    NumberOfChannels++;
                    MultipleIntervals interVals;
                    // A node with exactly one interval keeps it regardless of
                    // intervalTypesToFilter; only multi-interval nodes are filtered.
                    if (channelDataNode.MultipleIntervalsCache.GetAllIntervals().Count == 1)
                        interVals = channelDataNode.MultipleIntervalsCache;
                    else
                        interVals = channelDataNode.MultipleIntervalsCache.FilterByIntervalType(intervalTypesToFilter);

                    var allMeasurements = interVals.GetAllIntervals();
                    if (allMeasurements.Count == 0)
                    {
                        HiddenNodes.Add(channelDataNode);
                        continue;
                    }

                    // AddRange keeps each node's measurements contiguous, which
                    // GetActualQuantityInfo relies on when it adds an offset.
                    _measurementList.AddRange(allMeasurements);

                    // Only the first kept node supplies timestamps; every later node is read
                    // against this same time axis.
                    if (_timeData == null)
                    {
                        _actualTimeData = channelDataNode.TimeData;
                        _timeData = CreateFormattedTimeData(_actualTimeData, timeFormat);
                    }

                    foreach (var measurement in allMeasurements)
                    {
                        // Stored bounds may be NaN or infinite; if the data has any finite values
                        // they are recomputed from those. Example: Min is NaN and the data is
                        // [NaN, 2, 5], giving min 2. With no finite values the non-finite bounds
                        // pass through unchanged.
                        var min = measurement.Min;
                        var max = measurement.Max;

                        var finiteOnly = measurement.Array.Where(x => x.IsFinite());

                        if (!min.IsFinite() && finiteOnly.Any())
                            min = finiteOnly.Min();

                        if (!max.IsFinite() && finiteOnly.Any())
                            max = finiteOnly.Max();

                        _floatingPointFormatList.Add(new RangeBasedFloatingPoint(min, max));
                    }

                    // Each node is compared only with the first channel of each existing group,
                    // and the first match wins. Groups are ordered by first appearance while
                    // _measurementList keeps node order, so the two orders agree only when a
                    // group's nodes arrive together.
                    var groupChannels = _channelGroups.Find(groupChannel =>
                        groupChannel[0].QuantityInfo.MatchesCriteria(interVals.QuantityInfo, groupBy));
                    if (groupChannels == null)
                    {
                        groupChannels = new List<MultipleIntervals>();
                        _channelGroups.Add(groupChannels);
                    }
                    groupChannels.Add(interVals);
                }
            }
        }

        public int NumberOfChannels { get; }
        public int NumberOfMeasurements { get { return _measurementList.Count; } }
        public int NumberOfGroups { get { return _channelGroups.Count; } }
        /// <summary>
        /// Taken from the first measurement, assuming all measurements share one sample count; 0
        /// when nothing was kept.
        /// </summary>
        public int NumberOfSamples
        {
            get
            {
                var samples = 0;
                if (NumberOfMeasurements > 0)
                    samples = _measurementList[0].NumberOfSamples;
                return samples;
            }
        }

        public int GetNumberOfMeasurementsPerChannel(int groupNo, int channelNo)
        {
            return _channelGroups[groupNo][channelNo].GetAllIntervals().Count;
        }
        public int GetNumberOfChannelsPerGroup(int groupNo)
        {
            return _channelGroups[groupNo].Count;
        }
        public int GetNumberOfMeasurementsPerGroup(int groupNo)
        {
            return _channelGroups[groupNo].Sum(channel => channel.GetAllIntervals().Count);
        }

        /// <summary>
        /// The group's first channel stands for the whole group.
        /// </summary>
        public QuantityInfo GetGroupData(int groupNo)
        {
            return _channelGroups[groupNo][0].QuantityInfo;
        }

        /// <summary>
        /// Finds the first measurement of the channel's quantity, ignoring interval type, then
        /// steps measurementIndex further and tags the result with that measurement's interval
        /// type. Example: the channel's measurements sit at 4, 5 and 6; measurementIndex 1 resolves
        /// to 5.
        /// </summary>
        public QuantityInfo GetActualQuantityInfo(int group, int channelNo, int measurementIndex)
        {
            QuantityInfo quantityType = _channelGroups[group][channelNo].QuantityInfo;

            int groupIndex = _measurementList.IndexOfFirst(x =>
                x.QuantityInfo.QuantityType == quantityType.QuantityType &&
                x.QuantityInfo.PhaseNumber == quantityType.PhaseNumber &&
                x.QuantityInfo.PhaseType == quantityType.PhaseType &&
                x.QuantityInfo.HarmonicNumber == quantityType.HarmonicNumber &&
                x.QuantityInfo.QuantitySign == quantityType.QuantitySign);

            groupIndex += measurementIndex;

            return _measurementList[groupIndex].QuantityInfo.SetIntervalType(_measurementList[groupIndex].IntervalType);
        }

        public QuantityInfo GetChannelYData(int groupNo, int channelNo)
        {
            return _channelGroups[groupNo][channelNo].QuantityInfo;
        }

        public IPQMeasurementInfo GetMeasurementInfo(int measNo)
        {
            return _measurementList[measNo];
        }

        public double GetMeasurementData(int measNo, int index)
        {
            return _measurementList[measNo].DefaultData[index];
        }

        /// <summary>
        /// Flags are fetched through the measurement's record; a missing array or a point past its
        /// end counts as not flagged. Otherwise the checker decides from the raw flag value.
        /// </summary>
        public bool IsIntervalFlagged(int measNo, int pointNo)
        {
            var measurement = _measurementList[measNo];

            var flags = measurement.ParentPqMeasurement.ParentChannel.ParentRecord.FlagsProvider.GetFlags(measurement.QuantityInfo);

            if (flags == null || flags.Length <= pointNo)
                return false;

            return _flagIntervalChecker.IsIntervalFlagged(new PQFlag(flags[pointNo]));
        }

        public FloatingPointFormatter GetFloatingPointFormatter(int measNo)
        {
            return _floatingPointFormatList[measNo];
        }

        public List<IDataNodeView> HiddenNodes { get; }

        /// <summary>
        /// _actualTimeData stays null when no node was kept.
        /// </summary>
        public DateTime[] ActualTimeData => _actualTimeData.ActualDateTime;

        /// <summary>
        /// Called from the constructor, so an override runs before a derived class's constructor
        /// body has executed.
        /// </summary>
        protected virtual string[] CreateFormattedTimeData(TimeMeasurement timeMeasurement, string timeFormat)
        {
            return timeMeasurement.GetFormattedData(timeFormat);
        }
        /// <summary>
        /// Any failure, such as an index out of range or no time data because no node was kept,
        /// yields "0" instead of throwing.
        /// </summary>
        public virtual string GetTime(int index)
        {
            try
            {
                return _timeData[index];
            }
            catch { return "0"; }
        }
    }
}
