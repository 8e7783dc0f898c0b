/*
 * Implements the chart context menu interface with a Dispose that does nothing.
 */
namespace Elsalix.PowerView.Analyzer {
    class DummyChartContextMenu : IChartContextMenu {
        #region IDisposable Members

        public void Dispose() {
        }

        #endregion
    }
}
