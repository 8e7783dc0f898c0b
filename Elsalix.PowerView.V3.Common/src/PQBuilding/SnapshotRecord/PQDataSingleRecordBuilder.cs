/*
 * Turns one snapshot's parsed results and project parameters into a single PQ record. Create fills
 * the record properties: interval count, start time, stop cause, bare file name, GPS position and
 * clock type. BuildSettings fills a settings object with nominal frequency and voltage, the parsed
 * voltage ratio parts, fixed per-channel ratios, phase wiring and frequency-sync quantity derived
 * from the connection, and the clamp data from the injected builder. Numeric text is parsed
 * leniently, so a value that fails to parse ends up as 0 rather than throwing.
 */
using System.IO;
using Elsalix.PowerView.PQ;
using Elsalix.PowerView.V3.Common.Extensions;
using Elsalix.PowerView.V3.Common.Logic;
using Elsalix.PowerView.V3.Common.Xml;
using Elsalix.PowerView.V3.Common.Xml.SnapshotRecord;

namespace Elsalix.PowerView.V3.Common.PQBuilding.SnapshotRecord
{
	public class PQDataSingleRecordBuilder : IPQDataSingleRecordBuilder
	{
		private readonly ProjectUIF_RESULTS _uifResults;
		private readonly ProjectUIF_PARAMS _parameters;
		private readonly string _fileEntryName;
		private readonly FileVersion _fileVersion;
		private readonly PowerMasterClampDataBuilder _clampDataBuilder;
		private readonly PhaseWiringLogic _phaseWiringLogic;
		private readonly FrequencySyncLogic _frequencySyncLogic;

		public PQDataSingleRecordBuilder(
			ProjectUIF_RESULTS uifResults,
			ProjectUIF_PARAMS parameters,
			string fileEntryName,
			FileVersion fileVersion,
			PowerMasterClampDataBuilder clampDataBuilder)
		{
			_uifResults = uifResults;
			_parameters = parameters;
			_fileEntryName = fileEntryName;
			_fileVersion = fileVersion;
			_clampDataBuilder = clampDataBuilder;
			_phaseWiringLogic = new PhaseWiringLogic();
			// Built once from the synchronization and connection parameters, so every
			// BuildSettings call reuses the same instance.
			_frequencySyncLogic = new FrequencySyncLogic( parameters.SYNCHRONIZATION, parameters.CONNECTION );
		}

		public PQDataSingleRecord Create()
		{
			var singleRecord = new PQDataSingleRecord();
			// If the text fails to parse, numUsedSample stays 0, which sends the record down the
			// fixed 1024-interval branch.
			ulong.TryParse( _uifResults.numUsedSamples, out var numUsedSample );
			// Firmware ids 1 and 2 with a positive used-sample count take the parsed count. Every other
			// firmware id, or a zero or missing sample count, gets the fixed 1024 intervals.
			if ( ( _fileVersion.FirmwareId != 1 || _fileVersion.FirmwareId > 9 )
			    && ( _fileVersion.FirmwareId != 2 || _fileVersion.FirmwareId > 1 )
			    || numUsedSample == 0 )
			{
				singleRecord.PQRecordProperties.NumberOfIntervals = 1024;
			}
			else
			{
				singleRecord.PQRecordProperties.NumberOfIntervals = (int)numUsedSample;
			}

			singleRecord.PQRecordProperties.ActualStartTime = _uifResults.TIME_START.ConvertTimeStructure();
			singleRecord.PQRecordProperties.StopCause = RecordStopCause.DataAvailable;
			// Keeps only the last path segment, e.g. "dir/sub/rec.xml" gives "rec.xml".
			singleRecord.PQRecordProperties.SDFileName = Path.GetFileName( _fileEntryName );
			singleRecord.PQRecordProperties.GpsPosition = _parameters.gps_position;

			BuildSettings( singleRecord.PQRecordProperties.ActualSettingsUsed );

			var settings = new PQRecordSetting();
			// The new settings object is attached before it is filled; BuildSettings then fills it
			// through the same reference.
			singleRecord.PQRecordProperties.ActualSettingsUsed = settings;
			BuildSettings( settings );

			singleRecord.PQRecordProperties.ClockType = _parameters.CLOCK_TYPE;

			return singleRecord;
		}

		private void BuildSettings( PQRecordSetting actualSettingsUsed )
		{
			// A failed parse leaves the out value at 0 (or false for the bool), and that default
			// is what gets stored.
			_parameters.SYSTEM_FREQUENCY.TryParseDouble( out var nominalFrequency );
			_parameters.NOMINAL_VOLTAGE.TryParseDouble( out var nominalVoltage );
			bool.TryParse( _parameters.CAPTURE_EVENTS, out var eventsCaptured );
			_parameters.GetVoltageRatio().Item1.TryParseInt( out var voltageRatioPrimary );
			_parameters.GetVoltageRatio().Item2.TryParseInt( out var voltageRatioSecondary );
			_parameters.TRIKOT_STAR_FACTOR_ID.TryParseInt( out var trikotStarFactorId );

			// Channels 1, 2, 3 and 0 get fixed ratio arguments, (100, 1) for voltage and (300, 1)
			// for current, whatever the parsed voltage ratio is; that ratio goes to VoltageRatio
			// and VoltageRatioSecondary instead.
			actualSettingsUsed.VoltageRatios.Add( new PQChannelRatio( 1, 100, 1 ) );
			actualSettingsUsed.VoltageRatios.Add( new PQChannelRatio( 2, 100, 1 ) );
			actualSettingsUsed.VoltageRatios.Add( new PQChannelRatio( 3, 100, 1 ) );
			actualSettingsUsed.VoltageRatios.Add( new PQChannelRatio( 0, 100, 1 ) );
			actualSettingsUsed.CurrentRatios.Add( new PQChannelRatio( 1, 300, 1 ) );
			actualSettingsUsed.CurrentRatios.Add( new PQChannelRatio( 2, 300, 1 ) );
			actualSettingsUsed.CurrentRatios.Add( new PQChannelRatio( 3, 300, 1 ) );
			actualSettingsUsed.CurrentRatios.Add( new PQChannelRatio( 0, 300, 1 ) );

			actualSettingsUsed.PhaseWiring = _phaseWiringLogic.GetPhaseWiring( _parameters.CONNECTION );
			actualSettingsUsed.FrequencySyncQuantity = _frequencySyncLogic.GetQuantityInfo();
			actualSettingsUsed.NominalFrequency = nominalFrequency;
			actualSettingsUsed.NominalVoltage = nominalVoltage;
			// BuildAll runs again on each BuildSettings call, and AddRange appends its result to
			// whatever the list already holds.
			actualSettingsUsed.PowerMasterClampData.AddRange( _clampDataBuilder.BuildAll() );

			actualSettingsUsed.Customer = _parameters.cname;

			actualSettingsUsed.VoltageRatio = voltageRatioPrimary;
			actualSettingsUsed.VoltageRatioSecondary = voltageRatioSecondary;
			actualSettingsUsed.TrikotStarFactorId = trikotStarFactorId;
		}
	}
}
