// Stand-in for DevExpress (not served by any registry): the grid control, a WinForms control that shows its main view in a DataGridView and the focused row's detail below it.
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Linq;
using System.Windows.Forms;
using DevExpress.LookAndFeel;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Repository;
using DevExpress.XtraGrid.Registrator;
using DevExpress.XtraGrid.Views.Base;
using DevExpress.XtraGrid.Views.Grid;

namespace DevExpress.XtraGrid
{
    public class GridControl : Control, ISupportInitialize
    {
        private readonly DataGridView _table;
        private DataGridView _detailTable;
        private Splitter _detailSplitter;
        private BaseView _mainView;
        private BaseView _focusedView;
        private BaseView _shownDetail;
        private object _dataSource;
        private string _dataMember = string.Empty;
        private InfoCollection _availableViews;
        private int _initCount;

        public GridControl()
        {
            _table = NewTable();
            Controls.Add(_table);
            EmbeddedNavigator = new ControlNavigator(this);
            LevelTree = new GridLevelTree();
            ViewCollection = new ViewRepositoryCollection();
            RepositoryItems = new RepositoryItemCollection();
        }

        protected override System.Drawing.Size DefaultSize { get { return new System.Drawing.Size(400, 200); } }

        private static DataGridView NewTable()
        {
            return new DataGridView
            {
                Dock = DockStyle.Fill,
                BackgroundColor = System.Drawing.SystemColors.Window,
                BorderStyle = BorderStyle.None,
                RowHeadersWidth = 24,
                ShowCellToolTips = true,
            };
        }

        public UserLookAndFeel LookAndFeel { get; } = new UserLookAndFeel(UserLookAndFeel.Default);

        public GridLevelTree LevelTree { get; }

        public ViewRepositoryCollection ViewCollection { get; }

        public RepositoryItemCollection RepositoryItems { get; }

        public ControlNavigator EmbeddedNavigator { get; }

        public bool UseEmbeddedNavigator
        {
            get { return EmbeddedNavigator.Visible; }
            set { EmbeddedNavigator.Visible = value; }
        }

        public bool ShowOnlyPredefinedDetails { get; set; }

        [DefaultValue(null)]
        public object DataSource
        {
            get { return _dataSource; }
            set
            {
                _dataSource = value;
                if (_initCount == 0) MainView.SetDataSource(value, _dataMember);
            }
        }

        public string DataMember
        {
            get { return _dataMember; }
            set
            {
                _dataMember = value ?? string.Empty;
                if (_initCount == 0 && _dataSource != null) MainView.SetDataSource(_dataSource, _dataMember);
            }
        }

        /// <summary>The view shown; made through <see cref="CreateDefaultView"/> when none was given.</summary>
        public BaseView MainView
        {
            get
            {
                if (_mainView == null) MainView = CreateDefaultView();
                return _mainView;
            }
            set
            {
                if (_mainView == value) return;
                _mainView?.Attach(null);
                _mainView = value;
                if (value == null) return;
                value.GridControl = this;
                value.Attach(_table);
                if (_focusedView == null) _focusedView = value;
                if (_initCount == 0 && _dataSource != null) value.SetDataSource(_dataSource, _dataMember);
            }
        }

        public BaseView DefaultView { get { return MainView; } }

        public BaseView FocusedView
        {
            get { return _focusedView ?? MainView; }
            set { SetFocusedView(value); }
        }

        public event ViewFocusEventHandler FocusedViewChanged;

        internal void SetFocusedView(BaseView view)
        {
            if (view == null || view == _focusedView) return;
            BaseView previous = _focusedView;
            _focusedView = view;
            FocusedViewChanged?.Invoke(this, new ViewFocusEventArgs(previous, view));
        }

        internal void RegisterView(BaseView view)
        {
            if (!ViewCollection.Contains(view)) ViewCollection.Add(view);
        }

        // Views made by name

        private InfoCollection AvailableViews
        {
            get
            {
                if (_availableViews == null)
                {
                    _availableViews = new InfoCollection();
                    RegisterAvailableViewsCore(_availableViews);
                }
                return _availableViews;
            }
        }

