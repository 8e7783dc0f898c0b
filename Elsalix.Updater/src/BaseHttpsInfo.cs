namespace Elsalix.Updater
{
    /// <summary>
    /// Base of the HTTPS package descriptions (PowerViewHttpsInfo, PQFamilyHttpsInfo).
    /// </summary>
    public class BaseHttpsInfo
    {
    }
}
