/*
 * Base for grid views of rows of type T. Sorting, filtering and extra context menu items are
 * turned off, every record and data type is accepted, and Update binds the given list straight to
 * the grid control.
 */
using System.ComponentModel;
using System.Windows.Forms;

using DevExpress.XtraGrid;

using Elsalix.PowerView.Presentation;
using Elsalix.PowerView.Presentation.ClassLocalization;
using Elsalix.PowerView.Presentation.TreeModel;

namespace Elsalix.PowerView.Analyzer.Views
{
    internal abstract class QualityCriteriaTabularView<T> : SortedFilteredXtraGridView<T> where T : ISupportDataGridInfo, new()
    {
        private MyGridControl _control;

        /// <summary>
        /// Returns a new empty list on each call; the rows shown come from the list passed to
        /// Update.
        /// </summary>
        protected override BindingList<T> GetLocalizedRowList(IDataNodeView dataNode) => new BindingList<T>();

        protected override bool AllowSorting => false;

        protected override bool AllowFiltering => false;

        public override bool IsDataSupported(DataNodeType dataNodeType) => true;

        public override bool IsRecordSupported(IDataNodeView recordDataNode) => true;

        public QualityCriteriaTabularView(Control ctrl)
        {
            SetSupportedGuiControl(ctrl);
        }

        protected override void AppendMenuItems(ContextMenuStrip contextMenuStrip)
        { }

        public override void Update(BindingList<T> list)
        {
            _control.DataSource = list;
        }

        /// <summary>
        /// The control must be a MyGridControl. Any other control leaves _control null, and Update
        /// then throws a NullReferenceException.
        /// </summary>
        public override void SetSupportedGuiControl(Control control) => _control = control as MyGridControl;

        public override string Text => Localization.GetString("ViewEn50160Tabular");
        public override string Name => Localization.GetInvariantString("ViewEn50160Tabular");

        public override int SortOrder => 1;

        public override int FocusPriority => 1;
    }
}
