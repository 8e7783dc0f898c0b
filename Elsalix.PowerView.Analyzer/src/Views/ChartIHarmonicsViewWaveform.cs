/*
 * Reuses the waveform harmonic chart for interharmonics. It swaps the channel quantity type and
 * the axis title, and has its own view name and larger focus and sort values.
 */
using Elsalix.PowerView.PQ;
using Elsalix.PowerView.Presentation;
using Elsalix.PowerView.Presentation.TreeModel;
using WeifenLuo.WinFormsUI.Docking;

namespace Elsalix.PowerView.Analyzer.Views
{
  internal class ChartIHarmonicsViewWaveform : ChartHarmonicsViewWaveform
  {
    /// <summary>
    /// AppendMultipleData then selects channels of the interharmonic type; if Unknown is returned,
    /// nothing is drawn for the node.
    /// </summary>
    protected override QuantityType GetHarmonicType(IDataNodeView dataNode)
    {
      return PQConversion.GetInterHarmonicType(dataNode.MultipleIntervalsCache.QuantityInfo.QuantityType);
    }

    protected override string XAxisTitle()
    {
      return Localization.GetString("IHarmNo");
    }

    public override string Text => Localization.GetString("ViewNameChartInterHarmonics");

    public override string Name => Localization.GetInvariantString("ViewNameChartInterHarmonics");

    public override int FocusPriority => 950;

    public override int SortOrder => 800;
  }
}
