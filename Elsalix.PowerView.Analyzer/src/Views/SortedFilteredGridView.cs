using System;
using Equin.ApplicationFramework;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Text;
using System.ComponentModel;
using System.Windows.Forms;
using Elsalix.PowerView.Presentation;
using Elsalix.PowerView.Presentation.TreeModel;
using Elsalix.PowerView.Common;
using Elsalix.PowerView.Controls;
using Elsalix.PowerView.Presentation.ClassLocalization;
using System.Drawing;
using Elsalix.PowerView.Analyzer.Properties;
using Elsalix.PowerView.Presentation.Export;
using System.IO;
using ReportPrinting;
using Elsalix.PowerView.Analyzer.Reports;
using Elsalix.PowerView.Analyzer.ViewControls;

namespace Elsalix.PowerView.Analyzer.Views
{
    /// <summary>
    /// Serve as a base 
    /// A. Requirement to inherit from this class is the requirement that your object inherit from the abstract class ClientizableContainer. 
    ///    All Localizable containers have a factory method for returning a localized list (BindingView of localized object that needs the property
    ///    that needs to be localized.The object that inherits from the abstract class ClientizableContainer needs to implement the IClientizable interface.
    ///    This means that it has the GetLocalizedDataNodeList() and GetLocalizedRow() methods, these return the BindingListView for the whole list
    ///    as it was directly bound to grid as well as a single object that was localized from the one in the model (client version contains the localized property). 
    ///    The IClientizable also contains methods to initialize list/single object of class T. 
    ///            public class SomeLocalizableContainer: ClientizableContainer, IClientizable
    ///            {
    ///                IList<int> times; //a list of times we want to see on the the table
    ///    
    ///                #region IClientizable member
    ///                public BindingList<LocalizedEvent2Row> GetLocalizedRowList()
    ///                {
    ///                    // we localize our content by <LocalizedEvent2Row> object
    ///                    //so "LocalizedEvent2Row" should implement Initialize(int index),Initialize(Data dataNode), TimeInterval property etc.
    ///                    return ToLocalizedBindingListView<LocalizedEvent2Row>(this, times);
    ///                }
    ///            #endregion
    ///            }
    ///</summary>
    [LocalizeResource("Elsalix.PowerView.Analyzer.Properties.Resources", "Elsalix.PowerView.Analyzer.Properties")]
    public abstract class SortedFilteredGridView<T> : SingleView, ISortedFilteredGridView<T> where T : ISupportDataGridInfo, new()
    {
        /// <summary>
        /// used to localize the content for the last Active data node
        /// </summary>
        protected abstract BindingList<T> GetLocalizedRowList(IDataNodeView dataNode);
        /// <summary>
        /// Rebuilt on every right-click: items are cleared and appended again, so a subclass adding
        /// items in AppendMenuItems must not rely on them persisting.
        /// </summary>
        protected readonly ContextMenuStrip _contextMenu = new ContextMenuStrip();

        /// <summary>
        /// control where the grid will find the rows
        /// </summary>
        protected DataGridView _dataGridView;

        /// <summary>
        /// underlying data, wrapped with ListView
        /// </summary>
        protected BindingList<T> _listOfRows;

        protected abstract bool AllowSorting { get; }
        protected abstract bool AllowFiltering { get; }

        /// <summary>
        /// to prevent flashing of the views, brought from the minidrivers 
        /// control will be repopulated if the numberOfColumns changes
        /// </summary>
        int previousNumberOfColumns;

        /// <summary>
        /// Actual last recieved object (IDataNodeView)
        /// </summary>
        protected IDataNodeView LastDataNode { get; private set; }
        /// <summary>
        /// Just a shortcut for _dataGridView
        /// </summary>
        public override System.Windows.Forms.Control Control
        {
            get
            {
                return _dataGridView;
            }
        }

        /// <summary>
        /// Created in InitInternal, so the clipboard menu and ClipboardMenuProvider are null until
        /// the view is initialized.
        /// </summary>
        private SortedFilteredGridViewClipboardMenuProvider<T> _clipboard;

