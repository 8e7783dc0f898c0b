/*
 * Presents an IChannelGroupsDataManager as a hierarchical table whose rows are samples. Data
 * column 0 is the timestamp and column n (n ≥ 1) is measurement n−1. The constructor walks groups,
 * then channels, then each channel's measurements, and fills four parallel lists with one entry
 * per measurement column. These lists hold the owning group, the owning channel and countdown span
 * values. Every header and value getter first handles the timestamp column, then subtracts 1 so
 * the column number lines up with these lists and with the manager's measurement indices.
 */
using System;
using System.Collections.Generic;
using Elsalix.PowerView.Common;

namespace Elsalix.PowerView.Presentation
{
    public class ChannelDataHierarchicalTable : IHierarchicalTable
    {
        private readonly IChannelGroupsDataManager _channelGroups;
        private readonly IHierarchicalColumnTableFormatter _formatter;
        private readonly int _numberOfColumnHeaderLevels;
        /// <summary>
        /// Indexed by data column minus one, like the other three lists; each gets exactly one
        /// entry per measurement visited in the constructor.
        /// </summary>
        private readonly List<int> _groupNumbersByDataColumn;
        private readonly List<int> _channelNumbersByDataColumn;
        private readonly List<int> _numberOfSpannedMeasurementsPerGroupByDataColumn;
        private readonly List<int> _numberOfSpannedMeasurementsPerChannelByDataColumn;

        public ChannelDataHierarchicalTable(
            IChannelGroupsDataManager channelGroups,
            IHierarchicalColumnTableFormatter formatter
        )
        {
            // Both collaborators are dereferenced during construction or later lookups, so nulls
            // are rejected up front; the exception carries no parameter name.
            if (channelGroups == null || formatter == null)
                throw new ArgumentNullException();

            _channelGroups = channelGroups;
            _formatter = formatter;

            _channelNumbersByDataColumn = new List<int>();
            _groupNumbersByDataColumn = new List<int>();
            _numberOfSpannedMeasurementsPerGroupByDataColumn = new List<int>();
            _numberOfSpannedMeasurementsPerChannelByDataColumn = new List<int>();

            var numberOfGroups = _channelGroups.NumberOfGroups;

            for (var groupNumber = 0; groupNumber < numberOfGroups; groupNumber++)
            {
                var numberOfChannelsPerGroup = _channelGroups.GetNumberOfChannelsPerGroup(groupNumber);
                var numberOfMeasurementsPerGroup = _channelGroups.GetNumberOfMeasurementsPerGroup(groupNumber);

                for (var channelNumber = 0; channelNumber < numberOfChannelsPerGroup; channelNumber++)
                {
                    // Same call as the next line: this copy is decremented to produce the channel
                    // spans, while the other stays fixed as the loop bound.
                    var numberOfSpannedMeasurementsPerChannel =
                        _channelGroups.GetNumberOfMeasurementsPerChannel(groupNumber, channelNumber);
                    var numberOfMeasurementsPerChannel =
                        _channelGroups.GetNumberOfMeasurementsPerChannel(groupNumber, channelNumber);

                    for (var j = 0; j < numberOfMeasurementsPerChannel; j++)
                    {
                        _channelNumbersByDataColumn.Add(channelNumber);
                        _groupNumbersByDataColumn.Add(groupNumber);
                        // Post-decrement stores a countdown: for a group with 3 measurements, its
                        // columns get 3, 2, 1, so the group's first column carries the full span.
                        _numberOfSpannedMeasurementsPerGroupByDataColumn.Add(numberOfMeasurementsPerGroup--);
                        // Same countdown within a channel: a channel with 2 measurements yields
                        // spans 2, 1.
                        _numberOfSpannedMeasurementsPerChannelByDataColumn.Add(numberOfSpannedMeasurementsPerChannel--);
                    }
                }
            }

            // With equal totals, such as 4 channels giving 4 measurements, headers are group then
            // measurement; otherwise a channel level sits between them, giving 3 levels.
            // NumberOfChannels comes from the manager and is not recomputed here.
            if (_channelGroups.NumberOfMeasurements == _channelGroups.NumberOfChannels)
                _numberOfColumnHeaderLevels = 2;
            else
                _numberOfColumnHeaderLevels = 3;
        }

