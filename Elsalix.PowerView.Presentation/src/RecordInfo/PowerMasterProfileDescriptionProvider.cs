/*
 * Maps each known profile value to its localized name through a fixed resource key. Values outside
 * the six listed cases return null, so callers must handle a missing description.
 */
using Elsalix.PowerView.PQ;
using Elsalix.PowerView.Presentation.RecordInfo.Interfaces;

namespace Elsalix.PowerView.Presentation.RecordInfo
{
    public class PowerMasterProfileDescriptionProvider : IPowerMasterDescriptionProvider<ProfileEnum>
    {
        public string GetDescription(ProfileEnum clampData)
        {
            switch (clampData)
            {
                case ProfileEnum.Standard:
                {
                    return Localization.GetString("ProfileStandard");
                }
                case ProfileEnum.Eco:
                {
                    // Both eco profiles use resource keys spelled "Valvatec".
                    return Localization.GetString("ProfileValvatec");
                }
                case ProfileEnum.Limited:
                {
                    return Localization.GetString("ProfileLimited");
                }
                case ProfileEnum.Eco31Phase:
                {
                    return Localization.GetString("ProfileValvatec31Phase");
                }
                case ProfileEnum.Eco33Phase:
                {
                    return Localization.GetString("ProfileValvatec33Phase");
                }
                case ProfileEnum.Brisatec:
                {
                    return Localization.GetString("ProfileBrisatec");
                }
                // Any profile value without a case lands here and yields null, until a case and
                // its resource key are added above.
                default:
                {
                    return null;
                }
            }
        }
    }
}
