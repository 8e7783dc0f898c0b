/*
 * Collects a record's information as an ordered list of named groups of name and value items for
 * display. Name and CustomDescription read and write straight through to the wrapped
 * PQRecordProperties. The details text is computed once, when the object is built. The static
 * helpers look up localized captions by prefixing an id with "InfoGroup" or "InfoItem", and they
 * format thresholds and inrush levels as a percentage of a nominal value. From hands the whole
 * build to a builder chosen by RecordInfoBuilderFactory for the given record.
 */
using System;
using System.Collections.Generic;
using System.Globalization;

using Elsalix.PowerView.PQ;
using Elsalix.PowerView.Presentation.V3;
using Elsalix.PowerView.Presentation.RecordInfo.Interfaces;

namespace Elsalix.PowerView.Presentation.RecordInfo
{
    /// <summary>
    /// This class is used to create a record information in a desired layout
    /// </summary>
    public class RecordInfo : IRecordInfo
    {
        /// <summary>
        /// Groups are yielded lazily from the backing list in the order they were added, so each
        /// enumeration reflects any later Add calls. Callers never get the list itself.
        /// </summary>
        public IEnumerable<IInfoGroup> InfoGroups
        {
            get
            {
                foreach (var group in _propertyList)
                {
                    yield return group;
                }
            }
        }
        private readonly List<InfoGroup> _propertyList = new List<InfoGroup>();
        private readonly PQRecordProperties _props;
        public string Name
        {
            get { return _props.Name; }
            set { _props.Name = value; }
        }
        public string Details => _details;
        public string CustomDescription
        {
            get { return _props.Description; }
            set { _props.Description = value; }
        }
        private readonly string _details;

        public RecordInfo(PQRecordProperties props)
        {
            _props = props;
            // Computed here once, so later changes to the properties' Name or Description do not
            // update Details.
            _details = Localization.GetRecordDetails(props, false);
        }
        public void Add(InfoGroup group)
        {
            _propertyList.Add(group);
        }

        public static RecordInfo From(PQDataSingleRecord rec)
        {
            RecordInfoBuilderFactory factory = new RecordInfoBuilderFactory();
            var builder = factory.Create(rec);
            return builder.Build();
        }

        public static string GetAdvancedProperties(PQRecordProperties pqProps, string valueKey, Unit unit)
        {
            // The text is parsed with the invariant culture, so "1.5" reads the same under any UI
            // locale. If parsing fails, TryParse leaves the value at 0, and the result is a
            // formatted zero rather than an error.
            var strValue = pqProps.AdvancedProperties[valueKey];
            var dblResult = 0.0;
            double.TryParse(strValue, NumberStyles.Float, CultureInfo.InvariantCulture, out dblResult);
            var formattedValue = Localization.GetValueWithUnit(dblResult, unit);
            return formattedValue;
        }

        public static InfoItem CreateInrushLevelInfo(string itemName, double nominal, double percentage, Unit unit)
        {
            // Shows the percentage, the nominal value and their product, for example 150 percent
            // of a nominal 10 gives 15. The nominal and the product use the scaled formatter,
            // while the percentage uses the plain one.
            var prettyPetty = $"{Localization.GetValueWithUnit(percentage, Unit.Percent)} x {Localization.GetValueWithUnitScaled(nominal, unit)} = {Localization.GetValueWithUnitScaled(percentage * nominal / 100.0, unit)}";
            return CreateItem(itemName, prettyPetty);
        }

        // Some formatters
        public static InfoGroup CreateGroup(string localizedId)
        {
            // The id is appended to "InfoGroup" to form the localization key, so "RecProp" looks
            // up "InfoGroupRecProp".
            return new InfoGroup(Localization.GetString("InfoGroup" + localizedId));
        }

        public static InfoItem CreateItem(string localizedId, string actualContents, bool isClampDesc = false)
        {
            return new InfoItem(Localization.GetString("InfoItem" + localizedId), actualContents, isClampDesc);
        }

        /// <summary>
        /// The nominal value is rescaled to the threshold's absolute level. For example, 10 percent
        /// of 230 shows as 10 percent followed by 23 in parentheses.
        /// </summary>
        public static string FormatThreshold(double percent, double nominal, Unit unit)
        {
            nominal = percent * nominal / 100.0;
            return Localization.GetValueWithUnit(percent, Unit.Percent) + " (" + Localization.GetValueWithUnit(nominal, unit) + ")";
        }

        public static InfoGroup CreateRecordPropertiesGroup(PQDataSingleRecord rec)
        {
            var props = rec.PQRecordProperties;
            var info = CreateGroup("RecProp");
            info.Add(CreateItem("RecPropStartTime", Localization.GetLongDateTimeWithMs(props.ActualStartTime)));
            info.Add(CreateItem("RecPropStopTime", Localization.GetLongDateTimeWithMs(props.ActualStopTime)));
            

            // Waveform snapshot, transient and fast waveform records report a snapshot length from
            // the time axis. All other records report a logging duration.
            if (rec.IsRecordWaveformSnapshot || rec.IsRecordTransient || rec.IsRecordFastWaveform)
            {
                info.Add(CreateItem("RecPropSnapshotLen", Localization.GetDurationSnapshot(rec.PQTimeAxis.SnapshotLengthMs, rec.PQTimeAxis.NumberOfSamples)));
            }
            else
            {
                // The row is omitted when there are no intervals. Otherwise the duration is the
                // interval count times the interval length in seconds, for example 144 × 600 s =
                // 86,400 s, which is one day.
                if (props.NumberOfIntervals > 0)
                {
                    info.Add(CreateItem("RecPropDuration", Localization.GetDurationLogging(TimeSpan.FromSeconds(props.NumberOfIntervals * props.ActualSettingsUsed.IntervalDuration), (ulong)props.NumberOfIntervals, TimeSpan.FromSeconds(props.ActualSettingsUsed.IntervalDuration))));
                }
            }
            // The stop cause is always the last item in the group.
            info.Add(CreateItem("RecPropStopCause", Localization.GetRecordStopCause(props.StopCause)));

            return info;
        }
    }
}
