/*
 * Tracks two chart markers on a time axis and the elapsed time between them. SetDateTimes must be
 * called first: it stores the axis, its seconds unit prefix and a NearestPointIndex. SetMarker
 * then uses that index to map a raw axis value to a sample index, plus the offset. Every marker
 * assignment recomputes TimeDifference from the stored raw values and raises MarkersSet. The raw
 * values are kept next to the indices so GetRepairedMarker1 and GetRepairedMarker2 can choose
 * between two candidate indices by comparing them with the original positions.
 */
using System;
using Elsalix.PowerView.Analyzer.ChartAnnotations;
using Elsalix.PowerView.Common;
using Elsalix.PowerView.Presentation;
using Elsalix.PowerView.Presentation.TreeModel;
using Elsalix.PowerView.PQ;

namespace Elsalix.PowerView.Analyzer
{
    internal class ChartDistanceMeasurement
    {
        /// <summary>
        /// Null means the marker is not set; AreMarkersValid requires both to be set.
        /// </summary>
        private int? _marker1;

        private int? _marker2;
        private double _marker1Absolute;
        private double _marker2Absolute;
        /// <summary>
        /// Added to each index found by NearestPointIndex, so it affects only markers set after
        /// SetOffset is called.
        /// </summary>
        private int _offset;
        private NearestPointIndex _finalIndex;
        private UnitPrefix _secondsPrefix;

        public event EventHandler<TooltipContextArgs> MarkersSet;

        public void SetOffset(int offset)
        {
            _offset = offset;
        }

        public int? Marker1
        {
            get { return _marker1; }
            private set
            {
                _marker1 = value;
                OnMarkerChanged();
                // OnMarkerChanged runs before the event, so MarkersSet handlers already see the
                // updated TimeDifference.
                OnMarkersSet();
            }
        }

        public int? Marker2
        {
            get { return _marker2; }
            private set
            {
                _marker2 = value;
                OnMarkerChanged();
                OnMarkersSet();
            }
        }

        public bool AreMarkersValid
        {
            get
            {
                return Marker1.HasValue && Marker2.HasValue;
            }
        }

        public string Marker1String => GetMarkerTimeString(_marker1Absolute);

        public string Marker2String => GetMarkerTimeString(_marker2Absolute);

        private string GetMarkerTimeString(double marker)
        {
            // The Marker2 raw value picks the format for both markers. Values below the OLE date
            // of 1 January 1985 get the plain marker text, and anything later is formatted as a
            // date.
            if (_marker2Absolute < new DateTime(1985, 1, 1).ToOADate())
            {
                return Localization.GetMarkerText(marker);
            }

            return Localization.GetMarkerDateText(DateTimeExtension.FromOADatePrecise(marker));
        }

        private void OnMarkerChanged()
        {
            // With no prefix the raw values are OLE dates, so the difference is taken between the
            // converted DateTimes. Duration makes it non-negative whichever marker lies first.
            if (_secondsPrefix == UnitPrefix.None)
            {
                var difference = DateTimeExtension.FromOADatePrecise(_marker1Absolute) - DateTimeExtension.FromOADatePrecise(_marker2Absolute);
                TimeDifference = difference.Duration();
                return;
            }

            double factor;
            if (_secondsPrefix == UnitPrefix.Centi)
            {
                // Scales raw axis values to ticks. Fraction axes hold offsets in milliseconds, so
                // e.g. with Deci, a difference of 50 gives 500000 ticks.
                factor = 10000d;
            }
            else if (_secondsPrefix == UnitPrefix.Deci)
            {
                factor = 10000d;
            }
            else
            {
                // Any other prefix is unsupported, and setting a marker on such an axis throws
                // here.
                throw new NotImplementedException();
            }

            // The cast to long truncates fractional ticks, and Duration again removes the sign.
            var t = TimeSpan.FromTicks((long)((_marker1Absolute - _marker2Absolute) * factor));
            TimeDifference = t.Duration();
        }

        /// <summary>
        /// Returns candidate2 when both distances are equal. It indexes the OLE date array
        /// directly, so both candidates must be valid indices into it.
        /// </summary>
        private int GetRepairedMarker(int candidate1, int candidate2, double markerAbsolute)
        {
            var diff1 = Math.Abs(markerAbsolute - DateTimes.Time.AsOLEDateTimeArray[candidate1]);
            var diff2 = Math.Abs(markerAbsolute - DateTimes.Time.AsOLEDateTimeArray[candidate2]);
            return diff1 < diff2 ? candidate1 : candidate2;
        }

        internal int GetRepairedMarker1(int candidate1, int candidate2)
        {
            return GetRepairedMarker(candidate1, candidate2, _marker1Absolute);
        }

        internal int GetRepairedMarker2(int candidate1, int candidate2)
        {
            return GetRepairedMarker(candidate1, candidate2, _marker2Absolute);
        }

        public TimeSpan TimeDifference
        {
            get;
            set;
        }

        public TimeAxis DateTimes
        {
            get; private set;
        }

        public void SetDateTimes(TimeAxis dateTimes)
        {
            _secondsPrefix = dateTimes.Time.UnitInfo.UnitPrefix;
            DateTimes = dateTimes;
            _finalIndex = new NearestPointIndex(dateTimes);
        }

        public void SetMarker(double date, AnnotationType markerType)
        {
            if (markerType == AnnotationType.Marker1)
            {
                _marker1Absolute = date;
                // Requires SetDateTimes to have been called. The raw value is stored before the
                // index because the Marker1 setter immediately recomputes TimeDifference from it.
                Marker1 = _finalIndex.GetIndex(date) + _offset;
                return;
            }

            if (markerType == AnnotationType.Marker2)
            {
                _marker2Absolute = date;
                Marker2 = _finalIndex.GetIndex(date) + _offset;
                return;
            }

            throw new NotImplementedException();
        }

        protected virtual void OnMarkersSet()
        {
            MarkersSet?.Invoke(this, new TooltipContextArgs(null));
        }

        public void ResetMarkers()
        {
            // Marker1 is cleared first, then Marker2. Each setter recomputes TimeDifference from
            // the unchanged raw values and raises MarkersSet, so the event fires twice.
            Marker2 = Marker1 = null;
        }
    }
}
