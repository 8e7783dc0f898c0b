using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using Elsalix.PowerView.Common;
using Elsalix.PowerView.PQ;

namespace Elsalix.PowerView.Presentation
{
    /// <summary>
    /// Represents the <see cref="PQTimeAxis"/> quantity
    /// </summary>
    public class TimeMeasurement : Measurement<DateTime>
    {
        /// <summary>
        /// Kept as given and never replaced; Min, Max and the gap-filling pass read it, while the
        /// caches below are rebuilt from it.
        /// </summary>
        private readonly DateTime[] _initialArray;
        private readonly bool _displayAsFractions;
        private readonly Representation _nativeRepresentation;
        private readonly double _snapshotLengthMs;
        private readonly DateTime _startTime;
        private readonly int _numberOfSamples;

        private readonly QuantityInfo _quantityInfo;
        private readonly UnitInfo _unitInfo;

        /// <summary>
        /// Lazy cache filled by RebuildCache; null means not built yet, and InvalidateCache resets
        /// it to null.
        /// </summary>
        private DateTime[] _dateTimeActualValues;

        private readonly DefaultGenericIndexer<DateTime,DateTime> _defaultData;

        private double[] _dateTimeFractions;

        private double[] _oleDateTimeArray;

        private string _alternateDataFormat;
        private string[] _formattedData;

        /// <summary>
        /// This value is the actual time interval, of the data logging settings, for which the <see cref="TimeMeasurement"/> is logged. Note that
        /// due to possible synchronization errors it might be distorted. This value correlates with the <see cref="PQRecordProperties.ActualSettingsUsed"/>.
        /// </summary>
        public double MedianIntervalDuration { get; }

        /// <summary>
        /// Creates an instance of a <see cref="TimeMeasurement"/>.
        /// </summary>
        /// <param name="pqTime">The underlying instance of a <see cref="PQTimeAxis"/> descendant.</param>
        public TimeMeasurement(PQTimeAxis pqTime)
            : this()
        {
            // A null time axis is rejected up front, because every branch below dereferences
            // pqTime and its ParentRecord.
            if (pqTime == null)
            {
                throw new NullReferenceException("TimeAxis can not be null");
            }

            _initialArray = pqTime.ActualDateTime;

            // There can be no settings for a AnyTrendingRecord PQ Record (maybe in the future, for mixed types of average thresholders).
            if (pqTime.Representation == Representation.Array)
            {
                // Logged settings win over estimation; either way the result already includes the
                // 30% tolerance, so it serves directly as the gap threshold.
                if (pqTime.ParentRecord != null && pqTime.ParentRecord.PQRecordProperties != null)
                {
                    MedianIntervalDuration = GetIntervalDurationTolerance(pqTime.ParentRecord.PQRecordProperties.ActualSettingsUsed.IntervalDuration);
                }
                else
                {
                    MedianIntervalDuration = GetEstimatedIntervalDuration(_initialArray);
                }
            }
            else
            {
                // Non-array axes take the raw interval with no tolerance added, and require
                // ParentRecord and its properties to be present.
                MedianIntervalDuration = pqTime.ParentRecord.PQRecordProperties.ActualSettingsUsed.IntervalDuration;
            }

            _snapshotLengthMs = pqTime.SnapshotLengthMs;
            _numberOfSamples = (int)pqTime.NumberOfSamples;

            // Snapshot and triggered records are shown as millisecond offsets instead of
            // wall-clock times.
            _displayAsFractions = pqTime.ParentRecord != null && (pqTime.ParentRecord.IsRecordWaveformSnapshot || pqTime.ParentRecord.IsRecordTriggered);

            _nativeRepresentation = pqTime.Representation;

            // With some (hypothetical) mixed measurements records the time axis might have no samples:
            if (_initialArray != null && _initialArray.Length > 0)
            {
                // The first logged sample is the zero point for the millisecond offsets in
                // GetFractions.
                _startTime = _initialArray[0];
            }
            else
            {
                // Without samples, the record's start time is used so offsets still have a
                // reference.
                _startTime = pqTime.ParentRecord.PQRecordProperties.ActualStartTime;
            }

            _quantityInfo = new QuantityInfo(pqTime.QuantityType, PhaseType.Undefined);
            _unitInfo = new UnitInfo(pqTime.Unit, pqTime.UnitPrefix);
        }

