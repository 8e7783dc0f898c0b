using System.Collections.Generic;
using System.Windows.Forms;
using DevExpress.XtraGrid;
using Elsalix.PowerView.Analyzer.ViewControls;
using Elsalix.PowerView.Analyzer.WindowsForms.Resources;
using Elsalix.PowerView.PQ;

namespace Elsalix.PowerView.Analyzer.Views
{
    /// <summary>
    /// The system alarms of a record: the instrument's system information (name and value rows)
    /// beside the table of system events (time stamp and type).
    /// </summary>
    public class SystemAdvancedAlarmsPanel : UserControl, ISupportGridControl
    {
        private readonly MyGridControl _events = new MyGridControl { Dock = DockStyle.Fill };
        private readonly MyGridControl _systemInformation = new MyGridControl { Dock = DockStyle.Fill };

        public SystemAdvancedAlarmsPanel()
        {
            InitGrid(_events);
            InitGrid(_systemInformation);

            var split = new SplitContainer { Dock = DockStyle.Fill };
            split.Panel1.Controls.Add(_systemInformation);
            split.Panel1.Controls.Add(new Label { Text = SystemAdvancedAlarmsPanelResources.SystemInformation, Dock = DockStyle.Top });
            split.Panel2.Controls.Add(_events);
            Controls.Add(split);
        }

        private static void InitGrid(MyGridControl grid)
        {
            var view = new MyGridView { GridControl = grid };
            view.OptionsBehavior.Editable = false;
            view.OptionsBehavior.ReadOnly = true;
            view.OptionsView.ShowGroupPanel = false;
            grid.MainView = view;
        }

        /// <summary>
        /// The grid of the system events.
        /// </summary>
        public GridControl GridControl
        {
            get { return _events; }
        }

        /// <summary>
        /// The grid of the instrument's system information.
        /// </summary>
        public GridControl SystemInformation
        {
            get { return _systemInformation; }
        }

        public InstrumentInformationPresenter SystemInformationData
        {
            set { _systemInformation.DataSource = value == null ? null : value.GetInformation(); }
        }

        public IEnumerable<PQSystemAlarm> EventsData
        {
            set { _events.DataSource = value == null ? null : new List<PQSystemAlarm>(value); }
        }
    }

    /// <summary>
    /// The native system alarms of a record as text.
    /// </summary>
    public class SystemAlarmsPanel : UserControl
    {
        public readonly TextBox txtContent = new TextBox
        {
            Multiline = true,
            ReadOnly = true,
            ScrollBars = ScrollBars.Both,
            Dock = DockStyle.Fill,
            Font = new System.Drawing.Font(System.Drawing.FontFamily.GenericMonospace, 9f)
        };

        public SystemAlarmsPanel()
        {
            Controls.Add(txtContent);
        }
    }
}
