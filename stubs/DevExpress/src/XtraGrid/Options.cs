// Stand-in for DevExpress (not served by any registry): the option sets of the grid views.
namespace DevExpress.XtraGrid.Views.Base
{
    public enum GridAnimationType { Default, AnimateAllContent, AnimateFocusedItem, NeverAnimate }

    public enum ShowButtonModeEnum { Default, ShowAlways, ShowForFocusedCell, ShowForFocusedRow, ShowOnlyInEditor }

    /// <summary>
    /// Setting any option here only stores the value and raises no change notification, unlike
    /// DevExpress option classes, which notify their view so it updates.
    /// </summary>
    public class ColumnViewOptionsSelection
    {
        public bool MultiSelect { get; set; }
        public bool EnableAppearanceFocusedCell { get; set; } = true;
        public bool EnableAppearanceFocusedRow { get; set; } = true;
    }

    public class ColumnViewOptionsBehavior
    {
        public bool Editable { get; set; } = true;
        public bool ReadOnly { get; set; }
        public bool AutoExpandAllGroups { get; set; }
        public bool ImmediateUpdateRowPosition { get; set; } = true;
        public Utils.DefaultBoolean AllowPixelScrolling { get; set; }
    }

    public class ColumnViewOptionsFilter
    {
        public bool AllowFilter { get; set; } = true;
    }
}

namespace DevExpress.XtraGrid.Views.Grid
{
    public enum GridMultiSelectMode { RowSelect, CellSelect, CheckBoxRowSelect }

    public class GridOptionsSelection : Base.ColumnViewOptionsSelection
    {
        public GridMultiSelectMode MultiSelectMode { get; set; }
    }

    public class GridOptionsBehavior : Base.ColumnViewOptionsBehavior
    {
    }

    public class GridOptionsView
    {
        public bool ShowGroupPanel { get; set; } = true;
        public bool ShowGroupedColumns { get; set; }
        public bool ShowIndicator { get; set; } = true;
        public bool ShowColumnHeaders { get; set; } = true;
        public bool ShowFooter { get; set; }
        public bool ShowBands { get; set; } = true;
        public bool EnableAppearanceOddRow { get; set; }
        public bool EnableAppearanceEvenRow { get; set; }
        public bool ColumnAutoWidth { get; set; } = true;
        public Base.GridAnimationType AnimationType { get; set; }
        public Base.ShowButtonModeEnum ShowButtonMode { get; set; }
    }

    public class GridOptionsCustomization
    {
        public bool AllowQuickHideColumns { get; set; } = true;
        public bool AllowFilter { get; set; } = true;
        public bool AllowSort { get; set; } = true;
        public bool AllowColumnMoving { get; set; } = true;
        public bool AllowGroup { get; set; } = true;
    }

    public class GridOptionsDetail
    {
        public bool EnableMasterViewMode { get; set; } = true;
        public bool AllowExpandEmptyDetails { get; set; }
    }

    public class GridOptionsPrint
    {
        public bool PrintDetails { get; set; }
        public bool ExpandAllDetails { get; set; }
    }

    public class GridOptionsMenu
    {
        public bool EnableColumnMenu { get; set; } = true;
        public bool EnableFooterMenu { get; set; } = true;
        public bool EnableGroupPanelMenu { get; set; } = true;
    }

    /// <summary>Colours of the kinds of rows a grid view draws.</summary>
    public class GridViewAppearances
    {
        public Utils.AppearanceObject EvenRow { get; } = new Utils.AppearanceObject();
        public Utils.AppearanceObject OddRow { get; } = new Utils.AppearanceObject();
        public Utils.AppearanceObject GroupRow { get; } = new Utils.AppearanceObject();
        public Utils.AppearanceObject HeaderPanel { get; } = new Utils.AppearanceObject();
        public Utils.AppearanceObject FooterPanel { get; } = new Utils.AppearanceObject();
        public Utils.AppearanceObject Row { get; } = new Utils.AppearanceObject();
    }
}
