/*
 * Holds the shared state and steps behind commands that move or copy PQ sites between tree
 * positions and data sets. The constructor records, for each source node, where its site is now
 * and where it should go. MoveSingleSite and DeleteSingleSite then apply those records through the
 * source and destination PQ data managers. CanUndo reports whether any recorded site actually
 * changes place.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using Elsalix.PowerView.PQ;
using Elsalix.PowerView.Presentation.Commands;
using Elsalix.PowerView.Presentation.TreeModel;

namespace Elsalix.PowerView.Presentation.ModelCommands.SitesCommand
{
    public abstract class SitesTransferCommand : ACommand
    {
        /// <summary>
        /// One entry per source node, in the order of sourceNodes. It is not readonly so that
        /// CreateCopies can swap in a new list.
        /// </summary>
        protected ReadOnlyCollection<SitePositionInfo> NodeInformation;

        /// <summary>
        /// sourceNodes must hold at least one node, because the first one supplies the source
        /// PQData and manager for every entry.
        /// </summary>
        public SitesTransferCommand(PresentationModel destinationModel, DataNode destinationNode, IList<DataNode> sourceNodes)
        {
            DataNode parent = null;
            // Both stay null when destinationNode is null, and MoveSingleSite then appends with
            // AddSite instead of placing the site at a given index.
            int? position = null;
            if (destinationNode != null)
            {
                if (destinationNode == destinationModel.Root)
                {
                    parent = destinationNode;
                    // Dropping on the root appends at the end: a root with 5 children gives
                    // position 5.
                    position = parent.DataNodes.Count;
                }
                else
                {
                    parent = destinationNode.Parent;
                    // Dropping on any other node inserts before it: a target at index 2 among its
                    // siblings gives position 2, under the target's parent.
                    position = parent.DataNodes.IndexOf(destinationNode);
                }
            }

            IList<SitePositionInfo> nodeInformation = new List<SitePositionInfo>();
            var sourcePQData = (sourceNodes[0].Model as PresentationModel).PQData;
            var sourcePQDataManager = (sourceNodes[0].Model as PresentationModel).PQDataManager;
            foreach (DataNode node in sourceNodes)
            {
                SitePositionInfo info = new SitePositionInfo(node.ActualData as PQSite);
                info.Source.ParentNode = node.Parent;
                // The source index is taken from the tree before anything moves, so the site can
                // be put back at the same place.
                info.Source.Position = node.Parent.DataNodes.IndexOf(node);
                info.Source.PQData = sourcePQData;
                info.Source.PQDataManager = sourcePQDataManager;
                info.Destination.ParentNode = parent;
                info.Destination.Position = position;
                info.Destination.PQData = destinationModel.PQData;
                info.Destination.PQDataManager = destinationModel.PQDataManager;

                nodeInformation.Add(info);
            }
            NodeInformation = new ReadOnlyCollection<SitePositionInfo>(nodeInformation);
        }

        /// <summary>
        /// Moving to a different PQData first removes the site and its records from the source,
        /// then inserts it into the destination. A move inside the same data set skips the removal
        /// and lets AddOrMoveSite reposition it.
        /// </summary>
        protected void MoveSingleSite(SitePositionInfo info)
        {
            if (info.Destination.PQData != info.Source.PQData)
                DeleteSingleSite(info);

            if (info.Destination.Position.HasValue)
            {
                info.Destination.PQDataManager.AddOrMoveSite(info.Site, info.Destination.Position.Value);
            }
            else
            {
                info.Destination.PQDataManager.AddSite(info.Site);
            }
            // The site's own records are re-added, followed by the records of each sub-site.
            info.Destination.PQDataManager.AddRecordsRange(info.Records);
            foreach (ModelCommands.SubSitesCommand.SubSiteInfo i in info.SubSites)
                info.Destination.PQDataManager.AddRecordsRange(i.Records);
        }

        protected void DeleteSingleSite(SitePositionInfo info)
        {
            // Records and sub-site records are removed before the site itself.
            info.Source.PQDataManager.RemoveRecords(info.Records);
            foreach (ModelCommands.SubSitesCommand.SubSiteInfo i in info.SubSites)
                info.Source.PQDataManager.RemoveRecords(i.Records);
            info.Source.PQDataManager.RemoveSite(info.Site);
        }

        /// <summary>
        /// Each entry is replaced by its DeepCopy result. The whole list is rebuilt because a
        /// ReadOnlyCollection cannot be edited in place.
        /// </summary>
        protected void CreateCopies()
        {
            IList<SitePositionInfo> copies = new List<SitePositionInfo>();
            foreach (SitePositionInfo info in NodeInformation)
            {
                copies.Add(info.DeepCopy());
            }

            NodeInformation = new ReadOnlyCollection<SitePositionInfo>(copies);
        }
        public override bool CanUndo
        {
            get
            {
                // There is nothing to undo when no entries exist, or when every entry's
                // destination equals its source.
                if (NodeInformation == null || NodeInformation.Count == 0)
                    return false;

                foreach (SitePositionInfo info in NodeInformation)
                {
                    if (!info.Destination.Equals(info.Source))
                        return true;
                }

                return false;
            }
        }
    }
}
