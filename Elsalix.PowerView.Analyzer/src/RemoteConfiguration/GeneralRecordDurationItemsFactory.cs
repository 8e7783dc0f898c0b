/*
 * Builds the record duration choices offered for a file version. Newer versions get a calculated
 * list: the allowed durations in seconds are each turned into a labelled combobox item, and a
 * final Manual entry names the longest one. Instrument 1 from firmware 11 uses the Hw5 duration
 * table and structure sizes, and the later instruments use the V2 table and sizes. Any other
 * version gets a fixed list that grows with the integer passed to GetItems and also ends in a
 * Manual entry.
 */
using System.Collections.Generic;
using System.Linq;
using Elsalix.PowerView.Common;
using Elsalix.PowerView.PQ;
using Elsalix.PowerView.Presentation;

namespace Elsalix.PowerView.Analyzer.RemoteConfiguration
{
    internal class GeneralRecordDurationItemsFactory
    {
        private readonly FileVersion _fileVersion;

        public GeneralRecordDurationItemsFactory(FileVersion fileVersion)
        {
            _fileVersion = fileVersion;
        }

        public IRecordItems Get()
        {
            if (_fileVersion.InstrumentId == 1 && _fileVersion.FirmwareId >= 11)
            {
                return new GeneralRecordDurationItemsV2(new RecordDurationCalculator(new AllDurationItemsHw5(), new StructureSizeProviderHw5()), new GeneralRecordDurationItemBuilder());
            }
            // && binds tighter than ||, so this reads as: instrument 2 from firmware 7, instrument
            // 3 from firmware 8, or any firmware of instruments 4 and 5.
            if (_fileVersion.InstrumentId == 2 && _fileVersion.FirmwareId >= 7
                || _fileVersion.InstrumentId == 3 && _fileVersion.FirmwareId >= 8
                || _fileVersion.InstrumentId == 4 || _fileVersion.InstrumentId == 5)
            {
                return new GeneralRecordDurationItemsV2(new RecordDurationCalculator(new AllDurationItemsV2(), new StructureSizeProvider()), new GeneralRecordDurationItemBuilder());
            }

            return new GeneralRecordDurationItems();
        }

        internal class GeneralRecordDurationItemBuilder : IDurationItemBuilder
        {
            public ComboboxItem Build(int intervalDuration)
            {
                // Chooses the label unit from the size in seconds, while the item value stays in
                // seconds. For example, 600 is labelled in minutes, 21600 (under 86400) in hours,
                // and 172800 in days.
                if (intervalDuration < 60 * 60)
                {   
                    return new ComboboxItem($"{TimeSpanUtil.ConvertSecondsToMinutes(intervalDuration)} {Localization.GetUnit(Unit.Minutes)}", intervalDuration);
                }
                if (intervalDuration < 60 * 60 * 24)
                {
                    return new ComboboxItem($"{TimeSpanUtil.ConvertSecondsToHours(intervalDuration)} {Localization.GetUnit(Unit.Hours)}", intervalDuration);
                }

                return new ComboboxItem($"{TimeSpanUtil.ConvertSecondsToDays(intervalDuration)} {Localization.GetUnit(Unit.Days)}", intervalDuration);
            }
        }

        internal interface IDurationItemBuilder
        {
            ComboboxItem Build(int intervalDuration);
        }

        private class GeneralRecordDurationItemsV2 : IRecordItems
        {
            private readonly IRecordDurationCalculator _calculator;
            private readonly IDurationItemBuilder _durationItemBuilder;

            public GeneralRecordDurationItemsV2(IRecordDurationCalculator calculator, IDurationItemBuilder durationItemBuilder)
            {
                _calculator = calculator;
                _durationItemBuilder = durationItemBuilder;
            }

            /// <summary>
            /// Durations arrive in the ascending order of the duration table, so the last built
            /// item is the longest allowed duration.
            /// </summary>
            public IEnumerable<object> GetItems(int interval, ProfileEnum profile)
            {
                var durations = _calculator.GetApplicableDurations(interval, profile);
                var items = durations.Select(element => _durationItemBuilder.Build(element))
                    .Cast<object>()
                    .ToList();

                // The Manual entry has value 0, and its label embeds the text of the last item. If
                // the calculator returns no durations, Last throws InvalidOperationException.
                items.Add(new ComboboxItem($"Manual ({items.Last()})", 0));

                return items;
            }
        }

        private class GeneralRecordDurationItems : IRecordItems
        {
            /// <summary>
            /// The thresholds are separate ifs, not else-ifs, so each one reached adds its items on
            /// top of the earlier ones. For example, value 10 yields 1 h, 6 h, 12 h, 1 d, 2 d, 3 d
            /// and 7 d, then Manual (7 days).
            /// </summary>
            public IEnumerable<object> GetItems(int value, ProfileEnum profile)
            {
                IList<object> result = new List<object>();
                // Below 3 only the three hour entries exist, so the Manual label starts at 12
                // hours.
                var max = $"{12} {Localization.GetUnit(Unit.Hours)}";

                result.Add(new ComboboxItem($"{1} {Localization.GetUnit(Unit.Hours)}", TimeSpanUtil.ConvertHoursToSeconds(1)));
                result.Add(new ComboboxItem($"{6} {Localization.GetUnit(Unit.Hours)}", TimeSpanUtil.ConvertHoursToSeconds(6)));
                result.Add(new ComboboxItem($"{12} {Localization.GetUnit(Unit.Hours)}", TimeSpanUtil.ConvertHoursToSeconds(12)));

                if (value >= 3)
                {
                    result.Add(new ComboboxItem($"{1} {Localization.GetUnit(Unit.Days)}", TimeSpanUtil.ConvertDaysToSeconds(1)));
                    result.Add(new ComboboxItem($"{2} {Localization.GetUnit(Unit.Days)}", TimeSpanUtil.ConvertDaysToSeconds(2)));

                    max = $"{2} {Localization.GetUnit(Unit.Days)}";
                }
                if (value >= 5)
                {
                    result.Add(new ComboboxItem($"{3} {Localization.GetUnit(Unit.Days)}", TimeSpanUtil.ConvertDaysToSeconds(3)));

                    max = $"{3} {Localization.GetUnit(Unit.Days)}";
                }
                if (value >= 10)
                {
                    result.Add(new ComboboxItem($"{7} {Localization.GetUnit(Unit.Days)}", TimeSpanUtil.ConvertDaysToSeconds(7)));

                    max = $"{7} {Localization.GetUnit(Unit.Days)}";
                }
                if (value >= 60)
                {
                    result.Add(new ComboboxItem($"{15} {Localization.GetUnit(Unit.Days)}", TimeSpanUtil.ConvertDaysToSeconds(15)));
                    result.Add(new ComboboxItem($"{30} {Localization.GetUnit(Unit.Days)}", TimeSpanUtil.ConvertDaysToSeconds(30)));

                    max = $"{30} {Localization.GetUnit(Unit.Days)}";
                }
                if (value >= 120)
                {
                    result.Add(new ComboboxItem($"{60} {Localization.GetUnit(Unit.Days)}", TimeSpanUtil.ConvertDaysToSeconds(60)));

                    max = $"{60} {Localization.GetUnit(Unit.Days)}";
                }
                // From 300 up, no further item is added; only the Manual label changes, to more
                // than 60 days.
                if (value >= 300)
                {
                    max = $">{60} {Localization.GetUnit(Unit.Days)}";
                }

                result.Add(new ComboboxItem($"Manual ({max})", 0));

                return result;
            }
        }
    }
}
