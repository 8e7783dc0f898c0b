namespace Elsalix.PowerView.PQ.PV
{
    /// <summary>
    /// The quantity a V3 transient trigger watches, as the recorder's settings store it. The
    /// per-phase code of each quantity is the next number, so the two kinds stay two apart.
    /// </summary>
    public enum PVTypeEnum
    {
        Voltage = 0,
        Current = 2
    }
}
