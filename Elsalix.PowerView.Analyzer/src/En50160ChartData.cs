/*
 * Chart data for EN 50160 charts. Its base is built with a ChartProperties around the same chart
 * and the flag true, and it supplies a DummyChartContextMenu as its context menu.
 */
using DravoTec.WinForms;
using DravoTec.WinForms.Annotation;
using Elsalix.PowerView.Common;
using Elsalix.PowerView.Presentation.TreeModel;

namespace Elsalix.PowerView.Analyzer {
internal class En50160ChartData : ChartData {

	public En50160ChartData(ViewSnapshots.IViewSnapshotSource viewName, Chart chart) : base(viewName, chart, new ChartProperties(chart), true) { }

	protected override IChartContextMenu CreateChartContextMenu() {
		return new DummyChartContextMenu();
	}
}
}
