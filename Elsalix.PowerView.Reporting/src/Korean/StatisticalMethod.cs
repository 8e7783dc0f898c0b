/*
 * Statistical method choice with fixed values 0 and 1, so stored or cast numbers stay the same if
 * members are reordered.
 */
using Elsalix.PowerView.Reporting.Korean.Resources;

namespace Elsalix.PowerView.Reporting.Korean
{
    public enum StatisticalMethod
    {
        [EnumDisplayName("StatisticalMethod_JobRegulatory")]
        JobRegulatory = 0,

        [EnumDisplayName("StatisticalMethod_Iec61000_4_30")]
        Iec61000_4_30 = 1
    }
}
