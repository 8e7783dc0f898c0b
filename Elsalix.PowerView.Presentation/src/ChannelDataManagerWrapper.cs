/*
 * Abstract IChannelGroupsDataManager that forwards every member to Parent, so a subclass overrides
 * only what it changes. Most members are virtual. IsIntervalFlagged, GetNumberOfChannelsPerGroup,
 * GetNumberOfMeasurementsPerChannel, GetMeasurementIndex and GetActualQuantityInfo are not, and
 * always forward. A subclass that overrides the virtual counts or lookups therefore gets no
 * matching change in those per-channel counts. ChannelDataHierarchicalTable builds its column
 * lists from GetNumberOfMeasurementsPerChannel.
 */
using System.Collections.Generic;
using Elsalix.PowerView.PQ;

namespace Elsalix.PowerView.Presentation
{
    public abstract class ChannelDataManagerWrapper : IChannelGroupsDataManager
    {
        /// <summary>
        /// Read again on every forwarded call; a null here only surfaces when a member is first
        /// used.
        /// </summary>
        protected abstract IChannelGroupsDataManager Parent { get; }

        /// <summary>
        /// Lazy iterator: nothing runs until enumeration starts, then the count is read once and
        /// measurements are yielded by index 0..count−1 from the given manager, not from Parent.
        /// </summary>
        public static IEnumerable<IPQMeasurementInfo> GetAllMeasurements(IChannelGroupsDataManager channels)
        {
            for (int len = channels.NumberOfMeasurements, i = 0; i < len; ++i)
                yield return channels.GetMeasurementInfo(i);
        }

        public virtual QuantityInfo GetChannelYData(int groupNo, int channelNo)
        {
            return Parent.GetChannelYData(groupNo, channelNo);
        }

        public virtual FloatingPointFormatter GetFloatingPointFormatter(int measNo)
        {
            return Parent.GetFloatingPointFormatter(measNo);
        }

        public virtual QuantityInfo GetGroupData(int groupNo)
        {
            return Parent.GetGroupData(groupNo);
        }

        public virtual IPQMeasurementInfo GetMeasurementInfo(int measNo)
        {
            return Parent.GetMeasurementInfo(measNo);
        }

        public virtual double GetMeasurementData(int measNo, int pointNo)
        {
            return Parent.GetMeasurementData(measNo, pointNo);
        }

        public bool IsIntervalFlagged(int measNo, int pointNo)
        {
            return Parent.IsIntervalFlagged(measNo, pointNo);
        }

        
        public int GetNumberOfChannelsPerGroup(int groupNo)
        {
            return Parent.GetNumberOfChannelsPerGroup(groupNo);
        }

        public int GetNumberOfMeasurementsPerChannel(int groupNo, int channelNo)
        {
            return Parent.GetNumberOfMeasurementsPerChannel(groupNo, channelNo);
        }

        public virtual int GetNumberOfMeasurementsPerGroup(int groupNo)
        {
            return Parent.GetNumberOfMeasurementsPerGroup(groupNo);
        }

        public virtual List<TreeModel.IDataNodeView> HiddenNodes
        {
            get { return Parent.HiddenNodes; }
        }

        public virtual int NumberOfChannels
        {
            get { return Parent.NumberOfChannels; }
        }

        public virtual int NumberOfGroups
        {
            get { return Parent.NumberOfGroups; }
        }

        public virtual int NumberOfMeasurements
        {
            get { return Parent.NumberOfMeasurements; }
        }

        public virtual int NumberOfSamples
        {
            get { return Parent.NumberOfSamples; }
        }

        public int GetMeasurementIndex(QuantityInfo quantityType)
        {
            return Parent.GetMeasurementIndex(quantityType);
        }

        public QuantityInfo GetActualQuantityInfo(int group, int channelNo, int t)
        {
            return Parent.GetActualQuantityInfo(group, channelNo, t);
        }

        public virtual System.DateTime[] ActualTimeData => Parent.ActualTimeData;

        public virtual string GetTime(int index)
        {
            return Parent.GetTime(index);
        }
    }
}