        public int NumberOfDataColumns
        {
            get
            {
                //+1 for the timestamp column
                return _channelGroups.NumberOfMeasurements + 1;
            }
        }

        public int NumberOfRows
        {
            get { return _channelGroups.NumberOfSamples; }
        }

        public int NumberOfColumnHeaderLevels
        {
            get { return _numberOfColumnHeaderLevels; }
        }

        public int NumberOfLeftmostColumnsToUseAsRowHeaders
        {
            get { return 1; }
        }

        /// <summary>
        /// The timestamp header spans every header level vertically; all other cells span one row.
        /// </summary>
        public int GetColumnHeaderRowSpan(int level, int dataColumnNumber)
        {
            return (dataColumnNumber == 0 ? NumberOfColumnHeaderLevels : 1);
        }

        /// <summary>
        /// Column span per level: level 0 spans the group's remaining measurements and, with 3
        /// levels, level 1 spans the channel's. The deepest level is always 1 wide.
        /// </summary>
        public int GetColumnHeaderColumnSpan(int level, int dataColumnNumber)
        {
            if (dataColumnNumber == 0)
                return 1;

            dataColumnNumber--;

            if (level == 0)
                return _numberOfSpannedMeasurementsPerGroupByDataColumn[dataColumnNumber];

            if (level == 1)
            {
                // In the 2-level layout level 1 is the per-measurement level, so it never spans.
                if (NumberOfColumnHeaderLevels == 2)
                    return 1;
                return _numberOfSpannedMeasurementsPerChannelByDataColumn[dataColumnNumber];
            }

            return 1;
        }

        /// <summary>
        /// Header text per level: group name at level 0; at level 1 the measurement name (2 levels)
        /// or the channel name (3 levels); measurement name at level 2.
        /// </summary>
        public string GetColumnHeaderText(int level, int dataColumnNumber)
        {
            if (dataColumnNumber == 0)
                return Localization.GetUtcTimeAxisName();

            dataColumnNumber--;

            if (level == 0)
                return _formatter.GetGroupName(_channelGroups.GetGroupData(_groupNumbersByDataColumn[dataColumnNumber]));

            if (level == 1)
            {
                if (NumberOfColumnHeaderLevels == 2)
                    return _formatter.GetMeasurementName(_channelGroups.GetMeasurementInfo(dataColumnNumber));

                return _formatter.GetChannelName(_channelGroups.GetChannelYData(
                    _groupNumbersByDataColumn[dataColumnNumber],
                    _channelNumbersByDataColumn[dataColumnNumber]));
            }

            return _formatter.GetMeasurementName(_channelGroups.GetMeasurementInfo(dataColumnNumber));
        }

        /// <summary>
        /// Column 0 shows the manager's preformatted time string; other columns format the raw
        /// value with that measurement's own formatter, so NaN or infinity becomes the empty entry.
        /// </summary>
        public string GetTableValue(int dataColumnNumber, int row)
        {
            if (dataColumnNumber == 0)
                return _channelGroups.GetTime(row);

            dataColumnNumber--;

            return _channelGroups.GetFloatingPointFormatter(dataColumnNumber)
                .GetTableFormattedString(_channelGroups.GetMeasurementData(dataColumnNumber, row));
        }


        /// <summary>
        /// No data cell is drawn as a header, and neither title-row list is supplied (both return
        /// null).
        /// </summary>
        public bool ShouldRenderCellAsHeader(int dataColumnNumber, int row)
        {
            return false;
        }

        public List<TitleRow> GetTitleRows()
        {
            return null;
        }

        public List<TitleRow> GetHeaderTitleRows()
        {
            return null;
        }
    }
}
