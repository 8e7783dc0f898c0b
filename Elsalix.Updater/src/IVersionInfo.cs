namespace Elsalix.Updater
{
    /// <summary>
    /// A version of the program or of an instrument's firmware, with the vendor and architecture
    /// it is meant for.
    /// </summary>
    public interface IVersionInfo
    {
        string Version { get; }
        ICompatibilityInfo Vendor { get; }
        ICompatibilityInfo Architecture { get; }
        bool IsNewerThan(IVersionInfo other);
        bool IsCompatibleWith(IVersionInfo other);
    }
}
