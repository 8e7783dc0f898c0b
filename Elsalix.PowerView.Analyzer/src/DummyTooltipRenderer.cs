/*
 * A no-op tooltip renderer: Update always returns false, so no tooltip is built, and showing,
 * hiding and disposing do nothing.
 */
namespace Elsalix.PowerView.Analyzer
{
    using Elsalix.PowerView.Presentation;
    using Elsalix.PowerView.Presentation.TreeModel;
    using Elsalix.PowerView.Common;
    using Elsalix.PowerView.PQ;


    internal class DummyTooltipRenderer : ITooltipRenderer
    {
        public bool Update(ITooltipContext tooltipContext) => false;

        public void HideTooltip() { }
        public void ShowTooltip() { }

        public void Dispose() { }
   }
}
