/*
 * Base for views that display only one data node at a time.
 */
namespace Elsalix.PowerView.Analyzer.Views
{
    public abstract class SingleView : View
    {
        public override bool CanDisplayMultipleNodes => false;
    }
}
