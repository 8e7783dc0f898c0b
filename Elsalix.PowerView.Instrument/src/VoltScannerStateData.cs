/*
 * Mutable holder for volt scanner values: basic settings, calibration constants, reference and
 * start times, event and periodic settings, record length in bytes and a partial interrupt event.
 * Every property is a plain get and set over its field with no validation, and the reference-type
 * members start null, so callers must check them before use.
 */
using System;
using Elsalix.PowerView.PQ;

namespace Elsalix.PowerView.Instrument
{
	internal class VoltScannerStateData
	{
		private VSBasicSettings _settings = null;

		private ICalibConsts _calConsts = null;

		/// <summary>
		/// Both time fields stay at default(DateTime) until assigned.
		/// </summary>
		private DateTime _refTime;

		private DateTime _startTime;

		private VoltScannerEventSettings _eventSettings = null;

		private VoltScannerPeriodicsSettings _periodicsSettings = null;

		/// <summary>
		/// Starts at 0 until RecLengthInBytes is set.
		/// </summary>
		private int _lengthInBytes;

		private PQEvent _partialInterrupt = null;

		public VSBasicSettings Settings
		{
			get
			{
				return _settings;
			}
			set
			{
				_settings = value;
			}
		}

		public ICalibConsts Consts
		{
			get
			{
				return _calConsts;
			}
			set
			{
				_calConsts = value;
			}
		}

		public DateTime ReferenceTime
		{
			get
			{
				return _refTime;
			}
			set
			{
				_refTime = value;
			}
		}

		public DateTime StartTime
		{
			get
			{
				return _startTime;
			}
			set
			{
				_startTime = value;
			}
		}

		public VoltScannerEventSettings EventSettings
		{
			get
			{
				return _eventSettings;
			}
			set
			{
				_eventSettings = value;
			}
		}

		public VoltScannerPeriodicsSettings PeriodicsSettings
		{
			get
			{
				return _periodicsSettings;
			}
			set
			{
				_periodicsSettings = value;
			}
		}

		public int RecLengthInBytes
		{
			get
			{
				return _lengthInBytes;
			}
			set
			{
				_lengthInBytes = value;
			}
		}

		public PQEvent PartialInterrupt
		{
			get
			{
				return _partialInterrupt;
			}
			set
			{
				_partialInterrupt = value;
			}
		}
	}
}