        protected virtual void RegisterAvailableViewsCore(InfoCollection collection)
        {
            collection.Add(new GridInfoRegistrator());
        }

        protected virtual BaseView CreateDefaultView() { return CreateView("GridView"); }

        public BaseView CreateView(string name)
        {
            BaseInfoRegistrator registrator = AvailableViews.FirstOrDefault(r => r.ViewName == name);
            if (registrator == null) throw new ArgumentException("No view is registered under the name " + name + ".", nameof(name));
            BaseView view = registrator.CreateView(this);
            view.GridControl = this;
            return view;
        }

        // Detail of the focused master row, shown in a second table below the main one.

        internal void ShowDetail(GridView master)
        {
            if (master != _mainView) return;
            BaseView detail = master.FocusedDetailView;
            if (detail == null)
            {
                if (_detailTable != null) _detailTable.Visible = _detailSplitter.Visible = false;
                _shownDetail?.Attach(null);
                _shownDetail = null;
                return;
            }
            if (_detailTable == null)
            {
                _detailTable = NewTable();
                _detailTable.Dock = DockStyle.Bottom;
                _detailTable.Height = Math.Max(80, Height / 3);
                _detailSplitter = new Splitter { Dock = DockStyle.Bottom };
                Controls.Add(_detailSplitter);
                Controls.Add(_detailTable);
                Controls.SetChildIndex(_table, 0);
            }
            _detailTable.Visible = _detailSplitter.Visible = true;
            if (_shownDetail != detail)
            {
                _shownDetail?.Attach(null);
                _shownDetail = detail;
            }
            detail.Attach(_detailTable);
        }

        public void RefreshDataSource()
        {
            MainView.SetDataSource(_dataSource, _dataMember);
        }

        public void BeginUpdate() { (MainView as ColumnView)?.BeginUpdate(); }

        public void EndUpdate() { (MainView as ColumnView)?.EndUpdate(); }

        /// <summary>
        /// This has an empty body in this stub, while in DevExpress it finishes the grid's
        /// initialization before the control is shown.
        /// </summary>
        public void ForceInitialize() { }

        public void BeginInit() { _initCount++; }

        public void EndInit()
        {
            if (_initCount > 0) _initCount--;
            if (_initCount == 0 && _dataSource != null) MainView.SetDataSource(_dataSource, _dataMember);
        }
    }

    /// <summary>A level of detail under the main view: the relation it follows and the view that shows it.</summary>
    public class GridLevelNode
    {
        public GridLevelNode() { Nodes = new GridLevelNodeCollection(); }

        public string RelationName { get; set; }

        public BaseView LevelTemplate { get; set; }

        public GridLevelNodeCollection Nodes { get; }
    }

    public class GridLevelNodeCollection : Collection<GridLevelNode>
    {
        public void AddRange(GridLevelNode[] nodes) { foreach (GridLevelNode node in nodes) Add(node); }

        public GridLevelNode Add(string relationName, BaseView template)
        {
            GridLevelNode node = new GridLevelNode { RelationName = relationName, LevelTemplate = template };
            Add(node);
            return node;
        }
    }

    public class GridLevelTree : GridLevelNode
    {
    }

    public class ViewRepositoryCollection : Collection<BaseView>
    {
        public void AddRange(BaseView[] views) { foreach (BaseView view in views) if (!Contains(view)) Add(view); }
    }
}

namespace DevExpress.XtraGrid.Registrator
{
    /// <summary>Makes a kind of view by name.</summary>
    public abstract class BaseInfoRegistrator
    {
        public abstract string ViewName { get; }

        public abstract BaseView CreateView(GridControl grid);
    }

    public class GridInfoRegistrator : BaseInfoRegistrator
    {
        public override string ViewName { get { return "GridView"; } }

        public override BaseView CreateView(GridControl grid) { return new GridView(grid); }
    }

    public class InfoCollection : Collection<BaseInfoRegistrator>
    {
    }
}
