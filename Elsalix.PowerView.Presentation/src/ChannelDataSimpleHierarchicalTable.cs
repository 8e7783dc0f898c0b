/*
 * Flat alternative to ChannelDataHierarchicalTable with a single header level. Data column 0 is
 * the timestamp, and column n (n ≥ 1) shows measurement n−1, labelled by symbol, phase, unit and
 * interval in plain text. Values are formatted with each measurement's own formatter. The
 * constructor performs no null check, so a null manager fails on first use of a member.
 */
using System.Collections.Generic;
using Elsalix.PowerView.Common;

namespace Elsalix.PowerView.Presentation
{
    public class ChannelDataSimpleHierarchicalTable : IHierarchicalTable
    {
        private IChannelGroupsDataManager _channelGroups;

        public ChannelDataSimpleHierarchicalTable(IChannelGroupsDataManager channelGroups)
        {
            _channelGroups = channelGroups;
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
            get { return 1; }
        }

        public int NumberOfLeftmostColumnsToUseAsRowHeaders
        {
            get { return 1; }
        }

        /// <summary>
        /// NumberOfColumnHeaderLevels is 1, so every header cell, including the timestamp's, spans
        /// one row.
        /// </summary>
        public int GetColumnHeaderRowSpan(int level, int dataColumnNumber)
        {
            return (dataColumnNumber == 0 ? NumberOfColumnHeaderLevels : 1);
        }

        public int GetColumnHeaderColumnSpan(int level, int dataColumnNumber)
        {
            return 1;
        }

        public string GetColumnHeaderText(int level, int dataColumnNumber)
        {
            if (dataColumnNumber == 0)
                return Localization.GetUtcTimeAxisName();

            // Shift past the timestamp column so the number becomes a measurement index for the
            // manager.
            dataColumnNumber--;

            return Localization.GetSymbolPhaseUnitInterval(
                _channelGroups.GetMeasurementInfo(dataColumnNumber),
                DisplayFormatting.PlainText);
        }

        public string GetTableValue(int dataColumnNumber, int row)
        {
            if (dataColumnNumber == 0)
                return _channelGroups.GetTime(row);

            dataColumnNumber--;

            // NaN or infinite values become the localized empty entry through
            // GetTableFormattedString.
            return _channelGroups.GetFloatingPointFormatter(dataColumnNumber)
                .GetTableFormattedString(_channelGroups.GetMeasurementData(dataColumnNumber, row));
        }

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
