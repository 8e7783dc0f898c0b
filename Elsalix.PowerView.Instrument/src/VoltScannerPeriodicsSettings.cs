/*
 * Holds one setting, IpDuration, kept in the field _averageT with no range check.
 */
namespace Elsalix.PowerView.Instrument
{
	public class VoltScannerPeriodicsSettings
	{
		private double _averageT;

		public double IpDuration
		{
			get
			{
				return _averageT;
			}
			set
			{
				_averageT = value;
			}
		}
	}
}
