/*
 * Subclasses WindowWithDisable only to call SetCancelStatus(true) on construction.
 */
namespace Elsalix.PowerView.Analyzer
{
    public class DecisionWindowWithDisable : WindowWithDisable
    {
        public DecisionWindowWithDisable(ISystemIconProvider iconProvider) : base(iconProvider)
        {
            SetCancelStatus(true);
        }
    }
}
