/*
 * Registers the custom MyGridView with the DevExpress grid under the name "MyGridView", so a grid
 * can create it through CreateView with that name.
 */
using DevExpress.XtraGrid.Registrator;
using DevExpress.XtraGrid.Views.Base;
using Elsalix.PowerView.Analyzer.ViewControls;

namespace DevExpress.XtraGrid.Misc
{
    public class MyGridViewInfoRegistrator : GridInfoRegistrator
    {
        public override string ViewName
        {
            get { return "MyGridView"; }
        }
        public override BaseView CreateView(GridControl grid)
        {
            return new MyGridView(grid);
        }
    }
}
