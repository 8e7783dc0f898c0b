using System.Windows.Forms;
using Elsalix.PowerView.Analyzer.RemoteConfiguration;

namespace Elsalix.PowerView.Analyzer
{
    /// <summary>
    /// The main window's Instrument menu: the jobs that start with the detection of the connected
    /// instrument (MDIParentForm.Instrument.cs), then the legacy remote configuration, which opens
    /// its own port on the configured connection, and the V3 one (MDIParentForm.RemoteConfigurationV3.cs).
    /// </summary>
    public partial class MDIParentForm
    {
        partial void AddDetectionJobMenus();
        partial void AddRemoteConfigurationV3Menu();

        partial void AddInstrumentMenus()
        {
            AddDetectionJobMenus();
            InstrumentMenu.DropDownItems.Add("Remote &configuration...", Properties.Resources.Config,
                (s, e) => new PQRemoteConfigForm(ViewOptions.Current.Debug.AllowRemoteConfigDebugTerminal).Show(this));
            AddRemoteConfigurationV3Menu();
        }
    }
}
