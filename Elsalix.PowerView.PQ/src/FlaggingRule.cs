/*
 * Decides from a sample's flag value whether that sample takes part in a calculation.
 * CreateForQuantity picks the filtering rule, since ShouldFlagQuantity returns true for every
 * quantity.
 */
using System.Collections.Generic;

namespace Elsalix.PowerView.PQ // PV3 .CALCULATIONS.QUANTITIES
{
	internal class FlaggingRule : IFlaggingRule
	{
		private FlaggingRule()
		{}

		private static readonly List< QuantityType > _quantitiesToFlag =
			new List< QuantityType >( new[] {
				QuantityType.Voltage,
				QuantityType.Frequency,
				QuantityType.Frequency10s } );

		public static IFlaggingRule CreateForQuantity( QuantityInfo qInfo )
		{
			if ( ShouldFlagQuantity( qInfo ) )
			{
				return new FlaggingRule();
			}
			return new IncludeAllFlaggingRule();
		}

		private static bool ShouldFlagQuantity( QuantityInfo qInfo ) 
		{ return true; }

		private static IpFlags _flagsToDismiss = IpFlags.All;

		#region IFlaggingRule implementation

		/// <summary>
		/// The float is converted to IpFlags, which drops any fraction. A sample is kept only when
		/// none of its bits overlap _flagsToDismiss; e.g. flags 0 are kept.
		/// </summary>
		public bool ShouldInclude( float flags )
		{ return ( ( IpFlags ) flags & _flagsToDismiss ) == 0; }

		#endregion

		private class IncludeAllFlaggingRule : IFlaggingRule
		{
			#region IFlaggingRule implementation

			public bool ShouldInclude( float flags )
			{ return true; }

			#endregion
		}
	}
}
