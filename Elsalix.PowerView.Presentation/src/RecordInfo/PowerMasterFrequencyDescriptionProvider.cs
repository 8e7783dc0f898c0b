/*
 * Formats a frequency setting as hertz text, except that exactly 55 is shown as the localized
 * "Vfd" string instead of a frequency.
 */
using Elsalix.PowerView.Presentation.RecordInfo.Interfaces;

namespace Elsalix.PowerView.Presentation.RecordInfo
{
    public class PowerMasterFrequencyDescriptionProvider : IPowerMasterDescriptionProvider<double>
    {
        public string GetDescription(double clampData)
        {
            if (clampData.Equals(55))
            {
                return Localization.GetString("Vfd");
            }
            
            return Localization.GetValueWithUnit(clampData, PowerView.PQ.Unit.Hertz);
        }
    }
}