        /// <summary>
        /// This method is kept for compatibility with minidrivers, but it can be either called from within, or 
        /// called from the outside to make it last for the last node.
        /// </summary>
        /// <param name="dataNode">IDataNodeView</param>
        public override void Update(IDataNodeView dataNode)
        {
            // Cleared first so that a null node or a null localized list leaves ContainsData false
            // instead of reporting data from the previous node.
            LastDataNode = null;

            if (dataNode == null)
            {
                return;
            }

            Log.DebugWriteLine(this, "UpdateSingleData begin");

            // The list is replaced even when the result is null; Update(BindingList) then returns
            // early and the grid keeps its old binding.
            _listOfRows = GetLocalizedRowList(dataNode);

            if (_listOfRows != null)
            {
                LastDataNode = dataNode;
            }

            Update(_listOfRows);
        }

        protected virtual DataGridInfo GetDataGridInfo(T instance)
        {
            return instance.DataGridInfo;
        }

        /// <summary>
        /// After the BindingList has been recieved.
        /// </summary>
        /// <param name="localizedList">Binding List of Localized objects</param>
        public virtual void Update(BindingList<T> localizedList)
        {
            _listOfRows = localizedList;

            if (_listOfRows == null)
            {
                return;
            }

            // makes objects available directly from code.
            DataGridInfo dataGridInfo = null;

            // Column layout comes from the first row, so every row in the list is expected to
            // share that row's DataGridInfo.
            if (_listOfRows.Count > 0)
            {
                dataGridInfo = GetDataGridInfo(_listOfRows[0]);
            }
            else
            {
                // An empty list still needs columns, so a throwaway instance supplies the layout;
                // this is why T requires a parameterless constructor.
                dataGridInfo = GetDataGridInfo(new T());
            }

            // Columns are built before binding because AutoGenerateColumns is off; without them
            // the bound grid would show no columns.
            CreateAndAddDataGridColumns(dataGridInfo);

            Log.DebugWriteLine(this, "Now binding to blw");
            // A new BindingListView and BindingSource are made on every update, so any user sort
            // or filter on the previous source is dropped.
            BindingListView<T> blv = new BindingListView<T>(_listOfRows);
            BindingSource bsource = new BindingSource();
            bsource.DataSource = blv;

            Log.DebugWriteLine(this, "Now binding to datagridview");
            // Row headers are hidden while DataSource is swapped and then shown again, to avoid
            // repainting them during the rebind.
            _dataGridView.RowHeadersVisible = false;
            _dataGridView.DataSource = bsource;
            _dataGridView.RowHeadersVisible = true;

            if (dataGridInfo != null && AllowSorting)
            {
                // Sort is applied after binding using "PropertyName ASC", e.g. "Time ASC";
                // DefaultColumnForSorting must not be null when sorting is allowed.
                bsource.Sort = dataGridInfo.DefaultColumnForSorting.PropertyName + " ASC";
            }

            Log.DebugWriteLine(this, "Now invalidating");
            _dataGridView.Invalidate();
            // Runs after binding so the column widths fit the new rows, in line with the
            // DisplayedCells auto-size mode.
            _dataGridView.AutoResizeColumns();
            Log.DebugWriteLine(this, "Done");
        }

        #region ViewChart SupportedGuiControl
        /// <summary>
        /// Sets the control to be used for this view.
        /// </summary>
        /// <param name="control">A control to use for rendering the view.</param>
        public override void SetSupportedGuiControl(Control control)
        {
            // The control must be a DataGridView or the cast throws; it must be set before
            // InitInternal, or no handlers are attached.
            _dataGridView = (DataGridView)control;
        }
        #endregion

        #region ViewChart DataProvider

        public override bool ContainsData
        {
            get
            {
                // LastDataNode is also checked, so a list passed directly to Update(BindingList)
                // without a node does not count as data for reports.
                return LastDataNode != null && _listOfRows != null && _listOfRows.Count > 0;
            }
        }
        #endregion

        protected override void InitInternal()
        {
            // Starts with an empty list, so ContainsData and the export stay well defined before
            // the first update.
            _listOfRows = new BindingList<T>();
            _clipboard = new SortedFilteredGridViewBaseClipboardMenuProvider<T>(this);

            if (_dataGridView != null)
            {
                _dataGridView.AllowUserToAddRows = false;
                _dataGridView.AllowUserToDeleteRows = false;

                // Columns come only from CreateAndAddDataGridColumns; automatic generation would
                // add duplicates of them.
                _dataGridView.AutoGenerateColumns = false;
                _dataGridView.AutoSizeColumnsMode = DataGridViewAutoSizeColumnsMode.DisplayedCells;
                _dataGridView.ColumnHeadersHeightSizeMode = DataGridViewColumnHeadersHeightSizeMode.EnableResizing;

                _dataGridView.AllowUserToResizeRows = false;

                _dataGridView.SelectionMode = DataGridViewSelectionMode.FullRowSelect;
                AttachHandlers();

                // The alternating row color is set here once; it stays the same on later rebinds.
                _dataGridView.AlternatingRowsDefaultCellStyle.BackColor = Color.FromArgb(224, 245, 254);
            }
        }

