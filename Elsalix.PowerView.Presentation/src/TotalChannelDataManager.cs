/*
 * Wraps a channel-groups data manager and adds one extra "Total" row after its samples. The
 * constructor precomputes one total and its unit per measurement: battery-capacity interval
 * measurements become watt-hours, energy measurements are summed as they are, and all others get
 * NaN with an empty unit. The overridden members serve that row at the index equal to the parent's
 * sample count, and GetUnitInfo gives its unit.
 */
using System.Collections.Generic;
using System.Linq;

using Elsalix.PowerView.Common;
using Elsalix.PowerView.PQ;

namespace Elsalix.PowerView.Presentation
{
  public class TotalChannelDataManager : ChannelDataManagerWrapper, ISupportTotalsRow
  {

    private readonly IChannelGroupsDataManager _parent;
    /// <summary>
    /// Holds a total for every measurement, not just battery ones, indexed by measurement number.
    /// </summary>
    private readonly List<double> _batteryCapacity;
    private readonly List<UnitInfo> _unitInfo;

    protected override IChannelGroupsDataManager Parent => _parent;

    public TotalChannelDataManager(IChannelGroupsDataManager parent, IUnitScaler scaler)
    {
      _parent = parent;
      _batteryCapacity = new List<double>();
      _unitInfo = new List<UnitInfo>();

      for (int i = 0; i < parent.NumberOfMeasurements; i++)
      {
        var measInfo = parent.GetMeasurementInfo(i);
        var sumInfo = UnitInfo.Empty;
        var value = double.NaN;

        if (measInfo.QuantityInfo.QuantityType == QuantityType.BatteryCapacity && measInfo.IntervalType == IntervalType.Interval)
        {
          var measurement = measInfo as Presentation.TreeModel.ValueMeasurement.ValueMeasurement;
          // Non-finite samples are skipped before summing. For example, samples 2, NaN and 4 with
          // IntervalDuration 900 give 6 * 900 / 3600 = 1.5 before the prefix change.
          float sum = measurement.ParentPqMeasurement.AsArray.Where(x => x.IsFinite()).Sum() * (float)measurement.ParentPqMeasurement.ParentChannel.ParentRecord.ParentPQDataSingleRecord.PQRecordProperties.ActualSettingsUsed.IntervalDuration / 3600f;
          UnitPrefix oldPref = measurement.ParentPqMeasurement.UnitInfo.UnitPrefix;
          UnitPrefix newPref = measInfo.UnitInfo.UnitPrefix;
          value = scaler.ChangePrefix(oldPref, sum, newPref);
          sumInfo = new UnitInfo(Unit.WattHours, newPref);
        }

        // This check runs after the battery check, so a measurement that matches both keeps this
        // sum and unit.
        if(measInfo.QuantityInfo.QuantityCategory == QuantityCategory.Energy)
        {
          var measurement = measInfo as Presentation.TreeModel.ValueMeasurement.ValueMeasurement;
          float sum = (measInfo as Presentation.TreeModel.ValueMeasurement.ValueMeasurement).ParentPqMeasurement.AsArray.Where(x => x.IsFinite()).Sum();
          UnitPrefix oldPref = measurement.ParentPqMeasurement.UnitInfo.UnitPrefix;
          UnitPrefix newPref = measInfo.UnitInfo.UnitPrefix;
          value = scaler.ChangePrefix(oldPref, sum, newPref);
          sumInfo = measInfo.UnitInfo;
        }

        _batteryCapacity.Add(value);
        _unitInfo.Add(sumInfo);
      }
    }

    public override double GetMeasurementData(int measNo, int pointNo)
    {
      // Any index at or past the parent's count returns the total, not only the single extra
      // index.
      if (pointNo < _parent.NumberOfSamples)
        return base.GetMeasurementData(measNo, pointNo);
      else
        return _batteryCapacity[measNo];
    }

    /// <summary>
    /// Adds one slot for the total row.
    /// </summary>
    public override int NumberOfSamples => base.NumberOfSamples + 1;

    public override string GetTime(int index) =>
              index < _parent.NumberOfSamples ?
                base.GetTime(index) :
                Localization.GetString("Total") + ":";

    public UnitInfo GetUnitInfo(int measNo) => _unitInfo[measNo];
  }
}