        /// <summary>
        /// Shared by both public constructors so the indexer always exists, whatever data the
        /// measurement holds.
        /// </summary>
        private TimeMeasurement()
        {
            _defaultData = new DefaultGenericIndexer<DateTime, DateTime>(this);
        }

        /// <summary>
        /// Creates an instance of a <see cref="TimeMeasurement"/>.
        /// </summary>
        /// <param name="timeArray">Array of actual <see cref="DateTime"/> data.</param>
        /// <param name="startTime"> </param>
        /// <param name="displayAsFractions">Suggests that the measurement should be displayed as fractions.</param>
        public TimeMeasurement(DateTime[] timeArray, DateTime startTime, bool displayAsFractions)
            : this()
        {

            _initialArray = timeArray;

            // Estimated from the samples themselves, since no record settings are available on
            // this path.
            MedianIntervalDuration = GetEstimatedIntervalDuration(timeArray);

            _displayAsFractions = displayAsFractions;
            _nativeRepresentation = Representation.Array;
            // An empty array is allowed here, but the two-argument constructor below reads
            // timeArray[0] and so needs at least one element.
            _numberOfSamples = timeArray.Length;

            _quantityInfo = new QuantityInfo(QuantityType.Time, PhaseType.Undefined);
            _startTime = startTime;

            if (displayAsFractions)
            {
                _unitInfo = new UnitInfo(Unit.Machine,
                                         UnitPrefix.Milli); // UnitPrefix.None to get fractions in seconds, i.e. for "ms" prefix in separate column, so "UnitPrefix.Milli"
            }
            else
            {
                _unitInfo = new UnitInfo(Unit.SecondsSinceStart);
            }

            if (timeArray.Length > 0)
            {
                // Total span of the samples; with a single sample it is zero.
                _snapshotLengthMs = (timeArray[timeArray.Length - 1] - timeArray[0]).TotalMilliseconds;
            }
        }

        /// <summary>
        /// Creates an instance of a <see cref="TimeMeasurement"/>.
        /// </summary>
        /// <param name="timeArray">Array of actual <see cref="DateTime"/> data.</param>
        /// <param name="displayAsFractions">Suggests that the measurement should be displayed as fractions.</param>
        public TimeMeasurement(DateTime[] timeArray, bool displayAsFractions)
            : this(timeArray, timeArray[0], displayAsFractions)
        {
        }

        /// <summary>
        /// Returns the median value of the average value time interval (seconds) based on a wild <see cref="DateTime"/> array.
        /// </summary>
        /// <param name="timeArray"></param>
        /// <returns></returns>
        public static double GetEstimatedIntervalDuration(DateTime[] timeArray)
        {
            // Zero or one sample gives no interval; the result 0.0 then makes every later gap
            // exceed the threshold.
            if (timeArray.Length <= 1)
            {
                return 0.0;
            }

            if (timeArray.Length <= 2)
            {
                // Exactly two samples give their own spacing, without the 30% tolerance the longer
                // paths add.
                return (timeArray[1] - timeArray[0]).TotalSeconds;
            }

            double[] intervals = null;

            int maxSampleCount = 50;

            // return the median of the longest intervals found
            if (timeArray.Length > maxSampleCount)
            {
                intervals = new double[maxSampleCount];

                // pick up to 50 random intervals
                for (int i = 0; i < maxSampleCount; i++)
                {
                    // Next(n) is taken to return a value below n, keeping index + 1 inside the
                    // array; with random picks a repeat call can give a different estimate.
                    int index = StaticRandom.Next(timeArray.Length - 1);

                    intervals[i] = (timeArray[index + 1] - timeArray[index]).TotalSeconds;
                }
            }
            else
            {
                intervals = new double[timeArray.Length - 1];

                // calculate all the intervals
                for (int i = 0; i < timeArray.Length - 1; i++)
                {
                    intervals[i] = (timeArray[i + 1] - timeArray[i]).TotalSeconds;
                }
            }

            // The upper third is taken after sorting, so short irregular intervals do not pull the
            // result down. Example: with 9 intervals, index 9*2/3 = 6 is used.
            Introsort.Sort(intervals);

            // return the tolerant value of the median of the intervals (+30%)
            return GetIntervalDurationTolerance(intervals[intervals.Length * 2 / 3]);
        }

        #region Measurement Implementations

