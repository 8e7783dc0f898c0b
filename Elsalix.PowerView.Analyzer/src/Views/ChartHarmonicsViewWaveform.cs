/*
 * Draws the harmonic values of one waveform window as a bar chart, one bar per harmonic order. For
 * each data node it selects the record's channels whose quantity type is the harmonic type derived
 * from the node's quantity and whose phase number matches. It takes each channel's value at the
 * node's window index and places it in an array indexed by harmonic number. That array becomes a
 * single measurement inside MultipleIntervals, is converted to percent when the option is set, is
 * split into same-axis groups and is added as a Y axis in the node's display color. A tooltip
 * handler is attached in InitInternal and removed in Dispose. Subclasses change the harmonic type
 * and the axis title through two virtual methods.
 */
using Elsalix.PowerView.PQ;
using Elsalix.PowerView.Presentation;
using Elsalix.PowerView.Presentation.TreeModel;
using Elsalix.PowerView.Presentation.TreeModel.LongWaveformNodeView;
using Elsalix.PowerView.Presentation.TreeModel.ValueMeasurement;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Globalization;
using System.Linq;
using WeifenLuo.WinFormsUI.Docking;
using Elsalix.PowerView.Common;

namespace Elsalix.PowerView.Analyzer.Views
{
  internal class ChartHarmonicsViewWaveform : ChartHarmonicsView
  {
    protected override void InitInternal()
    {
      this._chartData.XAxisTitle = Localization.XAxisHarmonics;
      base.InitInternal();
      this._chart.AxChart.Gallery = DravoTec.WinForms.Gallery.Bar;
      // DetachHandlers in Dispose removes this handler, because delegates for the same instance
      // method compare equal.
      this.AttachHandlers();
    }

    private void AttachHandlers()
    {
      this._chartData.Events.TipPoint += new EventHandler<ChartTipEventArgs>(this.ChartEvents_TipPoint);
    }

    private void DetachHandlers()
    {
      this._chartData.Events.TipPoint -= new EventHandler<ChartTipEventArgs>(this.ChartEvents_TipPoint);
    }

    private void ChartEvents_TipPoint(object sender, ChartTipEventArgs e)
    {
      // Only hits of the checked type at a point index other than -1 get new text; all other
      // tooltips keep their default text.
      if (e.HitType != (DravoTec.WinForms.HitType) 4 || e.Point == -1)
        return;
      // For example, 3.14159 is shown as 3.14, with the decimal separator of the current culture.
      e.Text = Math.Round(this._chart.AxChart.Data[e.Series, e.Point], 2).ToString(CultureInfo.CurrentCulture);
    }

    public override bool IsRecordSupported(IDataNodeView recordDataNode)
    {
      if (recordDataNode.DataNodeType != DataNodeType.RecordWaveform)
        return false;
      // A waveform record is offered only if at least one of its channels is a harmonic quantity.
      return recordDataNode.ParentRecord.PQRecord.PQChannels.FirstOrDefault<PQChannel>((Func<PQChannel, bool>) (x => x.QuantityInfo.IsHarmonic)) != null;
    }

    public override bool IsStatic => false;

    public override int FocusPriority => 900;

    public override int SortOrder => 750;

    public override bool IsDataSupported(DataNodeType dataNodeType)
    {
      return dataNodeType == (DataNodeType) 2097152L/*0x200000*/;
    }

    protected override void PrepareForMultipleData(IDataNodeView dataNode)
    {
      this._chartData.AddToXAxis(new HarmonicAxis(51));
      this._chartData.XAxisTitle = this.XAxisTitle();
      // Labels always show one decimal and a second only when it is not zero: 2 becomes 2.0, 2.5
      // stays 2.5 and 2.567 becomes 2.57.
      this._chart.AxChart.AxisY.LabelsFormat.CustomFormat = "0.0#";
    }

    protected virtual string XAxisTitle()
    {
      return Localization.GetString("HarmNo");
    }

