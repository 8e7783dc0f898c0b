/*
 * Contract for reading measurement data arranged as groups, channels and measurements, each group
 * and channel described by a QuantityInfo. Sample values and interval flags are read by
 * measurement number and point index. ActualTimeData and GetTime give the time of each point, and
 * counts describe the size of each level. HiddenNodes lists tree nodes currently not shown.
 */
namespace Elsalix.PowerView.Presentation
{
  using System;
  using System.Collections.Generic;
  using Elsalix.PowerView.PQ;
  using Elsalix.PowerView.Presentation.TreeModel;

  public interface IChannelGroupsDataManager
  {
    QuantityInfo GetActualQuantityInfo(int group, int channelNo, int measurementIndex);

    DateTime[] ActualTimeData { get; }
    QuantityInfo GetChannelYData(int groupNo, int channelNo);

    FloatingPointFormatter GetFloatingPointFormatter(int measNo);

    QuantityInfo GetGroupData(int groupNo);

    IPQMeasurementInfo GetMeasurementInfo(int measNo);

    double GetMeasurementData(int measNo, int pointNo);

    bool IsIntervalFlagged(int measNo, int pointNo);

    string GetTime(int pointNo);

    int GetNumberOfChannelsPerGroup(int groupNo);

    int GetNumberOfMeasurementsPerChannel(int groupNo, int channelNo);

    int GetNumberOfMeasurementsPerGroup(int groupNo);

    List<IDataNodeView> HiddenNodes { get; }

    int NumberOfChannels { get; }

    int NumberOfGroups { get; }

    int NumberOfMeasurements { get; }

    int NumberOfSamples { get; }

    int GetMeasurementIndex(QuantityInfo quantityType);
  }
}
