/*
 * Builds the tables exported for one record node of the tree. GetExportData appends them to the
 * shared _exportTables list in this order: a properties table, a 10-second frequency table, the
 * measurement table, a harmonics-list table for waveform records, and then the event-like tables.
 * The properties table is conditional, and the frequency table is added from inside
 * GetValueMeasurements only when no filter is active. Measurements pass from the record's channels
 * through SpecificExportCalculator, the filter elements and unit-prefix scaling. They are then
 * blanked for flagged intervals or for interrupt intervals, depending on the two constructor
 * flags, and the list is wrapped in the returned ExportData.
 */
using Itenso.TimePeriod;
using Elsalix.PowerView.Common;
using Elsalix.PowerView.PQ;
using Elsalix.PowerView.Presentation.ClassLocalization;
using Elsalix.PowerView.Presentation.Export;
using Elsalix.PowerView.Presentation.Properties;
using Elsalix.PowerView.Presentation.RecordInfo;
using Elsalix.PowerView.Presentation.TreeModel.ValueMeasurement;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Elsalix.PowerView.Presentation.TreeModel
{
    public class NodeExportBuilder : IExportBuilder
    {
        private readonly DataNode _recordNode;
        /// <summary>
        /// Collects the tables across the whole build; GetValueMeasurements also appends to it, so
        /// the order of the adds is the order of the export.
        /// </summary>
        private readonly IList<IExportTable> _exportTables;
        /// <summary>
        /// When false, intervals flagged in the record are blanked in the exported measurements,
        /// and interrupt blanking is then not applied.
        /// </summary>
        private readonly bool _flagsIncluded;
        /// <summary>
        /// When false, intervals overlapping a record interrupt are blanked, but only when flags
        /// are included.
        /// </summary>
        private readonly bool _globalInterruptsIncluded;

        public NodeExportBuilder(DataNode dataNode, bool flagsIncluded, bool globalInterruptsIncluded)
        {
            _recordNode = dataNode;
            _flagsIncluded = flagsIncluded;
            _globalInterruptsIncluded = globalInterruptsIncluded;
            _exportTables = new List<IExportTable>();
        }

        public IExportData GetExportData(IExportFilter exportFilter)
        {
            // An empty ListOfFilterElements means no filter: every measurement is taken, and
            // 10-second imbalance channels get their own frequency table.
            var filterActive = exportFilter.ListOfFilterElements.Any();
            // The properties table is added when no filter is active or when
            // ShouldExcludeAllButMeasurements.ShouldInclude accepts the filter's Guid; the same
            // test gates the event-like tables at the end.
            if (!filterActive || ShouldExcludeAllButMeasurements.ShouldInclude(exportFilter.Guid))
            {
                _exportTables.Add(
                    new HierarchicalTableExportTable(
                        new RecordInfoTable(_recordNode.DataNodeView.GetRecordInfoData(), false),
                        Resources.ViewNameProperties
                    ));
            }

            if (_recordNode.ContainsMeasurements)
            {
                // Stays empty unless the record is a waveform record holding harmonics-list
                // snapshots; its count decides whether a harmonics table is added.
                var harmonicsList = new List<ValueMeasurement.ValueMeasurement>();
                var valueMeasurements = GetValueMeasurements(
                    filterActive,
                    exportFilter.ListOfFilterElements
                );

                var specificCalculator = new SpecificExportCalculator(exportFilter, valueMeasurements);
                // The calculator's result replaces the list before filter matching and scaling, so
                // the filter elements are matched against what it returns.
                valueMeasurements = specificCalculator.CalculateSpecificData();
                // ToList is needed because FilterValueMeasurements is lazy and the waveform branch
                // below calls FindAll and RemoveAll on a List.
                valueMeasurements = FilterValueMeasurements(
                    exportFilter.ListOfFilterElements,
                    valueMeasurements
                ).ToList();

                if (_recordNode.DataNodeType.IsNodeTypeRecordWf())
                {
                    // Harmonics-list snapshots are moved out of the time-based table and written
                    // later against a harmonic-number axis instead of timestamps.
                    harmonicsList = valueMeasurements.FindAll(meas => meas.QuantityInfo.IsHarmonicsListSnapshot);
                    if (harmonicsList.Count > 0)
                    {
                        valueMeasurements.RemoveAll(meas => meas.QuantityInfo.IsHarmonicsListSnapshot);
                    }
                }

                IList<ValueMeasurement.ValueMeasurement> invalidedMeasurements =
                    new List<ValueMeasurement.ValueMeasurement>();

                var singleRecord = _recordNode.ActualData as PQDataSingleRecord;
                // Interrupts come from the record's multiphase interrupt provider; a null result
                // leaves every entry of the array false.
                var interrupts = ((IRecordMultiphaseEventProvider)
                    new RecordMultiphaseEventsProvider.RecordInterruptsProvider(singleRecord)).GetMultiphase();
                bool[] isInterruptOccured = null;

                if (!_globalInterruptsIncluded)
                {
                    // One entry per timestamp of the record's time axis; an entry becomes true
                    // when the interval ending at that timestamp overlaps any interrupt.
                    isInterruptOccured = new bool[singleRecord.PQTimeAxis.ActualDateTime.Length];

                    // Every timestamp is tested, including the last one, so each interval that
                    // overlaps an interrupt is blanked.
                    for (var dateIndex = 0;
                        dateIndex < singleRecord.PQTimeAxis.ActualDateTime.Length;
                        dateIndex++)
                    {
                        var nextDateTime = singleRecord.PQTimeAxis.ActualDateTime[dateIndex];
                        // Each timestamp closes an interval, and the first one has no predecessor,
                        // so its start is derived from the interval duration in seconds: duration
                        // 600 and first stamp 10:10:00 give 10:00:00–10:10:00.
                        var previousDateTime =
                            nextDateTime.AddSeconds(-singleRecord.PQRecordProperties.ActualSettingsUsed.IntervalDuration);

                        if (dateIndex != 0)
                        {
                            // Later intervals start at the previous timestamp, so a gap in the
                            // axis widens the tested interval instead of being skipped.
                            previousDateTime = singleRecord.PQTimeAxis.ActualDateTime[dateIndex - 1];
                        }

                        var dateInterval = new TimeRange(previousDateTime, nextDateTime, false);

                        if (interrupts != null)
                            foreach (var interrupt in interrupts)
                            {
                                var interruptInterval =
                                    new TimeRange(interrupt.StartTime, interrupt.EndTime, false);
                                // There is no break after a hit, so the remaining interrupts are
                                // still tested, but the entry only ever goes from false to true.
                                if (dateInterval.IntersectsWith(interruptInterval))
                                {
                                    isInterruptOccured[dateIndex] = true;
                                }
                            }
                    }
                }

                foreach (var measurement in valueMeasurements)
                {
                    // Blanking is done on a new ValueMeasurement built from the filtered one, and
                    // only these instances go into the measurement table.
                    var m = new ValueMeasurement.ValueMeasurement(measurement, true);
                    // Flag blanking and interrupt blanking are exclusive: with flags excluded,
                    // only flagged intervals are nulled, and isInterruptOccured is not used even
                    // when it was computed.
                    if (!_flagsIncluded)
                    {
                        m.NullifyFlaggedIntervals();
                    }
                    else if (!_globalInterruptsIncluded)
                    {
                        m.NullifyIntervals(isInterruptOccured);
                    }

                    invalidedMeasurements.Add(m);
                }

                // The time column comes from the node view's TimeData, not from the measurements.
                var timeMeasurement = _recordNode.DataNodeView.TimeData;

                _exportTables.Add(
                    new PQMeasurementsExportTable(
                        timeMeasurement,
                        exportFilter.IsDateTimeSplit,
                        invalidedMeasurements
                    )
                );

                if (harmonicsList.Count > 0)
                {
                    // The harmonics axis runs from 0 to length − 1 and is taken from the first
                    // snapshot only; for example, 51 values give harmonic numbers 0 through 50.
                    var length = harmonicsList[0].DefaultData.Length;
                    _exportTables.Add(
                        new PQMeasurementsExportTable<int>(
                            new IntRange(0, length - 1),
                            harmonicsList,
                            Resources.XAxisHarmonics,
                            Resources.HarmNo
                        ));
                }
            }

            // Each Add method below skips its table when the node view returns null; AddEvents,
            // AddRvc, AddSignallingEvents and AddAlarms also skip an empty list.
            if (!filterActive || ShouldExcludeAllButMeasurements.ShouldInclude(exportFilter.Guid))
            {
                AddEvents();
                AddRvc();
                AddSignallingEvents();
                AddAlarms();
                AddInitialRecordSettings();
                AddSystemEvents();
            }

            return new ExportData(_exportTables);
        }

        /// <summary>
        /// Wraps every measurement of every channel with its flags, except 10-second imbalance
        /// channels, which never reach the list: with no filter they are written straight into
        /// _exportTables as a frequency table, and with a filter they are dropped.
        /// </summary>
        private List<ValueMeasurement.ValueMeasurement> GetValueMeasurements(bool filterActive,
            ICollection<FilterElement> elements)
        {
            var valueMeasurements = new List<ValueMeasurement.ValueMeasurement>();
            var dataNodeRecord = _recordNode.ActualData as PQDataSingleRecord;
            foreach (var ch in dataNodeRecord.PQRecord.PQChannels)
            {
                if (ch.QuantityInfo.QuantityType == QuantityType.UImb10s && !filterActive)
                {
                    var meas = Get10SValues(ch);
                    var timeAxis = F10SAxisGenerator(ch);
                    _exportTables.Add(new PQMeasurementsExportTable<DateTime>(timeAxis, meas, Resources.UTCTime,
                        Resources.Freq10s));
                }
                else if (ch.QuantityInfo.QuantityType != QuantityType.UImb10s)
                {
                    foreach (var m in ch.PQMeasurements)
                    {
                        ValueMeasurement.ValueMeasurement val = null;
                        // With a single filter element of undefined quantity type only average
                        // intervals are allowed; a channel that has no average intervals falls
                        // back to its aggregated intervals.
                        if (filterActive && elements.Count == 1)
                        {
                            // elements.Count is 1 here, so First is the only element.
                            var firstEle = elements.First();
                            if (firstEle.QuantityType == QuantityType.None &&
                                firstEle.IntervalType != BasicIntervalType.Avg)
                            {
                                throw new NotSupportedException(
                                    "Quantity type not defined and only one element in structure, only supported for avg interval");
                            }

                            // When the channel has no average measurement at all, Agr replaces
                            // whatever interval type the element asks for.
                            var searched = firstEle.IntervalType;
                            if (!ch.PQMeasurements.Any(x => x.IntervalType.IsAvg()))
                            {
                                searched = BasicIntervalType.Agr;
                            }

                            // Only measurements with a matching basic interval type are kept; the
                            // others leave val null and are skipped below.
                            if (m.IntervalType.GetBasicType() == searched)
                            {
                                val = new ValueMeasurement.ValueMeasurement(m,
                                    ch.ParentRecord.ParentPQDataSingleRecord.FlagsProvider.GetFlags(m.QuantityInfo));
                            }
                        }
                        else
                        {
                            val = new ValueMeasurement.ValueMeasurement(m,
                                ch.ParentRecord.ParentPQDataSingleRecord.FlagsProvider.GetFlags(m.QuantityInfo));
                        }

                        if (val != null)
                        {
                            valueMeasurements.Add(val);
                        }
                    }
                }
            }

            return valueMeasurements;
        }

        /// <summary>
        /// Matches the measurements against the filter elements, or keeps them all when there are
        /// none, and then scales each one by its unit prefix.
        /// </summary>
        private static IEnumerable<ValueMeasurement.ValueMeasurement> FilterValueMeasurements(
            ICollection<FilterElement> elements,
            List<ValueMeasurement.ValueMeasurement> valueMeasurements)
        {
            return (
                    elements.Count == 0
                        ? valueMeasurements
                        : GetFilteredElements(elements, valueMeasurements)
                )
                .Select(ScaleByUnitPrefix);
        }

        private static IEnumerable<ValueMeasurement.ValueMeasurement> GetFilteredElements(
            ICollection<FilterElement> elements,
            List<ValueMeasurement.ValueMeasurement> valueMeasurements)
        {
            // A lone element without a quantity type passes everything through, because
            // GetValueMeasurements has already narrowed the list to one interval type; it must
            // name Avg, the same rule that method enforces.
            if (elements.Count == 1 && elements.First().QuantityType == QuantityType.None)
            {
                var element = elements.First();
                if (element.IntervalType != BasicIntervalType.Avg)
                {
                    throw new NotSupportedException(
                        "Quantity type not defined and only one element in structure, only supported for avg interval");
                }

                foreach (var m in valueMeasurements)
                {
                    yield return m;
                }

                yield break;
            }

            // Output order follows the elements, and the break makes each element yield at most
            // its first matching measurement; a measurement that matches two elements is yielded
            // twice.
            foreach (var element in elements)
            {
                foreach (var measurement in valueMeasurements)
                {
                    // An element with Unit.None accepts any unit. An RapidVoltageChange element
                    // accepts any RapidVoltageChange measurement, whatever its interval, harmonic,
                    // phase or unit.
                    if (!(measurement.IntervalType.GetBasicType() == element.IntervalType &&
                          measurement.QuantityInfo.HarmonicNumber == element.HarmNo &&
                          measurement.QuantityInfo.QuantityType == element.QuantityType &&
                          measurement.QuantityInfo.PhaseNumber == element.PhaseNo &&
                          measurement.QuantityInfo.PhaseType == element.PhaseType &&
                          (measurement.UnitInfo.Unit == element.Unit ||
                           element.Unit == Unit.None))
                        && !(element.QuantityType == QuantityType.RapidVoltageChange
                             && measurement.QuantityInfo.QuantityType ==
                             QuantityType.RapidVoltageChange)
                    )
                    {
                        continue;
                    }

                    yield return measurement;

                    break;
                }
            }
        }

        private void AddRvc()
        {
            var rvcEventList = _recordNode.DataNodeView.GetRvcEventList();
            if (rvcEventList != null && rvcEventList.Count > 0)
            {
                _exportTables.Add(new DataGridInfoExportTable<LocalizedPQRvc>(rvcEventList,
                    Localization.GetString("RvcEventsGroup")));
            }
        }

        private void AddEvents()
        {
            var eventList = _recordNode.DataNodeView.GetEventList();
            if (eventList != null && eventList.Count > 0)
            {
                _exportTables.Add(new DataGridInfoExportTable<LocalizedPQEvent>(eventList,
                    Localization.GetString("ExportTableEvents")));
            }
        }

        /// <summary>
        /// Adds the system alarm list under the SystemAlarmsGroup heading; only a null list is
        /// skipped, so an empty list still yields a table.
        /// </summary>
        private void AddInitialRecordSettings()
        {
            var systemAlarmList = _recordNode.DataNodeView.GetSystemAlarmList();
            if (systemAlarmList != null)
            {
                _exportTables.Add(new DataGridInfoExportTable<LocalizedPQSystemAlarm>(systemAlarmList,
                    Localization.GetString("SystemAlarmsGroup")));
            }
        }

        /// <summary>
        /// Adds the instrument's starting conditions; as above, only a null list is skipped.
        /// </summary>
        private void AddSystemEvents()
        {
            var systemAlarmInfoList = _recordNode.DataNodeView.GetInstrumentSystemAlarmInfo();
            if (systemAlarmInfoList != null)
            {
                _exportTables.Add(new DataGridInfoExportTable<LocalizedStartingCondition>(systemAlarmInfoList,
                    Localization.GetString("RecordStartingConditions")));
            }
        }

        private void AddSignallingEvents()
        {
            var signallingEventList = _recordNode.DataNodeView.GetSignallingEventList();
            if (signallingEventList != null && signallingEventList.Count > 0)
            {
                _exportTables.Add(new DataGridInfoExportTable<LocalizedPQSignallingEvent>(signallingEventList,
                    Localization.GetString("ExportTableSignallingEvents")));
            }
        }

        private void AddAlarms()
        {
            var alarmList = _recordNode.DataNodeView.GetAlarmList();
            if (alarmList != null && alarmList.Count > 0)
            {
                _exportTables.Add(new DataGridInfoExportTable<LocalizedPQAlarm>(alarmList,
                    Localization.GetString("ExportTableAlarms")));
            }
        }

        private static ValueMeasurement.ValueMeasurement ScaleByUnitPrefix(
            ValueMeasurement.ValueMeasurement element)
        {
            // The ratio comes from the unit prefix and multiplies every entry of Array of a new
            // ValueMeasurement built from the element; UnitInfo is not touched here.
            var ratio = (float) PQConversion.GetRatioFromUnitPrefix(element.UnitInfo.UnitPrefix);
            var valueMeasurement = new ValueMeasurement.ValueMeasurement(element, true);
            for (var i = 0; i < valueMeasurement.Array.Length; i++)
            {
                valueMeasurement.Array[i] *= ratio;
            }

            return valueMeasurement;
        }

        private static IEnumerable<DateTime> F10SAxisGenerator(PQChannel channel)
        {
            var pqParent = channel.ParentRecord.ParentPQDataSingleRecord;
            // The axis length follows the channel's first measurement, and the first stamp is 10 s
            // after the record start: start 12:00:00 with 3 values gives 12:00:10, 12:00:20 and
            // 12:00:30.
            var length = channel.PQMeasurements[0].AsArray.Length;
            var axis = new DateTime[length];
            var axisStart = pqParent.PQRecordProperties.ActualStartTime.AddSeconds(10);
            for (var i = 0; i < length; i++)
            {
                axis[i] = axisStart.AddSeconds(10 * i);
            }

            return axis;
        }

        private IEnumerable<ValueMeasurement.ValueMeasurement> Get10SValues(PQChannel channel)
        {
            // Only the channel's first measurement is exported, relabelled as a frequency in hertz
            // with undefined phase, while its flags are still looked up by the channel's own
            // quantity info.
            var data = channel.PQMeasurements[0].AsArray;
            var info = new ValueMeasurement.ValueMeasurement.MeasurementDetailedInfo
            {
                UnitInfo = new UnitInfo(Unit.Hertz),
                QuantityInfo = new QuantityInfo(
                    QuantityType.Frequency,
                    PhaseType.Undefined
                )
            };

            return new[]
            {
                new ValueMeasurement.ValueMeasurement(data,
                    channel.ParentRecord.ParentPQDataSingleRecord.FlagsProvider.GetFlags(channel.QuantityInfo),
                    info)
            };
        }
    }
}
