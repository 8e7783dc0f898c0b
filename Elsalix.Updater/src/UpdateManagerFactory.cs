namespace Elsalix.Updater
{
    /// <summary>
    /// Creates the update managers for the program and for an instrument's firmware, both over
    /// the update service (GForgeUpdateManager) with the package that each is released in.
    /// </summary>
    public static class UpdateManagerFactory
    {
        /// <summary>
        /// The installed program's version: the updater's assembly version, as it is installed with
        /// the program.
        /// </summary>
        public static IVersionInfo PowerViewVersionInfo
        {
            get { return new VersionInfo(typeof(UpdateManagerFactory).Assembly.GetName().Version.ToString()); }
        }

        public static IUpdateManager CreateForPowerView(IVersionInfo currentVersion)
        {
            return new GForgeUpdateManager(new PowerViewPackageInfo(), currentVersion);
        }

        public static IUpdateManager CreateForInstrument(IVersionInfo firmwareVersion)
        {
            return new GForgeUpdateManager(new VelraDexPackageInfo(), firmwareVersion);
        }
    }
}
