/*
 * Presents one long-waveform record as a tree node that shows one sample window at a time. The
 * record node passed in supplies the PQDataSingleRecord and most answers, which are forwarded
 * unchanged. The window chosen through SelectedWindow drives the time axis, the scalars and the
 * vectors. Child views are built fresh on each request as WaveformWindowDataNodeView objects, each
 * cutting its channel's samples to the window selected when it is created. For some instrument and
 * firmware combinations the per-window scalars and vectors are read from the record where present;
 * otherwise they are computed from those child windows by the instrument's data processing.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using Elsalix.PowerView.Instrument;
using Elsalix.PowerView.PQ;
using Elsalix.PowerView.Presentation.ClassLocalization;
using Elsalix.PowerView.Presentation.PQProperties;
using Elsalix.PowerView.Presentation.RecordInfo;
using Elsalix.PowerView.Presentation.TreeModel.ValueMeasurement;
using ScalarValue = Elsalix.PowerView.PQ.ScalarValue;

namespace Elsalix.PowerView.Presentation.TreeModel.LongWaveformNodeView
{
  public class LongWaveformDataNodeView : IDataNodeView
  {
    /// <summary>
    /// Record node this view wraps; its ActualData must be a PQDataSingleRecord, and it is the
    /// source of the full-length time axis and of the child channel nodes.
    /// </summary>
    internal readonly IDataNodeView RecNode;
    private readonly PQDataSingleRecord _record;

    /// <summary>
    /// Window index used by every per-window query; it starts at 0 and is never negative because
    /// the setter ignores negative values.
    /// </summary>
    private int _selectedWindow;
    private IWindowProperties _windowProperties;

    private TimeMeasurement _timeData;

    public IWindowProperties WindowProperties
    {
      get
      {
        // On first read, falls back to the record node's window properties when none were given,
        // which is the case for the single-argument constructor.
        if (_windowProperties == null)
        {
          _windowProperties = RecNode.WindowProperties;
        }

        return _windowProperties;
      }
    }

    public int SelectedWindow
    {
      get
      {
        return _selectedWindow;
      }
      set
      {
        // Negative indices are silently ignored, leaving the current window and its scalars in
        // place.
        if (value < 0)
        {
          return;
        }

        _selectedWindow = value;
        // The record's visible scalar list is rebuilt from PQAllScalars so that it holds only the
        // new window's entries.
        _record.PQRecord.PQScalars.Clear();
        _record.PQRecord.PQScalars.AddRange(_record.PQRecord.PQAllScalars.Where(x => x.Window == _selectedWindow));
        // Drops the cached time axis so the next TimeData read cuts the timestamps for the new
        // window.
        InvalidateCache();
      }
    }


    /// <summary>
    /// Throws ArgumentException when the record node's data is not a PQDataSingleRecord; the node
    /// itself must be a DataNodeView or the cast fails first.
    /// </summary>
    public LongWaveformDataNodeView(IDataNodeView recordNode, IWindowProperties windowProperties)
    {
      RecNode = recordNode;
      _record = ((DataNodeView)RecNode).ActualData as PQDataSingleRecord;
      _windowProperties = windowProperties;

      if (_record == null)
      {
        throw new ArgumentException();
      }
    }

    /// <summary>
    /// Same as the other constructor but leaves the window properties unset, so they are taken from
    /// the record node on first use.
    /// </summary>
    public LongWaveformDataNodeView(IDataNodeView recordNode)
    {
      RecNode = recordNode;
      _record = ((DataNodeView)RecNode).ActualData as PQDataSingleRecord;

      if (_record == null)
      {
        throw new ArgumentException();
      }
    }

    public TimeMeasurement TimeData
    {
      get
      {
        // Built lazily and kept until InvalidateCache or a window change clears it.
        if (_timeData == null)
        {
          CacheTimeData();
        }

        return _timeData;
      }
      internal set
      {
        _timeData = value;
      }
    }

    /// <summary>
    /// Cuts the selected window out of the record's full timestamp array; the record's first
    /// timestamp, not the window's, goes with the slice into the TimeMeasurement.
    /// </summary>
    protected virtual void CacheTimeData()
    {
      var actualRecordDates = RecNode.TimeData.ActualDateTime;
      var offset = WindowProperties.GetWindowOffset(_selectedWindow);
      var length = WindowProperties.GetWindowLength(_selectedWindow);
      var selectedWindowTimes = new DateTime[length];

      // A window that runs past the end is shifted back to end on the last timestamp, as the
      // sample cut in WaveformWindowDataNodeView is.
      if (offset + length > actualRecordDates.Length)
      {
        // For example, with 1000 timestamps, offset 900 and length 200, the offset becomes 800 and
        // timestamps 800 to 999 are copied.
        offset = actualRecordDates.Length - length;
      }

      Array.Copy(actualRecordDates, offset, selectedWindowTimes, 0, length);
      _timeData = new TimeMeasurement(selectedWindowTimes, actualRecordDates[0], true);
    }

    public MultipleIntervals MultipleIntervalsCache
    {
      get
      {
        // Multiple intervals not available with long waveforms
        return null;
      }
    }

    public DataNodeType DataNodeType
    {
      get
      {
        return RecNode.DataNodeType;
      }
    }

    public DataNodeType ParentRecordDataNodeType
    {
      get
      {
        return RecNode.ParentRecordDataNodeType;
      }
    }

    public string Text
    {
      get
      {
        return RecNode.Text;
      }
    }

    public Color DisplayColor
    {
      get
      {
        return Color.Black;
      }
    }

    public bool IsRecordWaveformSnapshot
    {
      get
      {
        return true;
      }
    }

    public GlobalizedProperties GlobalizedProperties
    {
      get
      {
        return RecNode.GlobalizedProperties;
      }
    }

    public PQRecordProperties RecordProperties
    {
      get
      {
        return RecNode.RecordProperties;
      }
    }

    public RecordInfo.RecordInfo GetRecordInfoData()
    {
      return RecNode.GetRecordInfoData();
    }
    

    public void SetEventFilter(EventType eventsToFilter)
    {
      RecNode.SetEventFilter(eventsToFilter);
    }

    public BindingList<LocalizedPQEvent> GetEventList()
    {
      return RecNode.GetEventList();
    }

    public BindingList<LocalizedPQSignallingEvent> GetSignallingEventList()
    {
      return RecNode.GetSignallingEventList();
    }

    public BindingList<LocalizedPQRvc> GetRvcEventList()
    {
      return RecNode.GetRvcEventList();
    }

    public void SetAlarmFilter(AlarmType alarmsToFilter)
    {
      RecNode.SetAlarmFilter(alarmsToFilter);
    }

    public BindingList<LocalizedPQAlarm> GetAlarmList()
    {
      return RecNode.GetAlarmList();
    }

    /// <summary>
    /// Builds one window view per triggered channel child, each cut to the current window, and
    /// pairs any one interval of its cache with that channel's conversion constants as input for
    /// the data processing.
    /// </summary>
    private IEnumerable<ISingleMeasurement> GetAllWindowMeasurements()
    {
      IList<ISingleMeasurement> measurements = new List<ISingleMeasurement>();

      // The cast holds because GetAllChildViews only produces WaveformWindowDataNodeView objects.
      foreach (var node in GetAllChildViews().Cast<WaveformWindowDataNodeView>())
      {
        var m = node.MultipleIntervalsCache.GetAnyInterval();
        measurements.Add(new SingleMeasurement(m.ToIPQMeasurement(), node.ConversionConstants));
      }

      return measurements;
    }

    private IDataProcessing GetDataProcessing()
    {
      return SimpleProcessing.From(_record.PQRecordProperties.ActualInstrumentUsed);
    }

    /// <summary>
    /// Chooses between vectors stored per window in the record and vectors computed from the window
    /// samples: Tls8 needs firmware 9 or later and Tls9 firmware 2 or later, while Tls10 to Tls12
    /// take the stored path at any firmware. Any other instrument falls through to the computed
    /// path, as does Tls8 with firmware 8, for example.
    /// </summary>
    private IEnumerable<HarmonicCalculation> GetHarmonicsAndVectors()
    {
      FileVersion fileVersion = RecNode.ParentRecord.PQRecordProperties.FileVersionNormalized;
      switch (fileVersion.InstrumentId)
      {
        case (int)InstrumentType.Tls8:
          if (fileVersion.FirmwareId < 9)
          {
            break;
          }

          return GetNewHarmonicsAndVectors();

        case (int)InstrumentType.Tls9:
          if (fileVersion.FirmwareId < 2)
          {
            break;
          }

          return GetNewHarmonicsAndVectors();

        case (int)InstrumentType.Tls10:
        case (int)InstrumentType.Tls11:
        case (int)InstrumentType.Tls12:
          return GetNewHarmonicsAndVectors();
      }

      return GetOldHarmonicsAndVectors();
    }


    private List<HarmonicCalculation> GetNewHarmonicsAndVectors()
    {
      // Deferred query that filters by _selectedWindow each time it is enumerated, which happens
      // once per loop and once per unbalance lookup below.
      IEnumerable<VectorValue> vectors = _record.PQRecord.PQVectors.Where(x => x.Window == _selectedWindow);
      List<HarmonicCalculation> harmonics = new List<HarmonicCalculation>();

      // Each RMS voltage first-harmonic vector is paired with the voltage channel of the same
      // phase number, or with null if no such channel exists.
      foreach (var voltageFirstHarmonic in vectors.Where(x => x.QuantityInfo.QuantityType == QuantityType.RmsVoltageH1))
      {
        harmonics.Add(new HarmonicCalculation(_record.PQRecord.PQChannels.FirstOrDefault(x => x.QuantityInfo.QuantityType == QuantityType.Voltage && x.QuantityInfo.PhaseNumber == voltageFirstHarmonic.QuantityInfo.PhaseNumber), voltageFirstHarmonic));
      }

      // With no stored voltage first harmonics for this window, the stored data is treated as
      // absent and the whole result is computed from the samples instead.
      if (harmonics.Count == 0)
      {
        return GetOldHarmonicsAndVectors();
      }

      foreach (var currentFirstHarmonic in vectors.Where(x => x.QuantityInfo.QuantityType == QuantityType.RmsCurrentH1))
      {
        harmonics.Add(new HarmonicCalculation(_record.PQRecord.PQChannels.FirstOrDefault(x => x.QuantityInfo.QuantityType == QuantityType.Current && x.QuantityInfo.PhaseNumber == currentFirstHarmonic.QuantityInfo.PhaseNumber), currentFirstHarmonic));
      }

      // At most one vector of each unbalance kind is added, in the fixed order current then
      // voltage for negative, zero and positive sequence, each paired with a channel of matching
      // quantity and phase.
      VectorValue value = GetUnbalance(vectors, QuantityType.UnbalanceCurrentNegative);
      if (value != null)
      {
        harmonics.Add(new HarmonicCalculation(_record.PQRecord.PQChannels.FirstOrDefault(x => x.QuantityInfo.QuantityType == QuantityType.Current && x.QuantityInfo.PhaseNumber == value.QuantityInfo.PhaseNumber), value));
      }

      value = GetUnbalance(vectors, QuantityType.UnbalanceVoltageNegative);
      if (value != null)
      {
        harmonics.Add(new HarmonicCalculation(_record.PQRecord.PQChannels.FirstOrDefault(x => x.QuantityInfo.QuantityType == QuantityType.Voltage && x.QuantityInfo.PhaseNumber == value.QuantityInfo.PhaseNumber), value));
      }

      value = GetUnbalance(vectors, QuantityType.UnbalanceCurrentZero);
      if (value != null)
      {
        harmonics.Add(new HarmonicCalculation(_record.PQRecord.PQChannels.FirstOrDefault(x => x.QuantityInfo.QuantityType == QuantityType.Current && x.QuantityInfo.PhaseNumber == value.QuantityInfo.PhaseNumber), value));
      }

      value = GetUnbalance(vectors, QuantityType.UnbalanceVoltageZero);
      if (value != null)
      {
        harmonics.Add(new HarmonicCalculation(_record.PQRecord.PQChannels.FirstOrDefault(x => x.QuantityInfo.QuantityType == QuantityType.Voltage && x.QuantityInfo.PhaseNumber == value.QuantityInfo.PhaseNumber), value));
      }

      value = GetUnbalance(vectors, QuantityType.UnbalanceCurrentPositive);
      if (value != null)
      {
        harmonics.Add(new HarmonicCalculation(_record.PQRecord.PQChannels.FirstOrDefault(x => x.QuantityInfo.QuantityType == QuantityType.Current && x.QuantityInfo.PhaseNumber == value.QuantityInfo.PhaseNumber), value));
      }

      value = GetUnbalance(vectors, QuantityType.UnbalanceVoltagePositive);
      if (value != null)
      {
        harmonics.Add(new HarmonicCalculation(_record.PQRecord.PQChannels.FirstOrDefault(x => x.QuantityInfo.QuantityType == QuantityType.Voltage && x.QuantityInfo.PhaseNumber == value.QuantityInfo.PhaseNumber), value));
      }

      return harmonics;
    }

    /// <summary>
    /// Computes harmonics and vectors from the window sample measurements using the record's
    /// instrument processing and the settings the record was made with.
    /// </summary>
    private List<HarmonicCalculation> GetOldHarmonicsAndVectors()
    {
      var multipleIntervals = GetAllWindowMeasurements();
      return GetDataProcessing().GetAllHarmonicsAndVectorValues(new MeasurementData(multipleIntervals, _record.PQRecordProperties.ActualSettingsUsed));
    }

    private VectorValue GetUnbalance(IEnumerable<VectorValue> vectors, QuantityType qType)
    {
      return vectors.FirstOrDefault(x => x.QuantityInfo.QuantityType == qType);
    }


    /// <summary>
    /// Getter for viewer data.
    /// </summary>
    public virtual BindingList<LocalizedRmsSingleRow> RmsList
    {
      get
      {
        // Builds a new row list on every read from all scalars of the window, neutral channels
        // included.
        return new ViewHelpers.ViewTransform().GetTableRows(GetScalars(false));
      }
    }

    /// <summary>
    /// Lazily yields the first-harmonic vector of each calculation; the calculations are only
    /// produced when enumeration starts, so the window in effect at that moment is used. When
    /// hiding neutrals, vectors with phase number 0 are skipped.
    /// </summary>
    public IEnumerable<VectorValue> GetVectors(bool hideNeutralChannels)
    {
      var vectors = GetHarmonicsAndVectors();

      foreach (var vector in vectors)
      {
        if (hideNeutralChannels && vector.FirstHarmonic.QuantityInfo.PhaseNumber == 0)
        {
          continue;
        }

        yield return vector.FirstHarmonic;
      }
    }

    /// <summary>
    /// Uses the same instrument and firmware rule as GetHarmonicsAndVectors to pick stored or
    /// computed scalars.
    /// </summary>
    private IEnumerable<ScalarValue> GetScalars()
    {
      FileVersion fileVersion = RecNode.ParentRecord.PQRecordProperties.FileVersionNormalized;
      switch (fileVersion.InstrumentId)
      {
        case (int) InstrumentType.Tls8:
          if (fileVersion.FirmwareId < 9)
          {
            break;
          }

          return GetNewScalars();

        case (int) InstrumentType.Tls9:
          if (fileVersion.FirmwareId < 2)
          {
            break;
          }

          return GetNewScalars();

        case (int) InstrumentType.Tls10:
        case (int) InstrumentType.Tls11:
        case (int) InstrumentType.Tls12:
          return GetNewScalars();
      }

      return GetOldScalars();
    }

    private IEnumerable<ScalarValue> GetNewScalars()
    {
      // Returns the record's stored scalars of the current window.
      return _record.PQRecord.PQAllScalars.Where(x => x.Window == _selectedWindow);
    }

    /// <summary>
    /// Computes scalars from the window sample measurements, passing the record's GetScalars result
    /// to the processing alongside them.
    /// </summary>
    private IEnumerable<ScalarValue> GetOldScalars()
    {
      var multipleIntervals = GetAllWindowMeasurements();
      return GetDataProcessing().GetAllScalarValues(new MeasurementData(multipleIntervals, _record.PQRecordProperties.ActualSettingsUsed), _record.PQRecord.GetScalars());
    }

    public IEnumerable<ScalarValue> GetScalars(bool hideNeutralChannels)
    {
      var scalars = GetScalars();

      if (!hideNeutralChannels)
      {
        foreach (var scalar in scalars)
        {
          yield return scalar;
        }
      }
      else
      {
        foreach (var scalar in scalars)
        {
          // Phase number 0 counts as neutral only for non-total scalars, so totals stay visible
          // when neutrals are hidden.
          if (scalar.QuantityInfo.PhaseType != PhaseType.Totals && scalar.QuantityInfo.PhaseNumber == 0)
          {
            continue;
          }

          yield return scalar;
        }
      }
    }

    /// <summary>
    /// Thresholds, quality criteria and quality results are not provided for long waveforms and
    /// come back as null.
    /// </summary>
    public IList<IEventThreshold> ValueThresholds
    {
      get
      {
        return null;
      }
    }

    public IPQCriteriaProvider PQCriteriaProvider
    {
      get
      {
        return null;
      }
    }

    public IPQAnalysisResults GetVoltageQualityResults(IQualityCalculator calculator)
    {
      return null;
    }

    public void ClearVoltageQualityResults()
    {
    }

    /// <summary>
    /// Both invalidation levels only drop the cached time axis; child window views are rebuilt on
    /// each GetAllChildViews call and are not touched here.
    /// </summary>
    public void InvalidateCache()
    {
      InvalidateCacheFull();
    }

    public void InvalidateCacheFull()
    {
      _timeData = null;
    }

    /// <summary>
    /// Returns new wrapper objects on every call, one per record child whose DataNodeType has the
    /// TriggeredData bit; each wrapper copies its samples for the current window during
    /// construction.
    /// </summary>
    public IEnumerable<IDataNodeView> GetAllChildViews()
    {
      IList<IDataNodeView> result = new List<IDataNodeView>();

      foreach (var child in RecNode.GetAllChildViews())
      {
        if ((child.DataNodeType & DataNodeType.TriggeredData) > 0)
        {
          result.Add(new WaveformWindowDataNodeView(this, child));
        }
      }

      return result;
    }

    /// <summary>
    /// Same as GetAllChildViews but starts from the record node's selected children.
    /// </summary>
    public IEnumerable<IDataNodeView> GetSelectedChildViews()
    {
      IList<IDataNodeView> result = new List<IDataNodeView>();

      foreach (var child in RecNode.GetSelectedChildViews())
      {
        if ((child.DataNodeType & DataNodeType.TriggeredData) > 0)
        {
          result.Add(new WaveformWindowDataNodeView(this, child));
        }
      }
      return result;
    }

    public IDataNodeView GetParentRecordView()
    {
      return RecNode;
    }

    public PQDataSingleRecord ParentRecord
    {
      get
      {
        return RecNode.ParentRecord;
      }
    }

    /// <summary>
    /// Transient, system alarm and inrush lists are not offered by this view and throw
    /// NotSupportedException.
    /// </summary>
    public BindingList<LocalizedPQTransient> GetTransientList()
    {
      throw new NotSupportedException();
    }

    public BindingList<LocalizedPQSystemAlarm> GetSystemAlarmList()
    {
      throw new NotSupportedException();
    }

    public BindingList<LocalizedPQInrush> GetInrushList()
    {
      throw new NotSupportedException();
    }

    public MultipleIntervals LongWaveformRms
    {
      get
      {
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

    public string GetTimeFormat()
    {
      return RecNode.GetTimeFormat();
    }
  }
}
