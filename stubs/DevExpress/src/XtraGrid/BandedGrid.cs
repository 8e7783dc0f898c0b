// Stand-in for DevExpress (not served by any registry): banded grid views, whose columns are ordered by the bands that hold them.
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Drawing;
using System.Linq;
using DevExpress.Utils;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Views.BandedGrid.ViewInfo;
using DevExpress.XtraGrid.Views.Grid;
using DevExpress.XtraGrid.Views.Grid.ViewInfo;

namespace DevExpress.XtraGrid.Views.BandedGrid
{
    public class BandedGridColumn : GridColumn
    {
        /// <summary>The band that holds the column, set when the band's Columns take it.</summary>
        public GridBand OwnerBand { get; internal set; }

        public int RowIndex { get; set; }

        public int ColVIndex { get; set; } = -1;

        /// <summary>
        /// AutoFillDown and RowCount are only stored in this stub and change no layout, unlike
        /// DevExpress, where an advanced banded view uses them to stretch a column down or over
        /// several rows.
        /// </summary>
        public bool AutoFillDown { get; set; }

        public int RowCount { get; set; } = 1;
    }

    public class GridBandColumnCollection : Collection<BandedGridColumn>
    {
        private readonly GridBand _band;

        public GridBandColumnCollection(GridBand band) { _band = band; }

        public void AddRange(BandedGridColumn[] columns) { foreach (BandedGridColumn column in columns) Add(column); }

        protected override void InsertItem(int index, BandedGridColumn item)
        {
            item.OwnerBand?.Columns.Remove(item);
            item.OwnerBand = _band;
            base.InsertItem(index, item);
            _band.View?.OnLayoutChanged();
        }

        protected override void RemoveItem(int index)
        {
            this[index].OwnerBand = null;
            base.RemoveItem(index);
        }
    }

    /// <summary>A header above a group of columns.</summary>
    public class GridBand
    {
        private bool _visible = true;
        private int _visibleIndex;

        public GridBand()
        {
            Columns = new GridBandColumnCollection(this);
            Children = new GridBandCollection(null, this);
        }

        public string Name { get; set; } = string.Empty;

        public string Caption { get; set; } = string.Empty;

        public int Width { get; set; } = 75;

        /// <summary>Order among the visible bands; -1 hides the band.</summary>
        public int VisibleIndex
        {
            get { return _visible ? _visibleIndex : -1; }
            set
            {
                _visibleIndex = value;
                _visible = value >= 0;
                View?.OnLayoutChanged();
            }
        }

        /// <summary>A hidden band made visible again comes after the visible bands beside it.</summary>
        public bool Visible
        {
            get { return _visible; }
            set
            {
                if (value && !_visible && _visibleIndex < 0)
                {
                    IEnumerable<GridBand> siblings = (IEnumerable<GridBand>)ParentBand?.Children ?? View?.Bands ?? Enumerable.Empty<GridBand>();
                    _visibleIndex = siblings.Where(b => b != this).Select(b => b.VisibleIndex).DefaultIfEmpty(-1).Max() + 1;
                }
                _visible = value;
                View?.OnLayoutChanged();
            }
        }

        public AppearanceObject AppearanceHeader { get; } = new AppearanceObject();

        public GridBandColumnCollection Columns { get; }

        public GridBandCollection Children { get; }

        public GridBand ParentBand { get; internal set; }

        public BandedGridView View { get; internal set; }

        public override string ToString() { return Caption; }
    }

    public class GridBandCollection : Collection<GridBand>
    {
        private readonly BandedGridView _view;
        private readonly GridBand _parent;

        public GridBandCollection(BandedGridView view, GridBand parent)
        {
            _view = view;
            _parent = parent;
        }

        public void AddRange(GridBand[] bands) { foreach (GridBand band in bands) Add(band); }

        public GridBand AddBand(string caption)
        {
            var band = new GridBand { Caption = caption };
            Add(band);
            return band;
        }

        protected override void InsertItem(int index, GridBand item)
        {
            item.View = _view ?? _parent?.View;
            item.ParentBand = _parent;
            base.InsertItem(index, item);
            item.View?.OnLayoutChanged();
        }
    }

    /// <summary>A grid view whose visible columns follow their bands, left to right.</summary>
    public class BandedGridView : GridView
    {
        public BandedGridView() { Bands = new GridBandCollection(this, null); }

        public BandedGridView(GridControl grid) : base(grid) { Bands = new GridBandCollection(this, null); }

        protected override string ViewName { get { return "BandedGridView"; } }

        public GridBandCollection Bands { get; }

        private IEnumerable<GridBand> VisibleBands(IEnumerable<GridBand> bands)
        {
            foreach (GridBand band in bands.Where(b => b.Visible).Select((b, i) => new { b, i }).OrderBy(x => x.b.VisibleIndex).ThenBy(x => x.i).Select(x => x.b))
            {
                yield return band;
                foreach (GridBand child in VisibleBands(band.Children)) yield return child;
            }
        }

        /// <summary>Columns of visible bands in band order; columns in no band follow by their own order.</summary>
        internal override IEnumerable<GridColumn> OrderColumns(IEnumerable<GridColumn> columns)
        {
            List<GridColumn> candidates = columns.ToList();
            if (Bands.Count == 0) return base.OrderColumns(candidates);
            var ordered = new List<GridColumn>();
            foreach (GridBand band in VisibleBands(Bands))
                ordered.AddRange(band.Columns.Where(candidates.Contains).Select((c, i) => new { c, i })
                    .OrderBy(x => x.c.RowIndex).ThenBy(x => x.c.ColVIndex < 0 ? int.MaxValue : x.c.ColVIndex).ThenBy(x => x.i).Select(x => (GridColumn)x.c));
            ordered.AddRange(base.OrderColumns(candidates.Where(c => !(c is BandedGridColumn banded) || banded.OwnerBand == null)));
            return ordered;
        }

        internal override string ColumnHeaderText(GridColumn column)
        {
            GridBand band = (column as BandedGridColumn)?.OwnerBand;
            // This stub puts the band's caption as the first line of each column header, unlike
            // DevExpress, which draws a band as its own header in a band panel above its columns.
            if (!OptionsView.ShowBands || band == null || string.IsNullOrEmpty(band.Caption) || band.Caption == column.Caption) return column.Caption;
            return band.Caption + Environment.NewLine + column.Caption;
        }

        public new BandedGridHitInfo CalcHitInfo(Point point) { return (BandedGridHitInfo)base.CalcHitInfo(point); }

        public new BandedGridHitInfo CalcHitInfo(int x, int y) { return CalcHitInfo(new Point(x, y)); }

        internal override GridHitInfo NewHitInfo() { return new BandedGridHitInfo(); }
    }

    public class AdvBandedGridView : BandedGridView
    {
        public AdvBandedGridView() { }

        public AdvBandedGridView(GridControl grid) : base(grid) { }

        protected override string ViewName { get { return "AdvBandedGridView"; } }
    }
}

namespace DevExpress.XtraGrid.Views.BandedGrid.ViewInfo
{
    public class BandedGridHitInfo : GridHitInfo
    {
        public GridBand Band { get { return (Column as BandedGridColumn)?.OwnerBand; } }

        /// <summary>
        /// Always false in this stub, unlike DevExpress, where it is true when the point falls on
        /// the band panel.
        /// </summary>
        public bool InBandPanel { get { return false; } }
    }
}