        void CreateAndAddDataGridColumns(DataGridInfo dataGridInfo)
        {
            // Columns are compared by count only: a new layout with the same number of columns
            // keeps the old columns, which avoids flicker on each update.
            if (dataGridInfo.Count == previousNumberOfColumns)
            {
                return;
            }
            else
            {
                previousNumberOfColumns = dataGridInfo.Count;
            }

            // Clearing removes any column the user resized or reordered, so this only happens when
            // the column count changes.
            _dataGridView.Columns.Clear();
            DataGridInfoColumnProvider colProvider = new DataGridInfoColumnProvider(dataGridInfo);
            colProvider.AllowFiltering = AllowFiltering;
            colProvider.AllowSorting = AllowSorting;

            DataGridViewColumn[] columns = colProvider.CreateDataGridColumns();
            _dataGridView.Columns.AddRange(columns);
        }

        protected virtual void AttachHandlers()
        {
            if (_dataGridView != null)
            {
                _dataGridView.CellFormatting += new DataGridViewCellFormattingEventHandler(dataGridView_CellFormatting);
                _dataGridView.MouseDown += new MouseEventHandler(dataGridView_MouseDown);

                _dataGridView.DataError += new DataGridViewDataErrorEventHandler(_dataGridView_DataError);
            }
        }

        void _dataGridView_DataError(object sender, DataGridViewDataErrorEventArgs e)
        {
            Log.WriteException(
                    this,
                    string.Format("Row:{0},Col:{1}", e.RowIndex, e.ColumnIndex),
                    e.Exception
                );
            // The error is logged and then rethrown, so binding errors are not hidden by the grid.
            e.ThrowException = true;
        }

        protected virtual void DetachHandlers()
        {
            if (_dataGridView != null)
            {
                // Removing a newly created delegate works because delegates compare by target and
                // method, so this matches the instances added in AttachHandlers.
                _dataGridView.CellFormatting -= new DataGridViewCellFormattingEventHandler(dataGridView_CellFormatting);
                _dataGridView.MouseDown -= new MouseEventHandler(dataGridView_MouseDown);
                _dataGridView.DataError -= new DataGridViewDataErrorEventHandler(_dataGridView_DataError);
            }

        }

        void dataGridView_MouseDown(object sender, MouseEventArgs e)
        {
            DataGridView.HitTestInfo hit = _dataGridView.HitTest(e.X, e.Y);

            if (e.Button == MouseButtons.Right)
            {
                //if the row and col are already selected, let's leave the selection as it is
                //otherwise change it to the current selection (i.e. right clicked) cell
                if (hit.RowIndex >= 0 && hit.ColumnIndex >= 0 &&
                    _dataGridView.Rows[hit.RowIndex].Cells[hit.ColumnIndex].Selected == false)
                {
                    // A right-click on an unselected cell replaces the selection, so the copy
                    // command acts on the clicked cell.
                    _dataGridView.ClearSelection();
                    _dataGridView.Rows[hit.RowIndex].Cells[hit.ColumnIndex].Selected = true;
                }

                _contextMenu.Items.Clear();

                AppendMenuItems(_contextMenu);

                _contextMenu.Show(_dataGridView, e.X, e.Y); //show the popup
            }
        }

        protected virtual void AppendMenuItems(ContextMenuStrip contextMenuStrip)
        {
            _clipboard.AppendMenuItems(contextMenuStrip.Items);
        }

        protected override void Dispose(bool disposing)
        {
            DetachHandlers();
            base.Dispose(disposing);
        }

        public class SortedFilteredGridViewReportComponent<T3> : ISimpleReportComponent, IViewComponent where T3 : ISupportDataGridInfo, new()
        {
            private readonly SortedFilteredGridView<T3> _parent;

            public SortedFilteredGridViewReportComponent(SortedFilteredGridView<T3> parent)
            {
                _parent = parent;
            }

            public virtual string Name
            {
                get { return _parent.Text; }
            }

            public virtual bool IsRecordSupported(IDataNodeView recordNode)
            {
                return _parent.IsRecordSupported(recordNode);
            }

