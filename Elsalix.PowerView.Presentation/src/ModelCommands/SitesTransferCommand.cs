/*
 * Base class for the site copy, move and delete commands: the constructor snapshots, for every
 * source node, its site, its parent and index, and the source model's PQ data and manager,
 * together with one destination shared by all entries. MoveSingleSite and DeleteSingleSite apply
 * an entry through the destination or source PQDataManager, and derived commands call them in
 * Execute and, with Reversed entries, in Undo. CreateCopies swaps the entries for deep copies and
 * must run before Execute. CanUndo reports whether any entry actually changes location.
 */
using System;
using System.Collections.Generic;
using Elsalix.PowerView.Common;
using Elsalix.PowerView.PQ;
using Elsalix.PowerView.Presentation.Commands;
using System.Collections.ObjectModel;

namespace Elsalix.PowerView.Presentation.ModelCommands
{
    /// <summary>
    /// A command that enables operations on sites.
    /// </summary>
    public abstract class SitesTransferCommand : ACommand
    {
        /// <summary>
        /// Source and destination position information of the transferred sites.
        /// </summary>
        protected ReadOnlyCollection<SitePositionInfo> _nodeInformation;

        /// <summary>
        /// Initializes a new instance of the <see cref="SitesTransferCommand"/> class.
        /// </summary>
        /// <param name="destinationModel">The target model.</param>
        /// <param name="destinationNode">The destination node.</param>
        /// <param name="sourceNodes">The list of nodes to transfer.</param>
        public SitesTransferCommand(PresentationModel destinationModel, DataNode destinationNode, IList<DataNode> sourceNodes)
        {
            // The destination model is required because its PQData and PQDataManager fill every
            // destination entry; destinationNode may be null, as delete commands pass it.
            if (destinationModel == null)
            {
                throw new ArgumentException();
            }

            // Both stay null when destinationNode is null, which later makes MoveSingleSite append
            // with AddSite instead of inserting at an index.
            DataNode destinationParentNode = null;
            int? destinationPosition = null;

            if (destinationNode != null)
            {
                // Dropping onto a non-root node inserts at that node's index under its parent,
                // e.g. the third child gives position 2; dropping onto the root appends, e.g. a
                // root with 5 children gives position 5.
                if (destinationNode != destinationModel.Root)
                {
                    destinationParentNode = destinationNode.Parent;
                    destinationPosition = destinationParentNode.DataNodes.IndexOf(destinationNode);
                }
                else
                {
                    destinationParentNode = destinationNode;
                    destinationPosition = destinationParentNode.DataNodes.Count;
                }
            }

            var list = new List<SitePositionInfo>();
            // Every entry gets the PQ data and manager of the first node's model, whichever model
            // the other nodes belong to.
            var sourceModel = sourceNodes[0].Model as PresentationModel;
            var pqData = sourceModel.PQData;
            var pqDataManager = sourceModel.PQDataManager;
            foreach (var sourceNode in sourceNodes)
            {
                var siteContainer = new SitePositionInfo(sourceNode.ActualData as PQSite);

                siteContainer.Source.ParentNode = sourceNode.Parent;
                // The index is taken at construction, before Execute changes the tree.
                siteContainer.Source.Position = sourceNode.Parent.DataNodes.IndexOf(sourceNode);
                siteContainer.Source.PQData = pqData;
                siteContainer.Source.PQDataManager = pqDataManager;

                // All entries share the same destination parent and position.
                siteContainer.Destination.ParentNode = destinationParentNode;
                siteContainer.Destination.Position = destinationPosition;
                siteContainer.Destination.PQData = destinationModel.PQData;
                siteContainer.Destination.PQDataManager = destinationModel.PQDataManager;

                list.Add(siteContainer);
            }
            // Stored read-only; CreateCopies replaces the whole collection rather than editing it.
            _nodeInformation = list.AsReadOnly();
        }

        /// <summary>
        /// Moves the single site.
        /// </summary>
        /// <param name="info">The information describing source and destination site locations.</param>
        protected void MoveSingleSite(SitePositionInfo info)
        {
            // When source and destination PQData differ, the site and its records are first
            // removed from the source; inside the same PQData, AddOrMoveSite relocates it
            // directly.
            if (info.Destination.PQData != info.Source.PQData)
            {
                DeleteSingleSite(info);
            }

            // A known position inserts at that index; a null position, from a null
            // destinationNode, appends.
            if (info.Destination.Position != null)
            {
                info.Destination.PQDataManager.AddOrMoveSite(info.Site, info.Destination.Position.Value);
            }
            else
            {
                info.Destination.PQDataManager.AddSite(info.Site);
            }

            // Records go in after their site, the site's own first and then each subsite's;
            // DeleteSingleSite uses the reverse order.
            info.Destination.PQDataManager.AddRecords(info.Records);
            foreach (var subSiteInfo in info.SubSites)
            {
                info.Destination.PQDataManager.AddRecords(subSiteInfo.Records);
            }
        }

        /// <summary>
        /// Deletes the single site.
        /// </summary>
        /// <param name="info">The information describing site location to delete from.</param>
        protected void DeleteSingleSite(SitePositionInfo info)
        {
            // Records, the site's and then each subsite's, are removed before the site itself,
            // mirroring the order in MoveSingleSite.
            info.Source.PQDataManager.RemoveRecords(info.Records);
            foreach (var subSiteInfo in info.SubSites)
            {
                info.Source.PQDataManager.RemoveRecords(subSiteInfo.Records);
            }
            info.Source.PQDataManager.RemoveSite(info.Site);
        }

        /// <summary>
        /// Creates deep copies of nodes, that will be used for transfer.
        /// </summary>
        protected void CreateCopies()
        {
            Log.WriteLine(this, "Creating deep copy ", "start");
            var list = new List<SitePositionInfo>();
            // Each entry is replaced by the result of its DeepCopy, so later calls hand those
            // copies, not the original sites and records, to the managers.
            foreach (var siteInfo in _nodeInformation)
            {
                list.Add(siteInfo.DeepCopy());
            }
            _nodeInformation = list.AsReadOnly();
            Log.WriteLine(this, "Creating deep copy ", "done");
        }

        /// <summary>
        /// States whether this command can be undone
        /// </summary>
        public override bool CanUndo
        {
            get
            {
                // A null or empty collection has nothing to undo.
                if (_nodeInformation == null || _nodeInformation.Count == 0)
                {
                    return false;
                }

                // True as soon as one entry's destination is not Equal to its source; if every
                // entry compares equal, the command reports that it cannot be undone.
                foreach (var sInfo in _nodeInformation)
                {
                    if (!sInfo.Destination.Equals(sInfo.Source))
                    {
                        return true;
                    }
                }

                return false;
            }
        }
    }

    /// <summary>
    /// Pairs a subsite with its records; the constructor copies the given records into its own
    /// list, and Records returns that list itself.
    /// </summary>
    public class SubSiteInfo
    {
        private readonly PQSubSite _subSite;

        public PQSubSite SubSite
        {
            get { return _subSite;}
        }

        public List<PQDataSingleRecord> Records
        {
            get { return _records; }
        }

        private readonly List<PQDataSingleRecord> _records = new List<PQDataSingleRecord>();

        public SubSiteInfo(PQSubSite subSite, IEnumerable<PQDataSingleRecord> records)
        {
            _subSite = subSite;
            _records.AddRange(records);
        }
    }
}
