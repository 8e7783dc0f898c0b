/*
 * Shows one channel of a long-waveform record cut down to a single sample window. At construction
 * it copies the parent's selected window number and immediately slices the channel's
 * undefined-interval measurement to that window. It wraps the slice in a one-item
 * MultipleIntervals cache whose timestamps come from the parent's time axis. The parent reads that
 * cache and the ConversionConstants to compute scalars and vectors; nearly everything else is
 * forwarded to the wrapped channel node.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using Elsalix.PowerView.Instrument;
using Elsalix.PowerView.PQ;
using Elsalix.PowerView.Presentation.ClassLocalization;
using Elsalix.PowerView.Presentation.PQProperties;
using Elsalix.PowerView.Presentation.RecordInfo;
using Elsalix.PowerView.Presentation.TreeModel.ValueMeasurement;

namespace Elsalix.PowerView.Presentation.TreeModel.LongWaveformNodeView
{
  public class WaveformWindowDataNodeView : IDataNodeView
  {
    /// <summary>
    /// Source of the window properties and the time axis.
    /// </summary>
    private readonly LongWaveformDataNodeView _parentNodeView;
    /// <summary>
    /// Channel node whose ActualData is expected to be a PQChannel; it answers most interface
    /// members.
    /// </summary>
    private readonly IDataNodeView _channelNode;

    public ConversionConstants ConversionConstants { get; private set; }

    /// <summary>
    /// Window fixed at construction; later changes to the parent's SelectedWindow do not alter it
    /// or the copied samples.
    /// </summary>
    public int WindowNo { get; private set; }

    public WaveformWindowDataNodeView(LongWaveformDataNodeView parentLongDataNodeView, IDataNodeView channelDataNode)
    {
      _parentNodeView = parentLongDataNodeView;
      _channelNode = channelDataNode;

      WindowNo = parentLongDataNodeView.SelectedWindow;
      Init();
    }

    /// <summary>
    /// Must run after WindowNo is set, since it slices by that window and reads the parent's time
    /// axis for the same window.
    /// </summary>
    private void Init()
    {
      PQChannel channel = ((DataNodeView)_channelNode).ActualData as PQChannel;
      var flagsProvider = channel.ParentRecord.ParentPQDataSingleRecord.FlagsProvider;
      // The channel's undefined-interval measurement supplies the samples, unit, quantity and
      // conversion constants of the window.
      var pqMeasurement = channel.FindMeasurement(IntervalType.Undefined);
      ConversionConstants = pqMeasurement.ConversionConstants;
      IDataProcessing dspProcessing = SimpleProcessing.From(channel.ParentRecord.ParentPQDataSingleRecord.PQRecordProperties.ActualInstrumentUsed);
      float[] processed = pqMeasurement.AsArray;
      var length = WindowProperties.GetWindowLength(WindowNo);
      var offset = WindowProperties.GetWindowOffset(WindowNo);

      // Same end-of-record shift as the parent's time cut: with 5000 samples, offset 4800 and
      // length 400, the offset becomes 4600 and samples 4600 to 4999 are copied.
      if (offset + length > processed.Length)
      {
        offset = processed.Length - length;
      }

      float[] selectedWindowValues = new float[length];
      Array.Copy(processed, offset, selectedWindowValues, 0, length);

      // The window samples are paired with the parent's window timestamps and with the flags for
      // the measurement's quantity from the record's flags provider.
      ValueMeasurement.ValueMeasurement measurement = new ValueMeasurement.ValueMeasurement(new PQMeasurement(IntervalType.Undefined, pqMeasurement.UnitInfo, selectedWindowValues), pqMeasurement, flagsProvider.GetFlags(pqMeasurement.QuantityInfo), TimeData.ActualDateTime, new ValueMeasurement.ValueMeasurement.PQMeasurementInfo(pqMeasurement));

      // A single measurement is wrapped so that callers can take it with GetAnyInterval.
      MultipleIntervalsCache = new MultipleIntervals(channel, new List<ValueMeasurement.ValueMeasurement>(EnumerableHelper.FromSingleItem(measurement)), IntervalType.All);
    }

    public IWindowProperties WindowProperties
    {
      get
      {
        return _parentNodeView.WindowProperties;
      }
    }

    /// <summary>
    /// Read from the parent on every access, so it reflects the parent's currently selected window
    /// rather than WindowNo.
    /// </summary>
    public TimeMeasurement TimeData
    {
      get
      {
        return _parentNodeView.TimeData;
      }
    }

    public MultipleIntervals MultipleIntervalsCache { get; private set; }

    public DataNodeType DataNodeType
    {
      get
      {
        return _channelNode.DataNodeType;
      }
    }

    public DataNodeType ParentRecordDataNodeType
    {
      get
      {
        return _channelNode.ParentRecordDataNodeType;
      }
    }

    public string Text
    {
      get
      {
        return _channelNode.Text;
      }
    }

    public Color DisplayColor
    {
      get
      {
        return _channelNode.DisplayColor;
      }
    }

    public bool IsRecordWaveformSnapshot
    {
      get
      {
        return _channelNode.IsRecordWaveformSnapshot;
      }
    }

    public GlobalizedProperties GlobalizedProperties
    {
      get
      {
        return _channelNode.GlobalizedProperties;
      }
    }

    public PQRecordProperties RecordProperties
    {
      get
      {
        return _channelNode.RecordProperties;
      }
    }

    public RecordInfo.RecordInfo GetRecordInfoData()
    {
      return _channelNode.GetRecordInfoData();
    }
    public void SetEventFilter(EventType eventsToFilter)
    {
      _channelNode.SetEventFilter(eventsToFilter);
    }

    public BindingList<LocalizedPQEvent> GetEventList()
    {
      return _channelNode.GetEventList();
    }

    public BindingList<LocalizedPQSignallingEvent> GetSignallingEventList()
    {
      return _channelNode.GetSignallingEventList();
    }

    public BindingList<LocalizedPQRvc> GetRvcEventList()
    {
      return _channelNode.GetRvcEventList();
    }

    public void SetAlarmFilter(AlarmType alarmsToFilter)
    {
      _channelNode.SetAlarmFilter(alarmsToFilter);
    }

    public BindingList<LocalizedPQAlarm> GetAlarmList()
    {
      return _channelNode.GetAlarmList();
    }

    /// <summary>
    /// Getter for viewer data. Returns no table data.
    /// </summary>
    public BindingList<LocalizedRmsSingleRow> RmsList
    {
      get
      {
        return null;
      }
    }

    /// <summary>
    /// Vectors and scalars come from the channel node unchanged and are not cut to this window.
    /// </summary>
    public IEnumerable<VectorValue> GetVectors(bool hideNeutralChannels)
    {
      return _channelNode.GetVectors(hideNeutralChannels);
    }

    public IEnumerable<PQ.ScalarValue> GetScalars(bool hideNeutralChannels)
    {
      return _channelNode.GetScalars(hideNeutralChannels);
    }

    public MultipleIntervals LongWaveformRms
    {
      get
      {
        // Multiple intervals are not available with long waveforms
        return null;
      }
    }

    public TimeMeasurement LongWaveformRmsTimeMeasurement
    {
      get
      {
        return null;
      }
    }

    public IList<IEventThreshold> ValueThresholds
    {
      get
      {
        return _channelNode.ValueThresholds;
      }
    }

    public IPQCriteriaProvider PQCriteriaProvider
    {
      get
      {
        return _channelNode.PQCriteriaProvider;
      }
    }

    public IPQAnalysisResults GetVoltageQualityResults(IQualityCalculator calculator)
    {
      return _channelNode.GetVoltageQualityResults(calculator);
    }

    public void ClearVoltageQualityResults()
    {
      _channelNode.ClearVoltageQualityResults();
    }

    /// <summary>
    /// Clears the window cache and forwards the call; Init is not run again here, so
    /// MultipleIntervalsCache stays null afterwards.
    /// </summary>
    public void InvalidateCache()
    {
      MultipleIntervalsCache = null;
      _channelNode.InvalidateCache();
    }

    public void InvalidateCacheFull()
    {
      MultipleIntervalsCache = null;
      _channelNode.InvalidateCacheFull();
    }

    /// <summary>
    /// A window view is a leaf and yields no children.
    /// </summary>
    public IEnumerable<IDataNodeView> GetSelectedChildViews()
    {
      yield break;
    }

    public IEnumerable<IDataNodeView> GetAllChildViews()
    {
      yield break;
    }

    public IDataNodeView GetParentRecordView()
    {
      return _channelNode.GetParentRecordView();
    }

    public PQDataSingleRecord ParentRecord
    {
      get
      {
        return _channelNode.ParentRecord;
      }
    }

    public BindingList<LocalizedPQTransient> GetTransientList()
    {
      return _channelNode.GetTransientList();
    }

    public BindingList<LocalizedPQSystemAlarm> GetSystemAlarmList()
    {
      return _channelNode.GetSystemAlarmList();
    }

    public BindingList<LocalizedPQInrush> GetInrushList()
    {
      return _channelNode.GetInrushList();
    }

    public string GetTimeFormat()
    {
      return _channelNode.GetTimeFormat();
    }
  }
}