            public virtual bool ShouldIncludeByDefault
            {
                get { return true; }
            }

            public virtual void AppendComponent(ReportPrinting.PrintReportBuilder reportBuilder)
            {
                if (!_parent.ContainsData)
                {
                    return;
                }

                reportBuilder.AddText(Name, TextStyle.Heading1);

                // The printed table reads the live DataGridView, so it follows the current
                // on-screen sort and columns rather than _listOfRows order.
                DataGridViewHierarchicalTable dataTable = new DataGridViewHierarchicalTable(_parent._dataGridView);
                IHierarchicalTableRenderer tableSizer = new SimpleHierarchicalTableRenderer();
                IHierarchicalTableCalculator tableLayout = new HierarchicalTableCalculator(dataTable, tableSizer); 
                SectionHierachicalTable tableSection = new SectionHierachicalTable(dataTable, tableSizer, tableLayout);

                // certainly not always correct, but better safe.
                tableSection.WrapShortTables = false;
                // Only added when the view has data, so an empty view adds no heading and no
                // section to the report.
                reportBuilder.AddSection(tableSection);
            }

            public virtual int ComponentPrintOrder
            {
                get { return _parent.SortOrder; }
            }
        }

        public class SortedFilteredGridViewBaseClipboardMenuProvider<T1> : SortedFilteredGridViewClipboardMenuProvider<T1> where T1 : ISupportDataGridInfo, new() 
        {
            public SortedFilteredGridViewBaseClipboardMenuProvider(SortedFilteredGridView<T1> parent) 
                : base(parent) { }

            protected override IExportTable GetExportTable()
            {
                return new SortedFilteredGridViewExportData<T1>(ParentView);
            }

            protected override bool CanCopyIndividualCells
            {
                get { return true; }
            }
        }

        public abstract class SortedFilteredGridViewClipboardMenuProvider<T2> : IClipboardMenuProvider, IViewMenuProvider where T2 : ISupportDataGridInfo, new()
        {
            private readonly SortedFilteredGridView<T2> _parent;

            protected abstract bool CanCopyIndividualCells
            {
                get;
            }

            protected abstract IExportTable GetExportTable();

            protected SortedFilteredGridView<T2> ParentView
            {
                get { return _parent; }
            }

            public SortedFilteredGridViewClipboardMenuProvider(SortedFilteredGridView<T2> parent)
            {
                _parent = parent;
            }

            #region IClipboardMenuProvider Members

            public bool SupportsClipboardMenu
            {
                get { return true; }
            }

            public void AppendMenuItems(ToolStripItemCollection menu)
            {
                Keys copyCellAccelerator = Keys.C | Keys.Control;

                if (CanCopyIndividualCells)
                {
                    menu.Add(new ToolStripMenuItem(Localization.GetString("TableCopyCellMenu"), Resources.TableRowSelectedHS, this.TableCopyCellMenu_Click, copyCellAccelerator));
                    // When a copy-cell item exists, Ctrl+C copies cells and copying the entire
                    // table moves to Ctrl+Shift+C; otherwise the whole table takes Ctrl+C.
                    copyCellAccelerator |= Keys.Shift;
                }

                menu.Add(new ToolStripMenuItem(Localization.GetString("TableCopyEntireTableMenu"), Resources.TableAllSelectedHS, this.TableCopyEntireTableMenu_Click, copyCellAccelerator));
            }

            public void AppendToolbarItems(ToolStripItemCollection toolbar)
            {
                //needed for IViewMenuProvider
            }
            #endregion

            void TableCopyCellMenu_Click(object sender, EventArgs e)
            {
                DataGridView dgv = _parent._dataGridView;

                // With nothing selected the clipboard is left as it is.
                if (dgv.SelectedCells.Count == 0)
                {
                    return;
                }

                PartialExportTable filterdExportTable = new PartialExportTable(
                    /* we will always render the full table and then crop out the desired rows. This is because some fields are dependant on the all of
                     * the field: i.g. average is calculated only if the row contains max, min and avg */
                    this.GetExportTable(),
                    new DataGridViewSelectionRange(dgv)
                    );

                // apply a default renderer, in this case we will copy a tab delimited version to the clipboard.
                TabDelimitedExport renderer = new TabDelimitedExport();
                using (StringWriter stringWriter = new StringWriter())
                {
                    renderer.TransformSingleTable(filterdExportTable, stringWriter);
                    // Unicode text is used so localized headers and values keep their characters
                    // on the clipboard.
                    Clipboard.SetText(stringWriter.ToString(), TextDataFormat.UnicodeText);
                }
            }

