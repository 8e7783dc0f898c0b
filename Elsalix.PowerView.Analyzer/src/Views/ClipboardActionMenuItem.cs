/*
 * Base for clipboard menu items that fixes their menu group to Edit.
 */
namespace Elsalix.PowerView.Analyzer.Views
{
    public abstract class ClipboardActionMenuItem : DynamicMenuItem
    {
        public override MenuGroupType MenuGroupType
        {
            get { return MenuGroupType.Edit; }
        }    
    }
}
