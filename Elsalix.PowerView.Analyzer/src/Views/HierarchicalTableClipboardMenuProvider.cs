/*
 * Adds two copy commands for a hierarchical table to a context menu and a toolbar: one copies a
 * preset partial range, the other the whole table. Both export through TabDelimitedExport into a
 * string and put the text on the clipboard. The menu items carry Ctrl+C and Ctrl+Shift+C, while
 * the toolbar buttons have no shortcut.
 */
using System;
using System.Windows.Forms;
using Elsalix.PowerView.Analyzer.Properties;
using Elsalix.PowerView.Common;
using Elsalix.PowerView.Presentation;
using Elsalix.PowerView.Presentation.Export;

namespace Elsalix.PowerView.Analyzer.Views
{
    public class HierarchicalTableClipboardMenuProvider : IClipboardMenuProvider, IViewMenuProvider
    {
        private readonly IHierarchicalTable _table;
        /// <summary>
        /// Fixed at construction and never updated here, so the partial copy always uses this
        /// range.
        /// </summary>
        private readonly IPartialTableRange _partialRange;

        public HierarchicalTableClipboardMenuProvider(IHierarchicalTable table, IPartialTableRange partialRange)
        {
            _table = table;
            _partialRange = partialRange;
        }

        /// <summary>
        /// Builds the range from zero and the table's row and data-column counts, which are read
        /// once, at this point.
        /// </summary>
        public HierarchicalTableClipboardMenuProvider(IHierarchicalTable table)
            :this(table, new PartialTableRange(0, table.NumberOfRows, 0, table.NumberOfDataColumns))
        {
        }

        public bool SupportsClipboardMenu
        {
            get { return true; }
        }

        public void AppendMenuItems(ToolStripItemCollection menu)
        {
            menu.Add(new ToolStripMenuItem(
                Localization.GetString("TableCopyCellMenu"),
                Resources.TableRowSelectedHS,
                TableCopyCellMenu_Click,
                Keys.Control | Keys.C));

            menu.Add(new ToolStripMenuItem(
                Localization.GetString("TableCopyEntireTableMenu"),
                Resources.TableAllSelectedHS,
                TableCopyEntireTableMenu_Click,
                Keys.Control | Keys.Shift | Keys.C));
        }

        public void AppendToolbarItems(ToolStripItemCollection toolbar)
        {
            toolbar.Add(new ToolStripButton(
                Localization.GetString("TableCopyCellMenu"),
                Resources.TableRowSelectedHS,
                TableCopyCellMenu_Click ));

            toolbar.Add(new ToolStripButton(
                Localization.GetString("TableCopyEntireTableMenu"),
                Resources.TableAllSelectedHS,
                TableCopyEntireTableMenu_Click));
        }

        private void TableCopyCellMenu_Click(object sender, EventArgs e)
        {
            CopyTable(true);
        }

        private void TableCopyEntireTableMenu_Click(object sender, EventArgs e)
        {
            CopyTable(false);
        }

        /// <summary>
        /// The whole table is wrapped for export first. For a partial copy that wrapper is wrapped
        /// again with the stored range, so both paths share one export and clipboard step.
        /// </summary>
        private void CopyTable(bool selectedCellsOnly)
        {
            var transformer = new TabDelimitedExport();

            IExportTable mainTable = new HierarchicalTableExportTable(_table, string.Empty);
            IExportTable table = mainTable;
            if (selectedCellsOnly)
                table = new PartialExportTable(mainTable, _partialRange);

            using (var writer = new System.IO.StringWriter())
            {
                transformer.TransformSingleTable(table, writer);
                // Clipboard.SetText needs an STA thread and throws on an empty string.
                Clipboard.SetText(writer.ToString());
            }
        }
    }
}
