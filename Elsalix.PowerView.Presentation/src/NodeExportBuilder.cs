/*
 * Assembles the tables of an export from one record node into an ExportData. GetExportData drives
 * the flow. Without filter elements it adds a properties table first. If the node holds
 * measurements, it gathers child measurements, lets SpecificExportCalculator append derived
 * quantities, narrows them to the filter and adds them as a time-based table; harmonic snapshots
 * of waveform records go to a second table keyed by harmonic number. Without filter elements it
 * finally appends events, signalling events and alarms. Every table lands in one list field, which
 * GetValueMeasurements also adds to, so the order of the Add calls is the order of the tables in
 * the result.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace Elsalix.PowerView.Presentation
{
    /// <summary>
    /// Concrete builder of export object
    /// </summary>
    internal class NodeExportBuilder : IExportBuilder
    {
        private readonly DataNode _recordNode;
        /// <summary>
        /// Created once in the constructor and only ever appended to, so each GetExportData call
        /// adds to whatever earlier calls left in it.
        /// </summary>
        private readonly IList<IExportTable> _exportTables;

        public NodeExportBuilder(DataNode dataNode)
        {
            _recordNode = dataNode;
            _exportTables = new List<IExportTable>();
        }

        /// <summary>
        /// Return object with all export elements
        /// </summary>
        /// <param name="exportFilter">Export filter with filtering options</param>
        public IExportData GetExportData(Export.IExportFilter exportFilter)
        {
            // An empty filter list means a full export: the properties table, the separate
            // 10-second frequency table, events and alarms are only added in that case, while a
            // non-empty list limits the measurement table to matching entries.
            var isFilterActive = exportFilter.ListOfFilterElements.Any();

            if (!isFilterActive)
            {
                _exportTables.Add(new HierarchicalTableExportTable(new RecordInfoTable(_recordNode.DataNodeView.RecordInfo, false), 
                    Properties.Resources.ViewNameProperties));
            }

            if (_recordNode.ContainsMeasurements)
            {
                var exportList = new List<ValueMeasurement>();
                // Any 10-second frequency table is appended to the export list during this
                // collection, so it comes before the measurements table.
                var valueMeasurements = GetValueMeasurements(isFilterActive);
                // The calculator runs before filtering so that the derived quantities it appends
                // are already in the list when FilterValueMeasurements matches filter elements
                // against it.
                var exportCalculator = new SpecificExportCalculator(exportFilter, valueMeasurements);
                valueMeasurements = exportCalculator.CalculateSpecificData();
                valueMeasurements = FilterValueMeasurements(exportFilter.ListOfFilterElements, valueMeasurements);

                // Only waveform record node types split harmonic snapshots off; for other node
                // types they stay in the main table.
                if (NodeType.IsNodeTypeRecordWf(_recordNode.DataNodeType))
                {
                    exportList = valueMeasurements.FindAll(meas => meas.QuantityInfo.IsHarmonicsListSnapshot);

                    if (exportList.Count > 0)
                    {
                        valueMeasurements.RemoveAll(meas => meas.QuantityInfo.IsHarmonicsListSnapshot);
                    }
                }

                TimeMeasurement dataTime = _recordNode.DataNodeView.TimeData;

                _exportTables.Add(
                    new PQMeasurementsExportTable(dataTime, exportFilter.IsDateTimeSplit, valueMeasurements)
                    );

                if (exportList.Count > 0)
                {
                    // The harmonic axis length is taken from the first snapshot alone; with 51
                    // values the axis runs from 0 to 50.
                    int harmCount = exportList[0].DefaultData.Length;
                    
                    _exportTables.Add(
                        new PQMeasurementsExportTable<int>(
                            new Common.IntRange(0, harmCount - 1),
                            exportList,
                            Properties.Resources.XAxisHarmonics,
                            Properties.Resources.HarmNo)
                        );
                }
            }

            if (!isFilterActive)
            {
                AddEvents();
                AddSignallingEvents();
                AddAlarms();
            }

            return new ExportData(_exportTables);
        }

        /// <summary>
        /// Collects every interval of each child's cache and skips children without a cache. A
        /// Freq10s cache on an unfiltered export is handled differently: a separate table with its
        /// own time axis goes straight into the export list and its values are not returned. With a
        /// filter active, those values are returned like any other quantity.
        /// </summary>
        private List<ValueMeasurement> GetValueMeasurements(bool filterActive)
        {
            var measurementList = new List<ValueMeasurement>();

            foreach (var childNode in _recordNode.GetAllChildren())
            {
                if (childNode.DataNodeView.MultipleIntervalsCache != null)
                {
                    if (childNode.DataNodeView.MultipleIntervalsCache.QuantityInfo.QuantityType == Elsalix.PowerView.PQ.QuantityType.Freq10s && !filterActive)
                    {
                        var list10S = Get10SValues(childNode);
                        var xAxisValues10S = F10SAxisGenerator(childNode);
                        _exportTables.Add(new PQMeasurementsExportTable<DateTime>(xAxisValues10S, list10S, Properties.Resources.UTCTime, Properties.Resources.Freq10s));
                    }
                    else
                    {
                        measurementList.AddRange(childNode.DataNodeView.MultipleIntervalsCache.GetAllIntervals());
                    }
                }
            }

            return measurementList;
        }
        
        /// <summary>
        /// Returns the input list untouched when there are no filter elements. Otherwise it builds
        /// a new list in filter order, holding for each filter element the first matching
        /// measurement rescaled by its unit prefix. A filter element with no match contributes
        /// nothing, and two identical filter elements yield two entries.
        /// </summary>
        private static List<ValueMeasurement> FilterValueMeasurements(ICollection<Export.FilterElement> elements, List<ValueMeasurement> valueMeasurements)
        {
            if (elements.Count == 0)
            {
                return valueMeasurements;
            }
            
            var filteredValueMeasurements = new List<ValueMeasurement>();

            var filteredElements = GetFilteredElements(elements, valueMeasurements);
            
            foreach (var filteredGroup in filteredElements)
            {
                foreach (var element in filteredGroup)
                {
                    var scaledElement = ScaleByUnitPrefix(element);
                    filteredValueMeasurements.Add(scaledElement);
                    // Only the first match per filter element is kept.
                    break;
                }
            }

            return filteredValueMeasurements;
        }

        /// <summary>
        /// Builds one lazy sequence per filter element. A measurement matches when its basic
        /// interval type, harmonic number, quantity type, phase number and phase type equal the
        /// filter's, and its unit equals the filter's or the filter unit is Uninitialized.
        /// Independently of all those fields, it also matches when both the filter and the
        /// measurement are ModulationMinMax.
        /// </summary>
        private static IEnumerable<IEnumerable<ValueMeasurement>> GetFilteredElements(ICollection<Export.FilterElement> elements, List<ValueMeasurement> valueMeasurements)
        {
            return elements.Select(filter => valueMeasurements.Where(element => 
                Elsalix.PowerView.PQ.IntervalTypeFilters.GetBasicType(element.IntervalType) == filter.IntervalType && 
                element.QuantityInfo.HarmonicNumber == filter.HarmNo && 
                element.QuantityInfo.QuantityType == filter.QuantityType &&
                element.QuantityInfo.PhaseNumber == filter.PhaseNo && 
                element.QuantityInfo.PhaseType == filter.PhaseType &&
                ((element.UnitInfo.Unit == filter.Unit) || filter.Unit == Elsalix.PowerView.PQ.Unit.Uninitialized) ||
                filter.QuantityType == Elsalix.PowerView.PQ.QuantityType.ModulationMinMax && 
                element.QuantityInfo.QuantityType == Elsalix.PowerView.PQ.QuantityType.ModulationMinMax
            ));
        }

        /// <summary>
        /// Adds the events table only when the list is non-null and non-empty; the signalling-event
        /// and alarm methods below follow the same rule.
        /// </summary>
        private void AddEvents()
        {
            var epqEvents = _recordNode.DataNodeView.GetEventList();
            if (epqEvents != null && epqEvents.Count > 0)
            {
                _exportTables.Add(new DataGridInfoExportTable<LocalizedPQEvent>(epqEvents, Localization.ExportTableEvents));
            }
        }

        private void AddSignallingEvents()
        {
            var signallingEvents = _recordNode.DataNodeView.GetSignallingEventList();
            if (signallingEvents != null && signallingEvents.Count > 0)
            {
                _exportTables.Add(new DataGridInfoExportTable<LocalizedPQSignallingEvent>(signallingEvents, Localization.ExportTableSignallingEvents));
            }
        }

        private void AddAlarms()
        {
            var epqAlarms = _recordNode.DataNodeView.GetAlarmList();
            if (epqAlarms != null && epqAlarms.Count > 0)
            {
                _exportTables.Add(new DataGridInfoExportTable<LocalizedPQAlarm>(epqAlarms, Localization.ExportTableAlarms));
            }
        }

        /// <summary>
        /// Returns a measurement built from the input with the flag true, with each Array entry
        /// multiplied by the ratio for the element's unit prefix, taken as float.
        /// </summary>
        private static ValueMeasurement ScaleByUnitPrefix(ValueMeasurement element)
        {
            var ratio = (float)Elsalix.PowerView.PQ.PQConversion.GetRatioFromUnitPrefix(element.UnitInfo.UnitPrefix);
            var tempElement = new ValueMeasurement(element, true);
            for (var i = 0; i < tempElement.Array.Length; i++)
            {
                tempElement.Array[i] = tempElement.Array[i] * ratio;
            }
            return tempElement;
        }

        /// <summary>
        /// Generates one timestamp per value in the channel's first measurement array. The first is
        /// the record's actual start time plus 10 s and each next one is 10 s later, so three
        /// values give start+10 s, start+20 s and start+30 s.
        /// </summary>
        private static IEnumerable<DateTime> F10SAxisGenerator(DataNode childNode)
        {
            // assume that the result has 10s interval
            const double intervalStepSec = 10;

            var valueCount = ((Elsalix.PowerView.PQ.PQChannel)childNode.ActualData).PQMeasurements[0].AsArray.Length;
            var dates = new DateTime[valueCount];
            var startMeasurement = ((Elsalix.PowerView.PQ.PQChannel)childNode.ActualData).ParentRecord.ParentPQDataSingleRecord
                                   .PQRecordProperties.ActualStartTime.AddSeconds(intervalStepSec);

            for (var i = 0; i < valueCount; i++)
            {
                dates[i] = startMeasurement.AddSeconds(intervalStepSec * i);
            }

            return dates;
        }

        /// <summary>
        /// Wraps the raw values of the channel's first measurement in one measurement labelled as
        /// Frequency in Hz on phase A, so the 10-second table gets a single column.
        /// </summary>
        private static IEnumerable<ValueMeasurement> Get10SValues(DataNode childNode)
        {
            var values = ((Elsalix.PowerView.PQ.PQChannel)childNode.ActualData).PQMeasurements[0].AsArray;
            var meas10SInfo = new ValueMeasurement.MeasurementDetailedInfo
                {
                    UnitInfo = new Elsalix.PowerView.PQ.UnitInfo(Elsalix.PowerView.PQ.Unit.Hz),
                    QuantityInfo = new Elsalix.PowerView.PQ.QuantityInfo(Elsalix.PowerView.PQ.QuantityType.Frequency, Elsalix.PowerView.PQ.PhaseType.A)
                };
            return new[] { new ValueMeasurement(values, meas10SInfo) };
        }
    }
}
