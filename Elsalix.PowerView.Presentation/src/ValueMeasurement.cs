/*
 * Wraps a float array of interval values as a Measurement<double>, with optional time stamps,
 * per-interval flags, min/max and an info object that supplies name, record, site, quantity and
 * unit. Constructors build it from a record's PQMeasurement, from raw arrays, or from another
 * ValueMeasurement. DefaultData reads the raw floats as doubles, while RebuildCache turns them
 * into display values through the processing options. The Nullify methods write NaN into the array
 * in place and then invalidate the cache. PQMeasWrapper hands the values back out as an
 * IPQMeasurement.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using Elsalix.PowerView.PQ;
using Elsalix.PowerView.Presentation.V3;

namespace Elsalix.PowerView.Presentation.TreeModel.ValueMeasurement
{
	public class ValueMeasurement : Measurement<double>
	{
		#region implementable interface

		/// <summary>
		/// Backing store of Array. Data, NumberOfSamples, RebuildCache and the indexer read through
		/// the virtual Array property, while the copy constructors and the Nullify methods use this
		/// field directly.
		/// </summary>
		float[] __initialArray;

		public virtual float[] Array
		{
			get { return __initialArray; }
			set { __initialArray = value; }
		}

		#endregion

		/// <summary>
		/// One time stamp per interval. It is null when the measurement was built from values and
		/// info alone, or when the record's time axis is not ActualValues.
		/// </summary>
		private readonly DateTime[] _initialDateTime;

		/// <summary>
		/// Holds either a tolerance derived from the record's configured interval duration or an
		/// estimate from the time stamps. It stays zero in every constructor that has no time
		/// stamps.
		/// </summary>
		private readonly double _medianIntervalDuration;

		private readonly IMeasurementDetailedInfo _info;

		private readonly FloatToDoubleIndexer _defaultData;

		private readonly double _min;

		private readonly double _max;

		private int[] _flags;

		/// <summary>
		/// Every public constructor chains here so DefaultData is
		/// never null.
		/// </summary>
		private ValueMeasurement()
		{
			// Each constructor chains here, so the indexer always exists and points at this
			// instance's Array.
			_defaultData = new FloatToDoubleIndexer(this);
		}

		/// <summary>
		/// Shallow copy: the value array, time array and info object are shared with the source.
		/// DefaultData is created anew for the copy.
		/// </summary>
		public ValueMeasurement(ValueMeasurement copy)
			: this()
		{
			// The value array is shared, so NullifyFlaggedIntervals or NullifyIntervals on the
			// copy also blank the source's values.
			__initialArray = copy.__initialArray;
			_initialDateTime = copy._initialDateTime;
			_medianIntervalDuration = copy._medianIntervalDuration;
			_info = copy._info;
			_min = copy._min;
			_max = copy._max;
			_flags = copy._flags;
			ParentPqMeasurement = copy.ParentPqMeasurement;
		}

		/// <summary>
		/// Deep copies the values but shares the time array. Min, max and the interval duration
		/// stay at zero.
		/// </summary>
		public ValueMeasurement(ValueMeasurement copy, bool toExport)
			: this()
		{
			// The element-by-element copy means blanking intervals on the export copy leaves the
			// source untouched; the flags array is still shared.
			__initialArray = new float[copy.__initialArray.Length];
			for (int i = 0; i < copy.__initialArray.Length; i++)
			{
				__initialArray[i] = copy.__initialArray[i];
			}

			_initialDateTime = copy._initialDateTime;
			_flags = copy._flags;
			ParentPqMeasurement = copy.ParentPqMeasurement;

			// The new PQMeasurement sits in a channel of its own, which gives it the quantity; it
			// has no record, so RecordName and SiteName on this copy's info would fail when read.
			PQMeasurement data = new PQMeasurement(copy.IntervalType, copy.UnitInfo.Unit);
			new PQChannel(copy.QuantityInfo, data);
			_info = new PQMeasurementInfo(data);
			// Copy name without unit prefix.
			string name = copy.Name;
			// Only the bracketed prefix text is removed from the name: if the localized prefix
			// were "k", "P [kW]" would become "P [W]". The values themselves are copied unchanged.
			string recentUnitPrefix = Localization.GetString("UnitPrefix" + copy.UnitInfo.UnitPrefix);
			name = name.Replace("[" +recentUnitPrefix, "[");
			data.Name = name;
		}

		public ValueMeasurement(PQMeasurement pqMeasurement)
			: this()
		{
			// The whole parent chain is checked because PQMeasurementInfo later walks it for
			// RecordName and SiteName.
			if (pqMeasurement.ParentChannel == null
				|| pqMeasurement.ParentChannel.ParentRecord == null
				|| pqMeasurement.ParentChannel.ParentRecord.ParentPQDataSingleRecord == null
				|| pqMeasurement.ParentChannel.ParentRecord.ParentPQDataSingleRecord.PQRecordProperties == null)
			{
				throw new ArgumentException(
					"Measurement must belong to a record. Use a different constructor to supply custom info");
			}
			__initialArray = pqMeasurement.AsArray;
			// Time stamps are taken only when the time axis holds actual values; otherwise
			// _initialDateTime stays null and the interval duration stays zero.
			if (pqMeasurement.ParentChannel.TimeAxis.Representation == Representation.ActualValues)
			{
				_initialDateTime = pqMeasurement.ParentChannel.TimeAxis.ActualDateTime;
				if (pqMeasurement.ParentChannel.ParentRecord != null && pqMeasurement.ParentChannel.ParentRecord.ParentPQDataSingleRecord != null
					&& pqMeasurement.ParentChannel.ParentRecord.ParentPQDataSingleRecord.PQRecordProperties != null)
				{
					// The tolerance is computed from the interval duration configured in the
					// record's settings rather than from the time stamps.
					_medianIntervalDuration =
						TimeMeasurement.GetIntervalDurationTolerance(
							pqMeasurement.ParentChannel.ParentRecord.ParentPQDataSingleRecord.PQRecordProperties.ActualSettingsUsed.IntervalDuration);
				}
				else
				{
					_medianIntervalDuration = TimeMeasurement.GetEstimatedIntervalDuration(_initialDateTime);
				}
			}
			_info = new PQMeasurementInfo(pqMeasurement);
			_min = pqMeasurement.Min;
			_max = pqMeasurement.Max;
		}

		public ValueMeasurement(PQMeasurement pqMeasurement, DateTime[] timeArray, IMeasurementDetailedInfo measInfo)
			: this()
		{
			if (pqMeasurement == null || pqMeasurement.AsArray == null || measInfo == null)
			{
				throw new ArgumentNullException();
			}
			__initialArray = pqMeasurement.AsArray;
			_initialDateTime = timeArray;
			// The interval duration is estimated from the supplied time stamps, because this
			// measurement need not belong to a record.
			_medianIntervalDuration = TimeMeasurement.GetEstimatedIntervalDuration(_initialDateTime);
			_info = measInfo;
			_min = pqMeasurement.Min;
			_max = pqMeasurement.Max;
		}

		public ValueMeasurement(float[] values, IMeasurementDetailedInfo measInfo)
			: this()
		{
			if (values == null || measInfo == null)
			{
				throw new ArgumentNullException();
			}
			__initialArray = values;
			_info = measInfo;
			// Min and max are computed from the given values, whereas the PQMeasurement
			// constructors take them from the source measurement.
			_min = EnumerableHelper.Min(values);
			_max = EnumerableHelper.Max(values);
		}

		public ValueMeasurement(float[] values, DateTime[] times)
			: this()
		{
			if (values == null || times == null)
			{
				throw new ArgumentNullException();
			}
			__initialArray = values;
			_initialDateTime = times;
			_medianIntervalDuration = TimeMeasurement.GetEstimatedIntervalDuration(_initialDateTime);
			_info = new MeasurementDetailedInfo();
			_min = EnumerableHelper.Min(values);
			_max = EnumerableHelper.Max(values);
		}

		/// <summary>
		/// A record's measurement with the interval flags of its channel.
		/// </summary>
		public ValueMeasurement(PQMeasurement pqMeasurement, int[] flags)
			: this(pqMeasurement)
		{
			// Only this constructor, the five-argument one and the two copy constructors set
			// ParentPqMeasurement; every other constructor leaves it null.
			_flags = flags;
			ParentPqMeasurement = pqMeasurement;
		}

		/// <summary>
		/// Values computed from the record's measurement parentPqMeasurement (such as window RMS
		/// values), on their own time axis, with the record's flags.
		/// </summary>
		public ValueMeasurement(PQMeasurement pqMeasurement, PQMeasurement parentPqMeasurement, int[] flags, DateTime[] timeArray, IMeasurementDetailedInfo measInfo)
			: this(pqMeasurement, timeArray, measInfo)
		{
			_flags = flags;
			ParentPqMeasurement = parentPqMeasurement;
		}

		public ValueMeasurement(float[] values, int[] flags, IMeasurementDetailedInfo measInfo)
			: this(values, measInfo)
		{
			// ParentPqMeasurement stays null here: these flagged values are not tied to a record
			// measurement.
			_flags = flags;
		}

		/// <summary>
		/// The record's measurement these values come from; null for values that belong to no
		/// record.
		/// </summary>
		public PQMeasurement ParentPqMeasurement { get; private set; }

		/// <summary>
		/// One flag word per interval (0: not flagged); null when the values carry no flags.
		/// </summary>
		public int[] Flags
		{
			get { return _flags; }
		}

		/// <summary>
		/// Blanks (NaN) every interval whose flag is set.
		/// </summary>
		public void NullifyFlaggedIntervals()
		{
			if (_flags == null)
				return;
			// The loop stops at the shorter of the two arrays. Example: with 5 values and flags
			// {0, 2, 0}, only index 1 becomes NaN, and indices 3 and 4 are left alone.
			for (int i = 0; i < __initialArray.Length && i < _flags.Length; i++)
			{
				if (_flags[i] != 0)
					__initialArray[i] = float.NaN;
			}
			// Called after the in-place change so that cached doubles, which RebuildCache derived
			// from the old array, are discarded.
			InvalidateCache();
		}

		/// <summary>
		/// Blanks (NaN) every interval marked true in intervals; a null array blanks nothing.
		/// </summary>
		public void NullifyIntervals(bool[] intervals)
		{
			if (intervals == null)
				return;
			for (int i = 0; i < __initialArray.Length && i < intervals.Length; i++)
			{
				if (intervals[i])
					__initialArray[i] = float.NaN;
			}
			InvalidateCache();
		}

		/// <summary>
		/// Returns the raw float array, not the processed cache.
		/// </summary>
		public override IList Data
		{
			get { return Array; }
		}

		public override MeasurementIndexer<double, double> DefaultData
		{
			get { return _defaultData; }
		}

		protected override double[] RebuildCache()
		{
			// Uses the global presentation options; the overload below lets callers pass their
			// own.
			return RebuildCache(PresentationOptions.ProcessingOptions);
		}

		protected double[] RebuildCache(ProcessingOptions processingOptions)
		{
			// In this branch the output length follows the time array, not the value array. With
			// 10 time stamps, values 0 to 9 are converted even if Array holds more.
			if (processingOptions.InsertDummyValueIfIntervalTimeSpanTooLong && _initialDateTime != null)
			{
				var res = new List<double>();
				res.Add(processingOptions.GetSafeDisplayValue(Array[0]));
				for (int i = 1; i < _initialDateTime.Length; i++)
				{
					res.Add(processingOptions.GetSafeDisplayValue(Array[i]));
				}
				return res.ToArray();
			}

			// Otherwise there is one display value per stored value, each passed through
			// GetSafeDisplayValue.
			double[] raw = new double[Array.Length];
			for (int i = 0; i < Array.Length; i++)
			{
				raw[i] = processingOptions.GetSafeDisplayValue(Array[i]);
			}

			return raw;
		}

		public IMeasurementDetailedInfo Info
		{
			get { return _info; }
		}

		public string Name
		{
			get
			{
				// Name falls back to an empty string; the other info getters below dereference
				// _info directly.
				if (_info != null)
				{
					return _info.Name;
				}
				return String.Empty;
			}
		}

		/// <summary>
		/// RecordName and SiteName depend on the info type. With PQMeasurementInfo they walk the
		/// parent chain; with MeasurementDetailedInfo, as created by the values-and-times
		/// constructor, they are null until set.
		/// </summary>
		public override string RecordName
		{
			get { return _info.RecordName; }
		}

		public override string SiteName
		{
			get { return _info.SiteName; }
		}

		public override QuantityInfo QuantityInfo
		{
			get
			{
				return _info.QuantityInfo;
			}
		}

		public override UnitInfo UnitInfo
		{
			get
			{
				return _info.UnitInfo;
			}
		}

		public override IntervalType IntervalType
		{
			get { return _info.IntervalType; }
		}

		public override double Min
		{
			get { return _min; }
		}

		public override double Max
		{
			get { return _max; }
		}

		/// <summary>
		/// Adds record, site and display name to the quantity, unit and interval type of
		/// IPQMeasurementInfo.
		/// </summary>
		public interface IMeasurementDetailedInfo : IPQMeasurementInfo
		{
			string RecordName { get; }
			string SiteName { get; }
			string Name { get; }
		}

		/// <summary>
		/// Plain settable store. Its copy constructor takes a snapshot of the other info's values
		/// at that moment, so later changes to the source are not seen.
		/// </summary>
		public class MeasurementDetailedInfo : IMeasurementDetailedInfo
		{
			private string _recordName;

			private string _siteName;

			private string _name;

			private IntervalType _intervalType;

			private UnitInfo _unitInfo;

			private QuantityInfo _qInfo;

			public MeasurementDetailedInfo()
			{
			}

			public MeasurementDetailedInfo(IMeasurementDetailedInfo other)
			{
				_recordName = other.RecordName;
				_siteName = other.SiteName;
				_name = other.Name;
				_intervalType = other.IntervalType;
				_unitInfo = other.UnitInfo;
				_qInfo = other.QuantityInfo;
			}

			#region Implementation of IMeasurementDetailedInfo

			public string RecordName
			{
				get { return _recordName; }
				set { _recordName = value; }
			}

			public string SiteName
			{
				get { return _siteName; }
				set { _siteName = value; }
			}

			public string Name
			{
				get { return _name; }
				set { _name = value; }
			}

			public IntervalType IntervalType
			{
				get { return _intervalType; }
				set { _intervalType = value; }
			}

			public UnitInfo UnitInfo
			{
				get { return _unitInfo; }
				set { _unitInfo = value; }
			}

			public QuantityInfo QuantityInfo
			{
				get { return _qInfo; }
				set { _qInfo = value; }
			}

			#endregion
		}

		/// <summary>
		/// Reads through to live measurements on every access. Name, interval type, quantity and
		/// unit come from the first measurement; record and site come from the second, so derived
		/// values can show their source record's names.
		/// </summary>
		public class PQMeasurementInfo : IMeasurementDetailedInfo
		{
			private readonly PQMeasurement _meas;

			private readonly PQMeasurement _recordSiteInfomeas;

			public PQMeasurementInfo(PQMeasurement meas)
				: this(meas, meas)
			{
			}

			public PQMeasurementInfo(PQMeasurement meas, PQMeasurement recSiteInfoMeas)
			{
				_meas = meas;
				_recordSiteInfomeas = recSiteInfoMeas;
			}

			#region IPQMeasurementInfo compound impl

			public string RecordName
			{
				// Walks the parent chain on each read and fails if any link is null.
				get { return _recordSiteInfomeas.ParentChannel.ParentRecord.ParentPQDataSingleRecord.Name; }
			}

			public string SiteName
			{
				get
				{
					return _recordSiteInfomeas.ParentChannel.ParentRecord.ParentPQDataSingleRecord.PQRecordProperties.ActualSiteUsed.Name;
				}
			}

			public IntervalType IntervalType
			{
				get { return _meas.IntervalType; }
			}

			public QuantityInfo QuantityInfo
			{
				get
				{
					return _meas.QuantityInfo;
				}
			}

			public UnitInfo UnitInfo
			{
				get
				{
					return _meas.UnitInfo;
				}
			}

			#endregion

			public string Name
			{
				get { return _meas.Name; }
			}
		}

		/// <summary>
		/// Adapts this measurement to IPQMeasurement. The value array is fixed when the wrapper is
		/// built, but Times, Flags and the info getters read the parent live.
		/// </summary>
		private class PQMeasWrapper : IPQMeasurement
		{
			private readonly ValueMeasurement _parent;

			private readonly float[] _array;

			public PQMeasWrapper(ValueMeasurement parent)
			{
				_parent = parent;
				// When Data is a float[], the wrapper shares that array. Otherwise each element is
				// unboxed as a double and narrowed to float into a new array; any element that is
				// not a boxed double makes the cast throw.
				if (_parent.Data is float[])
				{
					_array = _parent.Data as float[];
				}
				else
				{
					_array = new float[_parent.Data.Count];
					int indx = 0;
					foreach (object d in _parent.Data)
					{
						_array[indx++] = (float)((double)d);
					}
				}
			}

			#region IPQMeasurement Members

			public float[] AsArray
			{
				get { return _array; }
			}

			public DateTime[] Times
			{
				get { return _parent._initialDateTime; }
			}

			public int[] Flags
			{
				get { return _parent._flags; }
			}
			#endregion

			#region IPQMeasurementInfo Members

			public string Name
			{
				get { return _parent.Name; }
			}

			public IntervalType IntervalType
			{
				get { return _parent.IntervalType; }
			}

			public UnitInfo UnitInfo
			{
				get { return _parent.UnitInfo; }
			}

			#endregion


			public QuantityInfo QuantityInfo
			{
				get { return _parent.QuantityInfo; }
			}
		}


		public override int NumberOfSamples
		{
			get { return Array.Length; }
		}

		public bool IsIntervalType(IntervalType intervalFilter)
		{
			// Undefined matches every filter. Any other type matches when it shares at least one
			// flag bit with intervalFilter.
			return IntervalType == IntervalType.Undefined || (IntervalType & intervalFilter) > 0;
		}

		internal IPQMeasurement ToIPQMeasurement()
		{
			return new PQMeasWrapper(this);
		}

		/// <summary>
		/// Indexes the raw Array rather than the display cache, so values reach callers as stored
		/// floats widened to double, without GetSafeDisplayValue applied.
		/// </summary>
		protected class FloatToDoubleIndexer : MeasurementIndexer<double, double>
		{
			private readonly ValueMeasurement _meas;

			public override double this[int index]
			{
				get { return _meas.Array[index]; }
			}

			public FloatToDoubleIndexer(ValueMeasurement valueMeasurement)
				: base(valueMeasurement)
			{
				_meas = valueMeasurement;
			}
		}
	}
}
