/*
 * A flow layout panel that draws through a double buffer and invalidates its whole surface on
 * every scroll before normal scroll handling.
 */
using System.Windows.Forms;

namespace Elsalix.PowerView.Analyzer.WindowsForms
{
    internal sealed class BufferedFlowLayoutPanel : FlowLayoutPanel
    {
        public BufferedFlowLayoutPanel()
        {
            DoubleBuffered = true;
        }

        protected override void OnScroll(ScrollEventArgs se)
        {
            Invalidate();
            base.OnScroll(se);
        }
    }
}
