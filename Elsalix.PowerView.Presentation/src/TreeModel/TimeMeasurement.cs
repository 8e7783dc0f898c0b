/*
 * Represents a record's time axis as DateTime values, built either from given timestamps or, for
 * equally spaced axes, from a start time and a snapshot length. Derived views are cached lazily:
 * actual timestamps, offsets from the start time as fractions in milliseconds or microseconds, OLE
 * date values and formatted strings. RebuildCache fills the timestamps, and InvalidateCache clears
 * every cache. Min and Max read the initial timestamps directly, not the caches. Lookups convert
 * between timestamps and fractions, and MedianIntervalDuration gives a typical spacing with a
 * tolerance factor applied.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using Elsalix.PowerView.Common;
using Elsalix.PowerView.PQ;

namespace Elsalix.PowerView.Presentation.TreeModel
{
    public class TimeMeasurement : Measurement<DateTime>
    {
        /// <summary>
        /// Timestamps as supplied; for actual-value axes, RebuildCache uses this array as the
        /// cached values.
        /// </summary>
        private readonly DateTime[] _initialArray;
        private readonly bool _displayAsFractions;

        public double MedianIntervalDuration { get; }

        /// <summary>
        /// For actual-value axes, MedianIntervalDuration is the configured interval times the 1.3
        /// tolerance when record properties exist, and an estimate from the timestamps when they do
        /// not. Other representations use the configured interval without tolerance, which requires
        /// ParentRecord and its properties. The start time is the first timestamp, or the record's
        /// actual start time when there are no timestamps.
        /// </summary>
        public TimeMeasurement(PQTimeAxis pqTime) : this()
        {
            if (pqTime == null)
                throw new NullReferenceException("TimeAxis can not be null");

            _initialArray = pqTime.ActualDateTime;
            if (pqTime.Representation == Representation.ActualValues)
            {
                if (pqTime.ParentRecord?.PQRecordProperties != null)
                {
                    MedianIntervalDuration = GetIntervalDurationTolerance( pqTime.ParentRecord.PQRecordProperties.ActualSettingsUsed.IntervalDuration);
                }
                else
                {
                    MedianIntervalDuration = GetEstimatedIntervalDuration(_initialArray);
                }
            }
            else
            {
                MedianIntervalDuration = pqTime.ParentRecord.PQRecordProperties.ActualSettingsUsed.IntervalDuration;
            }
            _snapshotLengthMs = pqTime.SnapshotLengthMs;
            _numberOfSamples = pqTime.NumberOfSamples;
            // Waveform snapshot and triggered records mark the axis for display as fractions.
            _displayAsFractions = pqTime.ParentRecord != null && (pqTime.ParentRecord.IsRecordWaveformSnapshot || pqTime.ParentRecord.IsRecordTriggered);
            _nativeRepresentation = pqTime.Representation;
            if (_initialArray != null && _initialArray.Length > 0)
            {
                _startTime = _initialArray[0];
            }
            else
            {
                _startTime = pqTime.ParentRecord.PQRecordProperties.ActualStartTime;
            }
            _quantityInfo = new QuantityInfo(pqTime.QuantityType, PhaseType.Undefined);
            _unitInfo = new UnitInfo(pqTime.Unit, pqTime.UnitPrefix);
        }

        private readonly ArrayIndexFinder _arrayIndexFinder = new ArrayIndexFinder();

        /// <summary>
        /// Every public constructor chains to this one, so _defaultData is set before any other
        /// initialisation.
        /// </summary>
        private TimeMeasurement()
        {
            _defaultData = new DefaultGenericIndexer<DateTime, DateTime>(this);
        }

        /// <summary>
        /// When displayAsFractions is set, the unit comes from the first gap: under 50 microseconds
        /// gives microseconds, otherwise milliseconds, so at least two timestamps are needed.
        /// Otherwise the unit is a time string. The snapshot length is the span from first to last
        /// timestamp, in milliseconds.
        /// </summary>
        public TimeMeasurement(DateTime[] timeArray, DateTime startTime, bool displayAsFractions) : this()
        {
            _initialArray = timeArray;
            MedianIntervalDuration = GetEstimatedIntervalDuration(timeArray);
            _displayAsFractions = displayAsFractions;
            _nativeRepresentation = Representation.ActualValues;
            _numberOfSamples = timeArray.Length;
            _quantityInfo = new QuantityInfo(QuantityType.DateTime, PhaseType.Undefined);
            _startTime = startTime;

            if (displayAsFractions)
            {
                if ((_initialArray[1] - _initialArray[0]).TotalMicroSeconds() < 50)
                {
                    _unitInfo = new UnitInfo(Unit.Seconds, UnitPrefix.Micro);
                }
                else
                {
                    _unitInfo = new UnitInfo(Unit.Seconds, UnitPrefix.Milli);
                }
            }
            else
            {
                _unitInfo = new UnitInfo(Unit.TimeString);
            }
            if (timeArray.Length > 0)
            {
                _snapshotLengthMs = (timeArray[timeArray.Length - 1] - timeArray[0]).TotalMilliseconds;
            }
        }

        /// <summary>
        /// Uses the first timestamp as the start time, so the array must not be empty.
        /// </summary>
        public TimeMeasurement(DateTime[] timeArray, bool displayAsFractions) : this(timeArray, timeArray[0], displayAsFractions)
        {
           
        }

        /// <summary>
        /// Fewer than two timestamps give 0, and exactly two give their gap in seconds with no
        /// tolerance. Up to 50 timestamps use every gap; more use 50 gaps at random positions, so
        /// results can vary between calls. The sorted gaps are read two thirds of the way up and
        /// multiplied by 1.3. Timestamps at 0, 1, 2 and 4 s give gaps [1, 1, 2], index 3 * 2 / 3 =
        /// 2, so 2 s becomes 2.6 s.
        /// </summary>
        public static double GetEstimatedIntervalDuration(DateTime[] timeArray)
        {
            if (timeArray.Length <= 1)
            {
                return 0;
            }
            else if (timeArray.Length <= 2)
            {
                return (timeArray[1] - timeArray[0]).TotalSeconds;
            }

            double[] sorted;
            if (timeArray.Length > 50)
            {
                sorted = new double[50];
                for (int i = 0; i < 50; i++)
                {
                    int curPos = StaticRandom.Next(timeArray.Length - 1);

                    sorted[i] = (timeArray[curPos + 1] - timeArray[curPos]).TotalSeconds;
                }
            }
            else
            {
                sorted = new double[timeArray.Length - 1];
                for (int i = 0; i < timeArray.Length - 1; i++)
                {
                    sorted[i] = (timeArray[i + 1] - timeArray[i]).TotalSeconds;
                }
            }
            Introsort.Sort(sorted);
            return GetIntervalDurationTolerance(sorted[sorted.Length * 2 / 3]);
        }

        /// <summary>
        /// Builds the cache on first read; the value returned is the field that RebuildCache sets,
        /// not RebuildCache's return value.
        /// </summary>
        public override IList Data
        {
            get
            {
                if (_dateTimeActualValues == null)
                {
                    RebuildCache();
                }
                return _dateTimeActualValues;
            }
        }

        public DateTime[] ActualDateTime
        {
            get
            {
                if (_dateTimeActualValues == null)
                {
                    RebuildCache();
                }
                return _dateTimeActualValues;
            }
        }

        public override MeasurementIndexer<DateTime, DateTime> DefaultData { get{ return _defaultData; } }

        /// <summary>
        /// Actual values must be built first because GetFractions returns an empty array for
        /// actual-value axes whose cache is still null.
        /// </summary>
        public double[] AsIntervalsInFractions
        {
            get
            {
                if (_dateTimeFractions == null)
                {
                    if (_dateTimeActualValues == null)
                    {
                        RebuildCache();
                    }

                    _dateTimeFractions = GetFractions();
                }
                return _dateTimeFractions;
            }
        }

        /// <summary>
        /// Only the actual-values branch of RebuildCache fills this array, and only when
        /// InsertDummyValueIfIntervalTimeSpanTooLong is set; otherwise this property can return
        /// null.
        /// </summary>
        public double[] AsOLEDateTimeArray
        {
            get
            {
                if (_oleDateTimeArray == null)
                {
                    RebuildCache();
                }
                return _oleDateTimeArray;
            }
        }

        /// <summary>
        /// Drops every derived view, including formatted strings, so the next read of each property
        /// rebuilds it from the initial data.
        /// </summary>
        public override void InvalidateCache()
        {
            base.InvalidateCache();
            _dateTimeActualValues = null;
            _dateTimeFractions = null;
            _oleDateTimeArray = null;
            _formattedData = null;
            _alternateDataFormat = null;
        }

        /// <summary>
        /// Actual-value axes give each timestamp's offset from _startTime, in microseconds when the
        /// unit prefix is Micro and in milliseconds otherwise. Equally spaced axes give i times the
        /// snapshot length over the sample count, always in milliseconds: 1000 ms over 4 samples
        /// gives 0, 250, 500 and 750.
        /// </summary>
        private double[] GetFractions()
        {
            var fractions = new double[0];
            if (_nativeRepresentation == Representation.ActualValues)
            {
                if (_dateTimeActualValues == null)
                {
                    return fractions;
                }
                fractions = new double[_dateTimeActualValues.Length];
                DateTime start = _startTime;

                for (int i = 0; i < _dateTimeActualValues.Length; i++)
                {
                    if (_unitInfo.UnitPrefix == UnitPrefix.Micro)
                        fractions[i] = (_dateTimeActualValues[i] - start).TotalMicroSeconds();
                    else
                        fractions[i] = (_dateTimeActualValues[i] - start).TotalMilliseconds;
                }
            }
            else
            {
                fractions = new double[_numberOfSamples];
                double interval = _snapshotLengthMs / _numberOfSamples;

                // interval between consecutive records
                for (int i = 0; i < _numberOfSamples; i++)
                {
                    fractions[i] = i * interval;
                }
            }

            return fractions;
        }

        private readonly DefaultGenericIndexer<DateTime, DateTime> _defaultData;

        /// <summary>
        /// Inclusive range check between the first and last cached timestamps; an empty or missing
        /// axis contains nothing.
        /// </summary>
        public bool Contains(DateTime dateTime)
        {
            var arr = ActualDateTime;
            if (arr == null || arr.Length < 1)
            {
                return false;
            }
            return dateTime >= arr[0] && dateTime <= arr.LastOrDefault();
        }

        public int FindFirstLowerIndex(DateTime dateTime)
        {
            return _arrayIndexFinder.GetLowerIndex(ActualDateTime, dateTime);
        }

        /// <summary>
        /// The fraction must be in the same unit as AsIntervalsInFractions, milliseconds or
        /// microseconds depending on the axis.
        /// </summary>
        public int FindFirstLowerIndex(double fraction)
        {
            return _arrayIndexFinder.GetLowerIndex(AsIntervalsInFractions, fraction);
        }

        /// <summary>
        /// Clamps to the first or last fraction outside the axis. Inside it, interpolates linearly
        /// by time position across the whole span rather than from neighbouring samples. With
        /// timestamps from 10:00:00 to 10:00:10 and fractions from 0 to 10000 ms, 10:00:02.5 gives
        /// 2500 / 10000 * 10000 + 0 = 2500.
        /// </summary>
        public double ToFraction(DateTime dateTime)
        {
            var arr = ActualDateTime;
            if (arr == null || arr.Length < 1)
            {
                return 0d;
            }

            var min = arr.FirstOrDefault();
            var max = arr.LastOrDefault();

            if (dateTime <= min)
            {
                return AsIntervalsInFractions[0];
            }

            if (dateTime >= max)
            {
                return AsIntervalsInFractions.LastOrDefault();
            }

            var ms = (max - min).TotalMilliseconds;

            return ((dateTime - min).TotalMilliseconds / ms) * (AsIntervalsInFractions.LastOrDefault() - AsIntervalsInFractions.FirstOrDefault()) + AsIntervalsInFractions.FirstOrDefault();
        }

        /// <summary>
        /// For actual values, the cache is the initial array. For equally spaced axes, each
        /// timestamp is the start time plus its millisecond fraction times 10000 ticks, so 250 ms
        /// adds 2,500,000 ticks. A missing or empty initial array returns null after setting the
        /// field.
        /// </summary>
        protected override DateTime[] RebuildCache()
        {
            switch (_nativeRepresentation)
            {
                case Representation.ActualValues:
                    {
                        _dateTimeActualValues = _initialArray;

                        if (_dateTimeActualValues == null || _dateTimeActualValues.Length == 0)
                        {
                            return null;
                        }

                        // Copies every timestamp unchanged into a new list, fills the OLE date
                        // array from it and returns the copy; the cached field keeps pointing at
                        // the initial array.
                        if (PresentationOptions.ProcessingOptions.InsertDummyValueIfIntervalTimeSpanTooLong)
                        {
                            int length = _dateTimeActualValues.Length;

                            List<DateTime> actualDateTimeValues = new List<DateTime>
                            {
                                _dateTimeActualValues[0]
                            };
                            for (int i = 1; i < length; ++i)
                            {
                                actualDateTimeValues.Add(_dateTimeActualValues[i]);
                            }

                            _oleDateTimeArray = new double[actualDateTimeValues.Count];
                            for (int i = 0; i < actualDateTimeValues.Count; i++)
                            {
                                _oleDateTimeArray[i] = actualDateTimeValues[i].ToOADatePrecise();
                            }

                            return actualDateTimeValues.ToArray();
                        }
                    }
                    break;
                case Representation.EquallySpacedArray:
                    {
                        _dateTimeFractions = GetFractions();
                        _dateTimeActualValues = new DateTime[_numberOfSamples];
                        for (var i = 0; i < _numberOfSamples; i++)
                        {
                            _dateTimeActualValues[i] = _startTime.AddTicks((long)(_dateTimeFractions[i] * 10000));
                        }
                    }
                    break;
            }
            return _dateTimeActualValues;
        }



        public override QuantityInfo QuantityInfo => _quantityInfo;
        public override UnitInfo UnitInfo => _unitInfo;
        public override IntervalType IntervalType => IntervalType.Undefined;
        /// <summary>
        /// With no timestamps, Min is DateTime.MaxValue and Max is DateTime.MinValue, an inverted
        /// range.
        /// </summary>
        public override DateTime Min
        {
            get
            {
                if (_initialArray != null && _initialArray.Length > 0)
                {
                    return _initialArray[0];
                }
                return DateTime.MaxValue;
            }
        }
        public override DateTime Max
        {
            get
            {
                if (_initialArray != null && _initialArray.Length > 0)
                {
                    return _initialArray[_initialArray.Length - 1];
                }
                return DateTime.MinValue;
            }
        }

        /// <summary>
        /// Reads the cache through ActualDateTime, which builds it when it is not built yet.
        /// </summary>
        public override int NumberOfSamples => ActualDateTime.Length;

        private readonly double _snapshotLengthMs;
        private readonly DateTime _startTime;
        private readonly int _numberOfSamples;
        private readonly QuantityInfo _quantityInfo;
        private readonly UnitInfo _unitInfo;
        private DateTime[] _dateTimeActualValues;
        public readonly Representation _nativeRepresentation;
        private double[] _dateTimeFractions;
        private double[] _oleDateTimeArray;

        public bool ShouldDisplayFractions
        {
            get
            {
                return _displayAsFractions;
            }
        }

        private string _alternateDataFormat;
        private string[] _formattedData;

        public override string RecordName => throw new Exception("RecordName is not implemented for time values.");

        public override string SiteName => throw new Exception("SiteName is not implemented for time values.");

        /// <summary>
        /// Cached for one format string and rebuilt when the format changes or the cache is
        /// cleared. The format gets the timestamp as {0}, its index as {1} and its fraction as {2},
        /// so "{1}: {0:HH:mm:ss}" numbers each clock time.
        /// </summary>
        public string[] GetFormattedData(string format)
        {
            if (_formattedData == null || _alternateDataFormat != format)
            {
                _alternateDataFormat = format;
                var raw = Data as DateTime[];
                var frac = AsIntervalsInFractions;

                if (frac == null)
                {
                    frac = new double[raw.Length];
                }

                if (raw != null)
                {
                    _formattedData = new string[raw.Length];
                    for (var i = 0; i < raw.Length; i++)
                    {
                    _formattedData[i] = string.Format(format, raw[i], i, frac[i]);
                    }
                }
            }
            return _formattedData;
        }

        /// <summary>
        /// Applies a 30% margin: a 10 s interval becomes 13 s.
        /// </summary>
        internal static double GetIntervalDurationTolerance(double p)
        {
            return p * 1.3;
        }
    }
}
