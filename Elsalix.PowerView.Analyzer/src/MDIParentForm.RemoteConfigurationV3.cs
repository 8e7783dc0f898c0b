using Elsalix.PowerView.Analyzer.RemoteConfiguration;

namespace Elsalix.PowerView.Analyzer
{
    /// <summary>
    /// The Instrument menu's V3 remote configuration: the recorders of the detected instrument
    /// are configured over the detected connection (the legacy form opens its own port).
    /// </summary>
    public partial class MDIParentForm
    {
        partial void AddRemoteConfigurationV3Menu()
        {
            InstrumentMenu.DropDownItems.Add("Remote configuration &V3...", Properties.Resources.Config, (s, e) =>
            {
                var detection = DetectInstrument(this);
                if (detection != null) new PVRemoteConfigForm(detection).Show(this);
            });
        }
    }
}
