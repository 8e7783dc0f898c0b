/*
 * Keeps the base background update behaviour but extracts each downloaded archive into the same
 * directory the zip sits in.
 */
namespace Elsalix.Updater
{
    public class InstrumentBackgroundUpdate : BackgroundUpdate
    {
        public InstrumentBackgroundUpdate(IUpdateManager updateManager, IVersionInfo installedVersion)
            : base(updateManager, installedVersion)
        {}

        protected override string GetExtractTargetPath(string zipDirectory)
        {
            return zipDirectory;
        }
    }
}
