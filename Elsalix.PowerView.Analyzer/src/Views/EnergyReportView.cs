/*
 * Exposes an EnergyReportMain control, built around its own EnergyReportMainVM, as a multiple view
 * that keeps no data of its own and ignores node updates and clears. GetDefaultGuiControl creates
 * the view model and control, while SetSupportedGuiControl adopts a control passed in from
 * outside. Every record and every data node type is accepted, and the view asks the control
 * whether it holds any records.
 */
using System.Collections.Generic;
using System.Windows.Forms;
using Elsalix.PowerView.Presentation;
using Elsalix.PowerView.Reporting.Energy;
using Elsalix.PowerView.Presentation.TreeModel;

namespace Elsalix.PowerView.Analyzer.Views
{
    /// <summary>
    /// Multiple view that hosts the energy report control; the control holds all state.
    /// </summary>
    public class EnergyReportView : MultipleView
    {
        #region Protected Members

        /// <summary>
        /// Null until GetDefaultGuiControl or SetSupportedGuiControl runs; both Control and
        /// ContainsData read it.
        /// </summary>
        private EnergyReportMain _ctl;
        /// <summary>
        /// Only GetDefaultGuiControl sets this; adopting a control through SetSupportedGuiControl
        /// leaves it unchanged.
        /// </summary>
        private EnergyReportMainVM _energyReportMainVm;
        #endregion

        #region MultipleView Overrides

        public override Control Control
        {
            get
            {
                return _ctl;
            }
        }

        public override void SetSupportedGuiControl(Control control)
        {
            // The as cast turns a control of any other type into null, which is the same state as
            // before any control is set.
            _ctl = control as EnergyReportMain;
        }

        protected override void InitInternal()
        {
        }

        public override void Clear()
        {
        }

        public override string Text
        {
            get
            {
                return Localization.GetString("ViewNameEnergyReportMain");
            }
        }

        public override int SortOrder
        {
            get
            {
                return 5000;
            }
        }

        public override int FocusPriority
        {
            get
            {
                return 10000;
            }
        }

        public override string Name
        {
            get
            {
                return "Energy report main";
            }
        }

        public override Control GetDefaultGuiControl()
        {
            // A new view model and control are created on each call, replacing any earlier
            // instance.
            _energyReportMainVm = new EnergyReportMainVM();
            _ctl = new EnergyReportMain(_energyReportMainVm);
            return _ctl;
        }

        /// <summary>
        /// The checked nodes are not passed on to the control, so the view's content does not
        /// follow the tree's checks.
        /// </summary>
        public override void UpdateMultiple(IEnumerable<IDataNodeView> checkedNodes)
        {
        }

        /// <summary>
        /// Accepts every record node.
        /// </summary>
        public override bool IsRecordSupported(IDataNodeView recordDataNode)
        {
            return true;
        }
        /// <summary>
        /// Accepts every data node type.
        /// </summary>
        public override bool IsDataSupported(DataNodeType dataNodeType)
        {
            return true;
        }
        public override bool ContainsData
        {
            get
            {
                // Throws if no control has been created or set yet.
                return _ctl.Containsrecords();
            }
        }
        #endregion
    }
}
