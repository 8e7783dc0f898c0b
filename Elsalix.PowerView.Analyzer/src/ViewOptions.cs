using System.Windows.Forms;
using Elsalix.PowerView.Common;

namespace Elsalix.PowerView.Analyzer
{
    /// <summary>
    /// All program settings, saved together as Elsalix.PowerView.v3.config in the user's
    /// application data folder (the updater reads the culture from the same file).
    /// </summary>
    public class ViewOptions : SettingsHelper<ViewOptions>
    {
        private static readonly string FileName = UserFolders.GetApplicationDataPath(@"\Elsalix\PowerView") + "Elsalix.PowerView.v3.config";

        public override string DefaultFileName => FileName;

        public override string Version { get; set; } = Application.ProductVersion;

        public DisplayViewOptions Display { get; set; } = new DisplayViewOptions();

        public ConfigOptions Config { get; set; } = new ConfigOptions();

        public EnvironmentOptions Environment { get; set; } = new EnvironmentOptions();

        public ConnectionOptions Connection { get; set; } = new ConnectionOptions();

        public DebugViewOptions Debug { get; set; } = new DebugViewOptions();
    }
}
