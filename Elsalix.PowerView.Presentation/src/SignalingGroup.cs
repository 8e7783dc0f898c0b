/*
 * Groups marked signal voltage channels into one subgroup per signaling frequency, creating
 * subgroups as new frequencies appear. CanAcceptNode both answers the query and, for an unseen
 * frequency, adds the new subgroup. AddToGroup therefore relies on CanAcceptNode having been
 * called first.
 */
using System;
using System.Drawing;
using Elsalix.PowerView.PQ;

namespace Elsalix.PowerView.Presentation
{
    internal class SignalingGroup : MultipleGroupNodeGroup
    {
        public SignalingGroup() { }

        public override bool CanAcceptNode(DataNode dataNode)
        {
            // Other quantity types never reach the subgroups.
            if (dataNode.QuantityType != QuantityType.MarkedSignalVoltage)
            { return false; }

            if (base.CanAcceptNode(dataNode))
            { return true; }

            // Only PQChannel data carries a signaling frequency; other data is rejected without
            // creating a subgroup.
            PQChannel channel = dataNode.ActualData as PQChannel;
            if (channel == null)
            { return false; }

            // Example: a first channel at 200 Hz creates a 200 Hz subgroup here. A second 200 Hz
            // channel is then accepted by base.CanAcceptNode, and a 300 Hz channel adds a second
            // subgroup.
            GroupNode newGroup = new SingleFreqSignalingGroup(channel.QuantityInfo.AdditionalInfo.SignalingFrequency);
            AddNode(newGroup);
            return newGroup.CanAcceptNode(dataNode);
        }

        public override void AddToGroup(DataNode dataNode)
        {
            // No subgroup exists if CanAcceptNode was never called or rejected every node.
            if (DataNodes.Count == 0)
            { throw new ArgumentException("Group can not accept this node"); }

            // Adds the node to the first subgroup whose frequency matches. If none matches, the
            // node is not added and no error is raised.
            foreach (SingleFreqSignalingGroup node in DataNodes)
            {
                if (node.CanAcceptNode(dataNode))
                {
                    node.AddNode(dataNode);
                    return;
                }
            }
        }

        public override string GroupName
        {
            get
            {
                return Localization.GetGroupName("Signaling");
            }
        }

        public override Bitmap GroupIcon
        {
            get
            {
                return Localization.GetSmallIconByQuantity(this, QuantityType.MarkedSignalVoltage);
            }
        }

        private class SingleFreqSignalingGroup : GroupNode
        {
            private readonly double _signalingFrequency;

            public SingleFreqSignalingGroup(double signalingFrequency)
            {
                _signalingFrequency = signalingFrequency;
            }

            public override bool CanAcceptNode(DataNode dataNode)
            {
                if (dataNode.QuantityType != QuantityType.MarkedSignalVoltage)
                { return false; }

                PQChannel channel = dataNode.ActualData as PQChannel;
                if (channel == null)
                { return false; }

                // Frequencies must be exactly equal as doubles for channels to share a subgroup.
                return _signalingFrequency == channel.QuantityInfo.AdditionalInfo.SignalingFrequency;
            }

            public override string GroupName
            {
                get
                {
                    return Localization.GetValueWithUnit(_signalingFrequency, Unit.Hertz);
                }
            }

            public override Bitmap GroupIcon
            {
                get
                {
                    // GroupNode.IconSmall shows the generic unknown icon in its place.
                    return null;
                }
            }
        }
    }
}
