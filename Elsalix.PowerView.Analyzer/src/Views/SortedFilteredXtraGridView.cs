using System;
using Equin.ApplicationFramework;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Text;
using System.Windows.Forms;

using DevExpress.XtraGrid;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Views.Grid;
using DevExpress.XtraGrid.Views.Base;

using Elsalix.PowerView.Presentation;
using Elsalix.PowerView.Presentation.ClassLocalization;
using Elsalix.PowerView.Presentation.TreeModel;
using Elsalix.PowerView.Presentation.Export;

using Elsalix.PowerView.Common;
using Elsalix.PowerView.Analyzer.Properties;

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
    public abstract class SortedFilteredXtraGridView<T> : SingleView where T : ISupportDataGridInfo, new()
    {
        /// <summary>
        /// used to localize the content for the last Active data node
        /// </summary>
        protected abstract BindingList<T> GetLocalizedRowList(IDataNodeView dataNode);

        /// <summary>
        /// control where the grid will find the rows
        /// </summary>
        internal GridControl _dataGridView;
        /// <summary>
        /// underlying data, wrapped with ListView
        /// </summary>
        protected BindingList<T> _listOfRows;
        private readonly ContextMenuStrip _contextMenu = new ContextMenuStrip();

        private SortedFilteredXtraGridViewClipboardMenuProvider<T> _clipboard;

        protected abstract bool AllowSorting { get; }
        protected abstract bool AllowFiltering { get; }

        /// <summary>
        /// Actual last recieved object (IDataNodeView)
        /// </summary>
        protected IDataNodeView LastDataNode { get; set; }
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
        /// This method is kept for compatibility with minidrivers, but it can be either called from within, or 
        /// called from the outside to make it last for the last node.
        /// </summary>
        /// <param name="dataNode">IDataNodeView</param>
        public override void Update(IDataNodeView dataNode)
        {
            // Cleared first so that a null node or a null list leaves LastDataNode unset.
            LastDataNode = null;

            if (dataNode == null)
            {
                return;
            }

            Log.DebugWriteLine(this, "UpdateSingleData begin");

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
            DataGridInfo dataGridInfo;

            // Layout comes from the first row, or from a new T when the list is empty; here it is
            // used only for the default sort.
            if (_listOfRows.Count > 0)
            {
                dataGridInfo = GetDataGridInfo(_listOfRows[0]);
            }
            else
            {
                dataGridInfo = GetDataGridInfo(new T());
            }

            Log.DebugWriteLine(this, "Now binding to blw");
            BindingListView<T> blv = new BindingListView<T>(_listOfRows);
            // A new source on each update drops the previous sort and filter.
            BindingSource bsource = new BindingSource() { DataSource = blv };

            _dataGridView.DataSource = bsource;

            if (dataGridInfo != null && AllowSorting)
            {
                // Sorting is set after binding; DefaultColumnForSorting must not be null when
                // sorting is allowed.
                bsource.Sort = dataGridInfo.DefaultColumnForSorting.PropertyName + " ASC";
            }

            _dataGridView.Invalidate();
        }

        #region ViewChart SupportedGuiControl
        /// <summary>
        /// Sets the control to be used for this view.
        /// </summary>
        /// <param name="control">A control to use for rendering the view.</param>
        public override void SetSupportedGuiControl(Control control)
        {
            // The control must be a GridControl or the cast throws.
            _dataGridView = (GridControl)control;
        }
        #endregion

        #region ViewChart DataProvider

        public override bool ContainsData
        {
            get
            {
                // Unlike the DataGridView variant, LastDataNode is not checked, so a list passed
                // directly to Update counts as data.
                return _listOfRows != null && _listOfRows.Count > 0;
            }
        }
        #endregion

        protected override void InitInternal()
        {
            _listOfRows = new BindingList<T>();
            _clipboard = new SortedFilteredXtraGridViewBaseClipboardMenuProvider<T>(this);

            if (_dataGridView != null)
            {
                AttachHandlers();
            }
        }

        protected virtual void AttachHandlers()
        {
            if (_dataGridView != null)
            {
                _dataGridView.MouseDown += new MouseEventHandler(dataGridView_MouseDown);
            }
        }

        protected virtual void DetachHandlers()
        {
            if (_dataGridView != null)
            {
                _dataGridView.MouseDown -= new MouseEventHandler(dataGridView_MouseDown);
            }

        }

        void dataGridView_MouseDown(object sender, MouseEventArgs e)
        {
            // The selection is not changed on right-click, so copying cells uses whatever rows are
            // already selected.
            if (e.Button == MouseButtons.Right)
            {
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

        public class SortedFilteredXtraGridViewExportData<Texp> : IExportTable where Texp : ISupportDataGridInfo, new()
        {
            private readonly string _name;
            private readonly List<IExportColumn> _columns;

            public SortedFilteredXtraGridViewExportData(SortedFilteredXtraGridView<Texp> parent)
            {
                _name = parent.Text;
                _columns = new List<IExportColumn>();

                if (parent._listOfRows == null || parent._listOfRows.Count == 0)
                {
                    return;
                }

                // It assumes that all of the _listOfRows are of the same type, so we pick the first one and get data grid info from it.
                ReadOnlyCollection<IDataColumnInfo> gridInfo = parent._listOfRows[0].DataGridInfo;
                int colValueCounts = parent._listOfRows.Count;

                for (int i = 0; i < gridInfo.Count; i++)
                {
                    string propertyName = gridInfo[i].PropertyName;

                    // Create an array with values of each row's property.
                    object[] values = new object[colValueCounts];

                    for (int j = 0; j < values.Length; j++)
                    {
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

        #region ClipboardMenu provider (common code for system and tarrif view beside the _dataGridView thing)

        public abstract class SortedFilteredXtraGridViewClipboardMenuProvider<T2> : IClipboardMenuProvider, IViewMenuProvider where T2 : ISupportDataGridInfo, new()
        {
            private readonly SortedFilteredXtraGridView<T2> _parent;

            protected abstract bool CanCopyIndividualCells
            {
                get;
            }

            protected SortedFilteredXtraGridView<T2> ParentView
            {
                get { return _parent; }
            }

            public SortedFilteredXtraGridViewClipboardMenuProvider(SortedFilteredXtraGridView<T2> parent)
            {
                _parent = parent;
            }

            protected abstract IExportTable GetExportTable();

            #region IClipboardMenuProvider Members

            public bool SupportsClipboardMenu
            {
                get { return true; }
            }

            public void AppendMenuItems(ToolStripItemCollection menu)
            {
                // When a copy-cell item exists, copying the entire table gets Ctrl+Shift+C instead
                // of Ctrl+C.
                Keys copyCellAccelerator = Keys.C | Keys.Control;

                if (CanCopyIndividualCells)
                {
                    menu.Add(new ToolStripMenuItem(Localization.GetString("TableCopyCellMenu"), Resources.TableRowSelectedHS, this.TableCopyCellMenu_Click, copyCellAccelerator));
                    copyCellAccelerator |= Keys.Shift;
                }

                menu.Add(new ToolStripMenuItem(Localization.GetString("TableCopyEntireTableMenu"), Resources.TableAllSelectedHS, this.TableCopyEntireTableMenu_Click, copyCellAccelerator));
            }

            public void AppendToolbarItems(ToolStripItemCollection toolbar)
            {
            }

            #endregion

            void TableCopyCellMenu_Click(object sender, EventArgs e)
            {
                // Copies from the view that has focus, using display text, so the grid's
                // formatting, sort and filter appear in the output.
                GridView view = _parent._dataGridView.FocusedView as GridView;

                string rowContent = "";

                //for construction of header row of the table
                for (int i = 0; i < view.VisibleColumns.Count; i++)
                {
                    rowContent += view.VisibleColumns[i].Caption;

                    if (i != view.VisibleColumns.Count - 1)
                    {
                        rowContent += "\t";
                    }
                }

                // The header row is always followed by CRLF; data rows have no trailing line break
                // after the last one.
                rowContent += "\r\n";

                for (int r = 0; r <= view.SelectedRowsCount - 1; r++)
                {
                    // GetSelectedRows returns row handles in the focused view, and they are used
                    // directly with GetRowCellDisplayText.
                    int selectedRow = view.GetSelectedRows()[r];

                    for (int c = 0; c < view.VisibleColumns.Count; c++)
                    {
                        rowContent += view.GetRowCellDisplayText(selectedRow, view.VisibleColumns[c]);

                        if (c != view.VisibleColumns.Count - 1)
                        {
                            rowContent += "\t";
                        }

                        
                    }

                    if (r != view.SelectedRowsCount - 1)
                    {
                        rowContent += "\r\n";
                    }
                }

                // With no rows selected, only the header line is copied.
                Clipboard.SetText(rowContent);
            }

            void TableCopyEntireTableMenu_Click(object sender, EventArgs e)
            {
                GridView view = _parent._dataGridView.FocusedView as GridView;

                string rowContent = "";

                //for construction of header row of the table
                for (int i = 0; i < view.VisibleColumns.Count; i++)
                {
                    rowContent += view.VisibleColumns[i].Caption;

                    if (i != view.VisibleColumns.Count - 1)
                    {
                        rowContent += "\t";
                    }
                }

                rowContent += "\r\n";

                // RowCount counts only the rows visible after filtering, so copying the entire
                // table leaves out rows that are filtered away.
                for (int r = 0; r < view.RowCount; r++)
                {
                    for (int c = 0; c < view.VisibleColumns.Count; c++)
                    {
                        rowContent += view.GetRowCellDisplayText(r, view.VisibleColumns[c]);

                        if (c != view.VisibleColumns.Count - 1)
                        {
                            rowContent += "\t";
                        }
                    }

                    if (r != view.RowCount - 1)
                    {
                        rowContent += "\r\n";
                    }
                }

                Clipboard.SetText(rowContent);
            }
        }

        public class SortedFilteredXtraGridViewBaseClipboardMenuProvider<T1> : SortedFilteredXtraGridViewClipboardMenuProvider<T1> where T1 : ISupportDataGridInfo, new()
        {
            public SortedFilteredXtraGridViewBaseClipboardMenuProvider(SortedFilteredXtraGridView<T1> parent)
                : base(parent) { }

            /// <summary>
            /// The export table is built here but these copy handlers read the grid directly
            /// instead.
            /// </summary>
            protected override IExportTable GetExportTable()
            {
                return new SortedFilteredXtraGridViewExportData<T1>(this.ParentView);
            }

            protected override bool CanCopyIndividualCells
            {
                get
                {
                    return true;
                }
            }
        }

        #endregion

        public override System.Windows.Forms.Control GetDefaultGuiControl()
        {
            // The new GridControl is stored before it is returned, so InitInternal can attach the
            // mouse handler.
            GridControl control = new GridControl();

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
