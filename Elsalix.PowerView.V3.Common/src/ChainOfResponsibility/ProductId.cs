namespace Elsalix.PowerView.V3.Common.ChainOfResponsibility
{
    /// <summary>
    /// The instrument id of the file version (its leading digit, 312 gives 3). The numbers follow
    /// the other instrument-id switches of V3.Common (CustomerNameReadCmd, ActiveHarmonicsProvider): ids
    /// 1 to 3 change behaviour with the firmware, 4 and 5 do not.
    /// </summary>
    public enum ProductId
    {
        ELSALIX_CLASS_A_POWER_QUALITY_RECORDER_0_2_IEC61000_4_30 = 1,
        MI3092_POWER_QUALITY_RECORDER_CLASS_S = 2,
        ELSALIX_5_2_CLASS_A_RECORDER_IEC_61000_4_30 = 3,
        ELSALIX_5_2_CLASS_S_RECORDER_IEC_61000_4_30 = 4,
        Helios = 5
    }
}
