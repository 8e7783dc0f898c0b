/*
 * Collects snapshot scalars through a fluent chain. Set picks the quantity type that each
 * following Map call uses. Each Map turns its text into a double and appends a ScalarValue
 * carrying that type, a phase and a unit, which defaults to the type's default unit.
 * GetScalarValues hands back the accumulated list.
 */
using System;
using System.Collections.Generic;
using Elsalix.PowerView.PQ;
using Elsalix.PowerView.V3.Common.Extensions;
using Elsalix.PowerView.V3.Common.Xml.SnapshotRecord;

namespace Elsalix.PowerView.V3.Common.PQBuilding.SnapshotRecord
{
	public class ScalarMapper
	{
		/// <summary>
		/// Holds default(QuantityType) until Set is first called, so Set must come before Map.
		/// </summary>
		private QuantityType _currentType;
		private readonly ProjectUIF_RESULTS _results;

		private readonly List<ScalarValue> _list;

		public ScalarMapper( ProjectUIF_RESULTS results )
		{
			_results = results;
			_list = new List<ScalarValue>();
		}

		public ScalarMapper Set( QuantityType qType )
		{
			_currentType = qType;
			return this;
		}

		public ScalarMapper MapTotals( Func<ProjectUIF_RESULTS, string> value )
		{
			// Totals always use phase number 0.
			return Map( PhaseType.Totals, 0, value );
		}

		public ScalarMapper Map( PhaseType phaseType, int phaseNumber, Func<ProjectUIF_RESULTS, string> value )
		{
			return Map( phaseType, phaseNumber, new UnitInfo( PQConversion.GetDefaultUnit(_currentType) ), value );
		}

		public ScalarMapper Map( PhaseType phaseType, int phaseNumber, string value )
		{
			return Map( phaseType, phaseNumber, new UnitInfo( PQConversion.GetDefaultUnit(_currentType) ), value );
		}

		public ScalarMapper Map( PhaseType phaseType, int phaseNumber, UnitInfo unitInfo, Func<ProjectUIF_RESULTS, string> value )
		{
			// The selector is evaluated at once against the stored results.
			return Map( phaseType, phaseNumber, unitInfo, value( _results ) );
		}

		private ScalarMapper Map( PhaseType phaseType, int phaseNumber, UnitInfo unitInfo, string value )
		{
			if ( !value.TryParseDouble( out var result ) )
			{
				// Unparseable text still produces a scalar, with NaN as its value, so the entry
				// stays in the list.
				result = double.NaN;
			}
			else
			{
				if ( _currentType == QuantityType.SolidStateTransferSwitch1VoltagePhaseAngle ||
				     _currentType == QuantityType.SolidStateTransferSwitch2VoltagePhaseAngle )
				{
					// Radians to degrees, e.g. π/2 becomes 90; this runs only for the two
					// transfer-switch angle types and only when parsing succeeded.
					result *= 180.0 / Math.PI;
				}
			}

			var scalarValue = new ScalarValue( new QuantityInfo( _currentType, phaseType, phaseNumber ), unitInfo, result );
			_list.Add( scalarValue );
			return this;
		}

		public IEnumerable<ScalarValue> GetScalarValues()
		{
			// Returns the live list, so values from later Map calls also appear through it.
			return _list;
		}
	}
}
