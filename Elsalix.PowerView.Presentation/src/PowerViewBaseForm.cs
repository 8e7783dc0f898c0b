using System.Windows.Forms;

using Elsalix.PowerView.Presentation.Properties;

namespace Elsalix.PowerView.Presentation
{
    /// <summary>
    /// Base class of all PowerView popup forms
    /// </summary>
    public class PowerViewBaseForm : Form
    {
        /// <summary>
        /// Every derived popup form gets the application icon from resources here.
        /// </summary>
        public PowerViewBaseForm()
        {
            Icon = Resources.Elsalix_PowerView;
        }
    }
}
