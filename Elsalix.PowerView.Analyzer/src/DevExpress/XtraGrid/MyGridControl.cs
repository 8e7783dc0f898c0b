/*
 * Grid control that adds the MyGridView registration to its available views and makes that view
 * the default by looking it up under the registered name.
 */
namespace DevExpress.XtraGrid
{
    public class MyGridControl : GridControl
    {
        protected override void RegisterAvailableViewsCore(DevExpress.XtraGrid.Registrator.InfoCollection collection)
        {
            base.RegisterAvailableViewsCore(collection);
            collection.Add(new Misc.MyGridViewInfoRegistrator());
        }
        protected override DevExpress.XtraGrid.Views.Base.BaseView CreateDefaultView()
        {
            return this.CreateView("MyGridView");
        }
    }
}
