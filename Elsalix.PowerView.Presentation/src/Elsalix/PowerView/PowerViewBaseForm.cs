/*
 * Base form that sets the application icon from resources on every derived window.
 */
using System.Windows.Forms;
using Elsalix.PowerView.Presentation.Properties;

namespace Elsalix.PowerView
{
    public class PowerViewBaseForm : Form
    {
        public PowerViewBaseForm()
        {
            Icon = Resources.Elsalix_PowerView;
        }
    }
}