        /// <summary>
        /// Gets the contents of this measurement.
        /// </summary>
        public override IList Data
        {
            get
            {
                if (_dateTimeActualValues == null)
                {
                    // Data and ActualDateTime fill the cache only when first asked for;
                    // RebuildCache itself assigns the field.
                    RebuildCache();
                }

                return _dateTimeActualValues;
            }
        }

        /// <summary>
        /// Gets or sets the actual PQ values.
        /// </summary>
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

        // overriden in order to optimize multiple access to the property
        /// <summary>
        /// Gets the indexer of this measurement.
        /// </summary>
        public override MeasurementIndexer<DateTime, DateTime> DefaultData
        {
            get
            {
                return _defaultData;
            }
        }

        /// <summary>
        /// Gets the contents of this quantity (of type DataTime) in an alternative format - double array of milliseconds since the start time.
        /// </summary>
        public double[] AsIntervalsInMilliseconds
        {
            get
            {
                if (_dateTimeFractions == null)
                {
                    // GetFractions reads _dateTimeActualValues in the Array case, so that field
                    // has to be filled first.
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
        /// Gets the double array in OLE DateTime format. Used for analytics.
        /// </summary>
        public double[] AsOLEDateTimeArray
        {
            get
            {
                if (_oleDateTimeArray == null)
                {
                    // In the Array case RebuildCache fills this array only while dummy-value
                    // insertion is enabled; otherwise it stays null.
                    RebuildCache();
                }

                return _oleDateTimeArray;
            }
        }

        /// <summary>
        /// Invalidates the caches.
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
        /// Array case: offsets are measured from _startTime. Example: samples 10:00:00.000 and
        /// 10:00:00.250 give 0 and 250. Other cases space samples evenly, snapshotLength / count
        /// apart.
        /// </summary>
        private double[] GetFractions()
        {
            double[] dateTimeAsFracion = null;

            switch (_nativeRepresentation)
            {
                case Representation.Array:
                    dateTimeAsFracion = new double[_dateTimeActualValues.Length];
                    var startTime = _startTime;

                    for (var i = 0; i < _dateTimeActualValues.Length; i++)
                    {
                        dateTimeAsFracion[i] = (_dateTimeActualValues[i] - startTime).TotalMilliseconds;
                    }

                    break;

                default:
                    dateTimeAsFracion = new double[_numberOfSamples];

                    // Example: a 200 ms snapshot with 1000 samples gives 0.2 ms per step.
                    var samplingIntervalMs = _snapshotLengthMs / _numberOfSamples;

                    for (var i = 0; i < _numberOfSamples; i++)
                    {
                        dateTimeAsFracion[i] = i * samplingIntervalMs;
                    }

                    break;
            }

            return dateTimeAsFracion;
        }

        public bool Contains(DateTime dateTime)
        {
            var actualDateTime = ActualDateTime;
            if (actualDateTime == null || actualDateTime.Length < 1)
            {
                return false;
            }

            // Assumes the cached samples are in ascending order, so the first and last values
            // bound the range.
            return dateTime >= actualDateTime.First() && dateTime <= actualDateTime.Last();
        }

        /// <summary>
        /// Returns inclusive index of the first time sample from ActualDateTime which is less or equal to the given time.
        /// Returns -1 if collection doesn't have any items.
        /// </summary>
        /// <param name="dateTime"></param>
        /// <returns></returns>
        public int FindFirstLowerIndex(DateTime dateTime)
        {
            var actualDateTime = ActualDateTime;

            if (actualDateTime == null || actualDateTime.Length < 1)
            {
                return -1;
            }

            if (dateTime <= actualDateTime[0])
            {
                return 0;
            }
            
            if (dateTime >= actualDateTime.Last())
            {
                return actualDateTime.Length - 1;
            }

            // BinarySearch needs an ascending array. A miss returns the complement of the
            // insertion point, and one step back gives the last sample below the target.
            var firstLowerIndex = Array.BinarySearch(actualDateTime, dateTime);

            if (firstLowerIndex < 0)
            {
                // Example: a target between indexes 3 and 4 gives insertion point 4, so index 3 is
                // returned.
                firstLowerIndex = ~firstLowerIndex - 1;
                if (firstLowerIndex < 0)
                {
                    firstLowerIndex = 0;
                }
            }

            return firstLowerIndex;
        }

        /// <summary>
        /// Returns inclusive index of the first time sample from AsIntervalsInMilliseconds which is less or equal ti the given fraction.
        /// Returns -1 if collection doesn't have any items.
        /// </summary>
        /// <param name="fraction"></param>
        /// <returns></returns>
        public int FindFirstLowerIndex(double fraction)
        {
            var actualDateTime = AsIntervalsInMilliseconds;

            if (actualDateTime == null || actualDateTime.Length < 1)
            {
                return -1;
            }

            if (fraction <= actualDateTime[0])
            {
                return 0;
            }

            if (fraction >= actualDateTime.Last())
            {
                return actualDateTime.Length - 1;
            }

            // Same lookup as the DateTime overload, applied to the millisecond offsets.
            var firstLowerIndex = Array.BinarySearch(actualDateTime, fraction);

            if (firstLowerIndex < 0)
            {
                firstLowerIndex = ~firstLowerIndex - 1;

                if (firstLowerIndex < 0)
                {
                    firstLowerIndex = 0;
                }
            }

            return firstLowerIndex;
        }

        /// <summary>
        /// Converts a <see cref="DateTime"/> that belongs to this <see cref="TimeMeasurement"/> to a fraction that can be displayed on an axis..
        /// </summary>
        /// <param name="dateTime"></param>
        /// <returns></returns>
        public double ToFraction(DateTime dateTime)
        {
            var actualDateTime = ActualDateTime;
            if (actualDateTime == null || actualDateTime.Length < 1)
            {
                return 0.0;
            }

            var firtsTime = actualDateTime.First();
            var lastTime = actualDateTime.Last();

            if (dateTime <= firtsTime)
            {
                return AsIntervalsInMilliseconds[0];
            }

            if (dateTime >= lastTime)
            {
                return AsIntervalsInMilliseconds.Last();
            }

            // Maps linearly between the first and last sample. The edge cases above keep the
            // division off a zero span, because first equals last only for a single sample, which
            // the bounds checks catch.
            var timeSpan = (lastTime - firtsTime).TotalMilliseconds;

            return (dateTime - firtsTime).TotalMilliseconds / timeSpan *
                   (AsIntervalsInMilliseconds.Last() - AsIntervalsInMilliseconds.First()) +
                   AsIntervalsInMilliseconds.First();
        }

        /// <summary>
        /// Rebuilds the caches.
        /// </summary>
        protected override DateTime[] RebuildCache()
        {
            switch (_nativeRepresentation)
            {
                case Representation.Array:
                    // The initial array is shared, not copied, so any later change to it shows up
                    // here.
                    _dateTimeActualValues = _initialArray;
                    if (_dateTimeActualValues == null || _dateTimeActualValues.Length==0)
                    {
                        return null;
                    }

                    // check for intervals of large timespans and insert dummy values to avoid gaps on graphs
                    if (PresentationOptions.ProcessingOptions.InsertDummyValueIfIntervalTimeSpanTooLong
                       )
                    {
                        var dummyValueLength = _dateTimeActualValues.Length;
                        var medianIntervalDuration = MedianIntervalDuration;
                        // The result goes into a new list so the logged samples in _initialArray
                        // are left unchanged.
                        var currentList = new List<DateTime>(dummyValueLength + 5);     // created a new variable to keep the original dateTime values uncorrupted

                        int i;

                        // the median interval timespan, which is MedianIntervalDuration + 30% is the path threshold
                        currentList.Add(_dateTimeActualValues[0]);
                        for (i = 1; i < dummyValueLength; i++)
                        {
                            // we add dummy values for intervals longer than the root patch threshold
                            var previousDateTime = _dateTimeActualValues[i - 1];

                            // Each gap longer than the threshold gets one extra point, one
                            // threshold after the earlier sample, so charts break the line instead
                            // of joining across the gap.
                            if (_dateTimeActualValues[i].Subtract(previousDateTime).TotalSeconds > medianIntervalDuration)
                            {
                                previousDateTime = previousDateTime.AddSeconds(medianIntervalDuration);
                                currentList.Add(previousDateTime);
                            }

                            currentList.Add(_dateTimeActualValues[i]);
                        }

                        _oleDateTimeArray = new double[currentList.Count];

                        for (i = 0; i < currentList.Count; i++)
                        {
                            _oleDateTimeArray[i] = currentList[i].ToOADate();
                        }

                        // The padded list is returned, but _dateTimeActualValues keeps the
                        // unpadded samples, so the returned array and the OLE array can be longer
                        // than ActualDateTime.
                        return currentList.ToArray();
                    }

                    break;

                case Representation.Snapshot:

                    // calculate at what time is the sample taken
                    _dateTimeFractions = GetFractions();

                    _dateTimeActualValues = new DateTime[_numberOfSamples];

                    for (var i = 0; i < _numberOfSamples; i++)
                    {
                        // Absolute times rebuilt from start time plus offset, with milliseconds
                        // converted to ticks.
                        _dateTimeActualValues[i] = _startTime.AddTicks((long)(_dateTimeFractions[i] * TimeSpan.TicksPerMillisecond));
                    }

                    break;
            }

            return _dateTimeActualValues;
        }

        /// <summary>
        /// Gets the human-readable name of this measurement.
        /// </summary>
        public override string Name
        {
            // string used only for CSV export
            get { return "(not localized!) Time [s]"; }
        }

        /// <summary>
        /// Gets the <see cref="Elsalix.PowerView.PQ.QuantityInfo"/> for this measurement.
        /// </summary>
        public override QuantityInfo QuantityInfo
        {
            get { return _quantityInfo; }
        }

        /// <summary>
        /// Gets the <see cref="Elsalix.PowerView.PQ.UnitInfo"/> for this measurement.
        /// </summary>
        public override UnitInfo UnitInfo
        {
            get { return _unitInfo; }
        }

        /// <summary>
        /// Gets the <see cref="Elsalix.PowerView.PQ.IntervalType"/> for this measurement.
        /// </summary>
        public override IntervalType IntervalType
        {
            get { return IntervalType.Unknown; }
        }

        /// <summary>
        /// Gets the minimum value of this measurement.
        /// </summary>
        public override DateTime Min
        {
            get
            {
                if (_initialArray != null && _initialArray.Length > 0)
                {
                    return _initialArray[0];
                }
                // An empty axis reports Min = MaxValue and Max = MinValue, so a min/max merge over
                // several axes leaves this one out.
                return DateTime.MaxValue;
            }
        }

        /// <summary>
        /// Gets the maximum value of this measurement.
        /// </summary>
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

        public override int NumberOfSamples
        {
            // Reads the cache through ActualDateTime, which builds it when it is not built yet.
            get { return ActualDateTime.Length; }
        }

        /// <summary>
        /// Tells whether <see cref="TimeMeasurement"/> should be treated as fractions.
        /// </summary>
        public bool ShouldDisplayFractions
        {
            get { return _displayAsFractions; }
        }

        /// <summary>
        /// Not implemented for time values.
        /// </summary>
        public override string RecordName
        {
            get
            {
                throw new Exception("RecordName is not implemented for time values.");
            }
        }

        // not used for timeAxis
        /// <summary>
        /// Not implemented for time values.
        /// </summary>
        public override string SiteName
        {
            get
            {
                throw new Exception("SiteName is not implemented for time values.");
            }
        }

        /// <summary>
        /// Gets Actual array formated. The internal array is retrieved (<see cref="Data"/>) and formatted.
        /// </summary>
        /// <param name="format">Format to be used to format the data.</param>
        public string[] GetFormattedData(string format)
        {
            // The cache holds one format only; a different format rebuilds it. Format
            // placeholders: {0} time, {1} index, {2} milliseconds offset.
            if (_formattedData == null || _alternateDataFormat != format)
            {
                _alternateDataFormat = format;

                var actualDateTime = Data as DateTime[];
                var fractions = AsIntervalsInMilliseconds;
                if (fractions == null)
                {
                    fractions = new double[actualDateTime.Length];
                }
                

                if (actualDateTime != null)
                {
                    _formattedData = new string[actualDateTime.Length];

                    for (var i = 0; i < actualDateTime.Length; i++)
                    {
                        _formattedData[i] = string.Format(format, actualDateTime[i], i, fractions[i]);
                    }
                }
            }
            return _formattedData;
        }

        #endregion Measurement Implementations

        internal static double GetIntervalDurationTolerance(double p)
        {
            // Adds 30%. Example: 10 s becomes 13 s.
            return p * 1.30;
        }
    }
}
