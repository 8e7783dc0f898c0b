namespace Elsalix.PowerView.V3.Common.PQBuilding
{
    using Elsalix.PowerView.PQ;

    /// <summary>
    /// This interface is designed for creating various PQRecordSettings.
    /// </summary>
    public interface IPQRecordSettingBuilder
    {
        /// <summary>
        /// Creates PQRecordSetting instance.
        /// </summary>
        /// <returns>Returns created instance.</returns>
        PQRecordSetting Create();
    }
}
