/*
 * Maps a profile to the structure size that the duration calculator multiplies by duration. The
 * two providers differ only for PROFILE3 (40448 here, 39424 in the Hw5 provider) and PROFILE5,
 * which the Hw5 provider leaves to the default of 39424 instead of 4608. Unlisted profiles get
 * 39424 from both providers.
 */
using Elsalix.PowerView.PQ;

namespace Elsalix.PowerView.Analyzer.RemoteConfiguration
{
    public class StructureSizeProvider : IStructureSize
    {
        public int GetStructureSize(ProfileEnum profile)
        {
            switch (profile)
            {
                case ProfileEnum.PROFILE3:
                    return 40448;
                case ProfileEnum.PROFILE2:
                case ProfileEnum.PROFILE5:
                    return 4608;
                case ProfileEnum.PROFILE1:
                case ProfileEnum.PROFILE4:
                case ProfileEnum.PROFILE6:
                    return 1536;
                default:
                    return 39424;
            }
        }
    }

    public class StructureSizeProviderHw5 : IStructureSize
    {
        public int GetStructureSize(ProfileEnum profile)
        {
            switch (profile)
            {
                case ProfileEnum.PROFILE3:
                    return 39424;
                case ProfileEnum.PROFILE2:
                    return 4608;
                case ProfileEnum.PROFILE1:
                case ProfileEnum.PROFILE4:
                case ProfileEnum.PROFILE6:
                    return 1536;
                default:
                    return 39424;
            }
        }
    }
}