    protected override void AppendMultipleData(IDataNodeView dataNode)
    {
      int phaseNumber = dataNode.MultipleIntervalsCache.QuantityInfo.PhaseNumber;
      QuantityType harmonicType = this.GetHarmonicType(dataNode);
      // Unknown means no harmonic type maps to the node's quantity, so nothing is added for this
      // node.
      if (harmonicType == QuantityType.Unknown)
        return;
      List<PQChannel> list = dataNode.ParentRecord.PQRecord.PQChannels.Where<PQChannel>((Func<PQChannel, bool>) (x => x.QuantityInfo.QuantityType == harmonicType && x.QuantityInfo.PhaseNumber == phaseNumber)).ToList<PQChannel>();
      // A phase with no matching channels also adds nothing.
      if (list.Count == 0)
        return;
      // Any node that is not a WaveformWindowDataNodeView makes this cast throw
      // InvalidCastException.
      int windowNo = ((WaveformWindowDataNodeView) dataNode).WindowNo;
      List<Elsalix.PowerView.Presentation.TreeModel.ValueMeasurement.ValueMeasurement> valueMeasurementList = new List<Elsalix.PowerView.Presentation.TreeModel.ValueMeasurement.ValueMeasurement>();
      float[] harmonicArray = ChartHarmonicsViewWaveform.GetHarmonicArray(list, windowNo);
      QuantityInfo qInfo = dataNode.MultipleIntervalsCache.QuantityInfo;
      Elsalix.PowerView.Presentation.TreeModel.ValueMeasurement.ValueMeasurement.MeasurementDetailedInfo analysisInfo = ChartHarmonicsViewWaveform.GetAnalysisInfo(qInfo, list);
      // Only one measurement is built, and it holds the whole spectrum of one window.
      valueMeasurementList.Add(new Elsalix.PowerView.Presentation.TreeModel.ValueMeasurement.ValueMeasurement(harmonicArray, null, analysisInfo));
      MultipleIntervals multipleIntervals = new MultipleIntervals(qInfo, valueMeasurementList, IntervalType.All);
      if (SettingsHelper<ViewOptions>.Current.Display.ShowHarmonicIntervalTypesInPercent)
        multipleIntervals = ChartHarmonicsView.GetHarmonicsInPerc(dataNode, multipleIntervals);
      IEnumerable<SameAxisMultipleIntervals> sameAxisMultipleIntervals = SameAxisMultipleIntervals.GetListOfSameAxisMultipleIntervals(multipleIntervals);
      Color displayColor = dataNode.DisplayColor;
      this.AddYAxis(sameAxisMultipleIntervals, displayColor);
    }

    /// <summary>
    /// Each channel's value is stored at the index of its harmonic number; the array is sized to the
    /// highest number plus one, and orders with no channel stay zero.
    /// With 51 channels, orders 0 to 50 fill indexes 0 to 50.
    /// </summary>
    private static float[] GetHarmonicArray(ICollection<PQChannel> harmonics, int windowNo)
    {
      // The length is the largest harmonic number plus one; for example, orders 1, 3 and 5 give
      // length 6. No channels at all give an empty array through DefaultIfEmpty.
      float[] harmonicArray = new float[harmonics.Select<PQChannel, int>((Func<PQChannel, int>) (x => x.QuantityInfo.HarmonicNumber + 1)).DefaultIfEmpty<int>(0).Max()];
      foreach (PQChannel harmonic in (IEnumerable<PQChannel>) harmonics)
        harmonicArray[harmonic.QuantityInfo.HarmonicNumber] = harmonic.PQMeasurements[0].AsArray[windowNo];
      return harmonicArray;
    }

    private static Elsalix.PowerView.Presentation.TreeModel.ValueMeasurement.ValueMeasurement.MeasurementDetailedInfo GetAnalysisInfo(
      IQuantityInfo qInfo,
      IEnumerable<PQChannel> harmonics)
    {
      Elsalix.PowerView.Presentation.TreeModel.ValueMeasurement.ValueMeasurement.MeasurementDetailedInfo detailedInfo = new Elsalix.PowerView.Presentation.TreeModel.ValueMeasurement.ValueMeasurement.MeasurementDetailedInfo(new Elsalix.PowerView.Presentation.TreeModel.ValueMeasurement.ValueMeasurement.MeasurementDetailedInfo());
      QuantityInfo quantityInfo = new QuantityInfo(((IQuantityInfoSimple) qInfo).QuantityType, qInfo.PhaseType, qInfo.PhaseNumber).SetIsHarmonicListSnapshot(true);
      detailedInfo.QuantityInfo = quantityInfo;
      // First throws on an empty sequence; AppendMultipleData returns early on an empty channel
      // list, so that case never reaches here.
      detailedInfo.UnitInfo = harmonics.First<PQChannel>().PQMeasurements.First<PQMeasurement>().UnitInfo;
      return detailedInfo;
    }

    protected virtual QuantityType GetHarmonicType(IDataNodeView dataNode)
    {
      return PQConversion.GetHarmonicType(dataNode.MultipleIntervalsCache.QuantityInfo.QuantityType);
    }

    protected override void Dispose(bool disposing)
    {
      // Handlers are removed before base disposal so the chart data no longer holds this view's
      // handler.
      this.DetachHandlers();
      base.Dispose(disposing);
    }
  }
}
