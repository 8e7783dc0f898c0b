namespace Elsalix.PowerView.PQ.PV
{
    /// <summary>
    /// The clamp kinds of a PowerMaster clamp setting (<see cref="PowerMasterClampData.Type"/>, a number
    /// the instrument stores): a smart clamp reports its own range, the transient levels follow it.
    /// </summary>
    public static class PowerMasterClampType
    {
        public const int Smart = 1;
    }
}