            void TableCopyEntireTableMenu_Click(object sender, EventArgs e)
            {
                // apply a default renderer, in this case we will copy a tab delimited version to the clipboard.
                TabDelimitedExport renderer = new TabDelimitedExport();
                using (StringWriter stringWriter = new StringWriter())
                {
                    // The export is built from _listOfRows in list order, so the clipboard can
                    // differ from the grid's current sort.
                    renderer.TransformSingleTable(this.GetExportTable(), stringWriter);
                    Clipboard.SetText(stringWriter.ToString(), TextDataFormat.UnicodeText);
                }
            }
        }

        public class SortedFilteredGridViewExportData<Texp> : IExportTable where Texp : ISupportDataGridInfo, new()
        {
            private readonly string _name;
            private readonly List<IExportColumn> _columns;

            public SortedFilteredGridViewExportData(SortedFilteredGridView<Texp> parent)
            {
                _name = parent.Text;
                _columns = new List<IExportColumn>();

                if (parent._listOfRows == null || parent._listOfRows.Count == 0)
                {
                    return;
                }

                // It assumes that all of the _listOfRows are of the same type, so we pick the first one and get data grid info from it.
                ReadOnlyCollection<IDataColumnInfo> gridInfo = parent._listOfRows[0].DataGridInfo;
                // Each column gets one value per row, e.g. 3 grid columns over 50 rows gives 3
                // arrays of 50 values.
                int colValueCounts = parent._listOfRows.Count;

                for (int i = 0; i < gridInfo.Count; i++)
                {
                    string propertyName = gridInfo[i].PropertyName;

                    // Create an array with values of each row's property.
                    object[] values = new object[colValueCounts];

                    for (int j = 0; j < values.Length; j++)
                    {
                        // Values are read by property name from the raw rows, so the placeholders
                        // set in CellFormatting do not appear in the export.
                        values[j] = PropertyAccessorCache.GetValue(parent._listOfRows[j], propertyName);
                    }

                    _columns.Add(new ExportColumn(gridInfo[i], values));
                }
            }

            #region IExportTable Members

            public string Name
            {
                get { return _name; }
            }

            public IList<IExportColumn> Columns
            {
                get { return _columns; }
            }

            #endregion
        }

        #region SortedFilteredGridView UI handlers

        void dataGridView_CellFormatting(object sender, DataGridViewCellFormattingEventArgs e)
        {
            // Header cells have index -1 and no bound item.
            if (e.RowIndex == -1)
            {
                return;
            }

            // The highlight only applies when the bound row wraps a LocalizedRmsSingleRow; other
            // row types get no highlight.
            ObjectView<LocalizedRmsSingleRow> holder = _dataGridView.Rows[e.RowIndex].DataBoundItem as ObjectView<LocalizedRmsSingleRow>;

            if (holder != null)
            {
                LocalizedRmsSingleRow style = holder.Object;

                if (style is CustomRmsRow)
                {
                    e.CellStyle.BackColor = SystemColors.Control;
                    // A new Font is created on each formatting call for these rows.
                    e.CellStyle.Font = new Font(e.CellStyle.Font, FontStyle.Bold);
                }
            }

            if (e.Value is DateTime)
            {
                DateTime dateTime = (DateTime)e.Value;
                // The max, min and Unix epoch minimum mark an event that did not end, and are
                // shown with the localized text instead of a date.
                if (dateTime == DateTime.MaxValue || dateTime == DateTime.MinValue || dateTime == UnixTime.MinUnixDateTime)
                {
                    e.Value = Localization.EventDidNotEnd;
                }
            }
            else if (e.Value is double)
            {
                double value = (double)e.Value;
                if (double.IsNaN(value))
                {
                    // NaN marks a missing measurement and is shown as "---".
                    e.Value = "---";
                }
            }
        }
        #endregion

        public override Control GetDefaultGuiControl()
        {
            DataGridView control = new DataGridView();

            // The new control is stored before it is returned, so InitInternal can attach handlers
            // to it.
            SetSupportedGuiControl(control);

            return control;
        }

        public override IClipboardMenuProvider ClipboardMenuProvider
        {
            get
            {

                return _clipboard;
            }
        }
    }
}
