/*
 * Keeps at most one live energy report window: Instance builds a new form only when none exists or
 * the last one was disposed, and otherwise returns the same one. The constructor lays out the
 * designer's report control, then Init hands that control the static Settings and a fresh view
 * model. Settings is read only when a new form is built, so it must be set before Instance first
 * creates one. Closing the form asks the report control to stop.
 */
using System.Windows.Forms;
using Elsalix.PowerView.Presentation;

namespace Elsalix.PowerView.Reporting.Energy
{
    public partial class EnergyForm : PowerViewBaseForm
    {
        #region Fields

        private static EnergyForm _instance = null;

        public static EnergyReportSettings Settings;

        #endregion Fields

        #region Properties

        public EnergyReportMainVM ViewModel { get { return this.energyReportMain1.ViewModel; } }

        public static EnergyForm Instance
        {
            get
            {
                if(InstanceNotExistant)
                {
                    _instance = new EnergyForm();
                }

                return _instance;
            }
        }

        /// <summary>
        /// A closed form is disposed, so this turns true again and the next Instance call builds a
        /// new window rather than handing back a dead one.
        /// </summary>
        public static bool InstanceNotExistant => _instance == null || _instance.IsDisposed;

        #endregion Properties
        
        #region Initialization
        
        private EnergyForm()
        {
            this.InitializeComponent();
            this.Init(); 
        }

        #endregion Initialization
        
        #region Methods

        private void Init()
        {
            EnergyReportMainVM viewModel = new EnergyReportMainVM();
            // This replaces the designer's default settings with the static Settings, which may be
            // null if nothing assigned it first.
            this.energyReportMain1.Settings = Settings;
            this.energyReportMain1.ViewModel = viewModel;
            this.energyReportMain1.Init();
        }

        private void EnergyForm_FormClosed(object sender, FormClosedEventArgs e)
        {
            this.energyReportMain1.RequestStop();
        }

        #endregion Methods
    }
}
