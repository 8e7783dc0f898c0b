using Elsalix.PowerView.PQ;

namespace Elsalix.PowerView.Presentation.V3
{
    /// <summary>
    /// Abstraction of power mater frequency description provider
    /// </summary>
	public class PowerMasterFrequencyDescriptionProvider : IPowerMasterDescriptionProvider<double>
	{
		/// <summary>
		/// Only exactly 50 or 60 Hz is shown as a number. Any other value shows the "Vfd" text.
		/// </summary>
		public string GetDescription(double freq)
		{
			if (freq == 50.0 || freq == 60.0)
			{
				return Localization.GetValueWithUnit(freq, Unit.Hertz);
			}
			return Localization.GetString("Vfd");
		}
	}
}
