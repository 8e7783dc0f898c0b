/*
 * Groups mains signalling voltage nodes into one subgroup per signalling frequency and creates
 * those subgroups on demand. CanAcceptNode both tests and changes state: when the base check
 * rejects a signalling node, it adds a new subgroup keyed on that channel's frequency. AddToGroup
 * then gives the node to the first subgroup that accepts it, so CanAcceptNode must run before
 * AddToGroup.
 */
using System;
using System.Drawing;
using Elsalix.PowerView.PQ;
using Elsalix.PowerView.Presentation.NodeGrouping;
using Elsalix.PowerView.Presentation.TreeModel;

namespace Elsalix.PowerView.Presentation.NodeGrouping.QuantityGroups
{
    class SignallingGroup : MultipleGroupNodeGroup
    {
        public SignallingGroup()
        {
        }

        public override bool CanAcceptNode(DataNode dataNode)
        {
            if (dataNode.QuantityType != QuantityType.MainsSignallingVoltageFrequency) return false;
            if (base.CanAcceptNode(dataNode)) return true;

            var pqChannel = dataNode.ActualData as PQChannel;
            // A node whose data is not a PQChannel is rejected, because the frequency key can only
            // be read from the channel.
            if (pqChannel == null) return false;
            GroupNode singleFreqGroup = new SingleFreqSignallingGroup(pqChannel.QuantityInfo.AdditionalInfo.SignalingFrequency);
            AddNode(singleFreqGroup);
            // The new subgroup stays added. Its check reads the same channel frequency it was
            // keyed on, so it accepts this node.
            return singleFreqGroup.CanAcceptNode(dataNode);
        }

        public override void AddToGroup(DataNode dataNode)
        {
            // Throws when no subgroup exists yet. A node that matches none of the existing
            // subgroups is not added anywhere.
            if (DataNodes.Count == 0) throw new ArgumentException("Group can not accept this node");
            foreach (SingleFreqSignallingGroup singleFreqGroup in DataNodes)
            {
                if (singleFreqGroup.CanAcceptNode(dataNode))
                {
                    singleFreqGroup.AddNode(dataNode);
                    return;
                }
            }
        }

        public override string GroupName
        {
            get { return Localization.GetGroupName("Signaling"); }
        }

        public override Bitmap GroupIcon
        {
            get { return Localization.GetSmallIconByQuantity(QuantityType.MainsSignallingVoltageFrequency); }
        }

        private class SingleFreqSignallingGroup : GroupNode
        {
            private readonly double _signallingFrequency;

            public SingleFreqSignallingGroup(double signalingFrequency)
            {
                _signallingFrequency = signalingFrequency;
            }

            public override bool CanAcceptNode(DataNode dataNode)
            {
                if (dataNode.QuantityType != QuantityType.MainsSignallingVoltageFrequency) return false;
                var pqChannel = dataNode.ActualData as PQChannel;
                if (pqChannel == null) return false;
                // Frequencies are compared with exact double equality, so a subgroup accepts only
                // channels that report exactly the same value.
                return _signallingFrequency == pqChannel.QuantityInfo.AdditionalInfo.SignalingFrequency;
            }

            public override string GroupName
            {
                // The name is the frequency formatted with a hertz unit; for example, a value of
                // 175 shows as 175 Hz in the localized format.
                get { return Localization.GetValueWithUnit(_signallingFrequency, Unit.Hertz); }
            }

            public override Bitmap GroupIcon
            {
                get { return Localization.GetSmallIconByQuantity(QuantityType.MainsSignallingVoltageFrequency); }
            }
        }
    }
}
