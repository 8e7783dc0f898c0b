namespace Elsalix.Updater
{
    /// <summary>
    /// A package in the update repository: its id, the login to it and how its release and file
    /// names carry the version.
    /// </summary>
    public interface IPackageInfo
    {
        int ID { get; }
        string UserName { get; }
        string Pwd { get; }
        IVersionInfo ParseReleaseVersion(string releaseName);
        IVersionInfo ParseFileVersion(string fileName);
    }
}
