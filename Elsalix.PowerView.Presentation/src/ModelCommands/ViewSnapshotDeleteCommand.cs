using Elsalix.PowerView.Presentation.Commands;
using Elsalix.PowerView.Presentation.NodeGrouping;
using Elsalix.PowerView.Presentation.TreeModel;
using Elsalix.PowerView.PQ;
using System.Collections.Generic;
using System.Linq;

namespace Elsalix.PowerView.Presentation.ModelCommands
{
    /// <summary>
    /// Provides command that removes one or more existing <see cref="ViewSnapshot"/> objects from
    /// collection of filtered snapshots of <see cref="PQData"/>.
    /// </summary>
    public class ViewSnapshotDeleteCommand : ICommand
    {
        private readonly PresentationModel _model;
        private readonly IList<DataNode> _nodes;

        #region External info to be Undo-ed
        // everything needed to revert the delete
        private readonly IList<DataNode> _previousState;
        #endregion

        /// <summary>
        /// Initializes new instance of ViewSnapshotDeleteCommand class.
        /// </summary>
        /// <param name="nodesToDelete">ViewSnapshot DataNodes to delete</param>
        /// <param name="model">Model used to update PQData and insert snapshots</param>
        public ViewSnapshotDeleteCommand(PresentationModel model, IEnumerable<DataNode> nodesToDelete)
        {
            _model = model;

            _nodes = new List<DataNode>();
            foreach (DataNode node in nodesToDelete)
            {
                _nodes.Add(node);
            }

            if (_nodes.Count > 0)
            {
                // Only the node references are kept, a group's as the snapshot nodes it holds; Undo
                // and Redo read the snapshots back from these nodes' ActualData.
                _previousState = _nodes.SelectMany(node => node is ViewSnapshotsGroup ? node.DataNodes.ToList() : new List<DataNode> { node }).ToList();
            }
        }

        /// <summary>
        /// Get command name
        /// </summary>
        public string Name
        {
            get
            {
                if (_nodes.Count == 1)
                    return Localization.GetString("CommandDelete1ViewSnap");

                return string.Format(Localization.GetString("CommandDeleteNViewSnaps"), _nodes.Count);
            }
        }

        /// <summary>
        /// Delete passed objects - ViewSnapshot DataNodes - from <see cref="PQData"/> .
        /// </summary>
        /// <returns>Execution success status</returns>
        public bool Execute()
        {
            foreach (DataNode node in _nodes)
            {
                ViewSnapshot snapshot = node.ActualData as ViewSnapshot;
                if (snapshot != null)
                    _model.PQDataManager.RemoveSnapshot(snapshot);

                else
                {
                    // all snapshots selected -> remove all
                    ViewSnapshotsGroup group = node as ViewSnapshotsGroup;
                    if (group != null)
                    {
                        _model.PQDataManager.ClearSnapshots(group);
                    }
                }
            }

            // Only the first node's record is rebuilt, so all nodes are taken to belong to one
            // record.
            if (_nodes.Any())
            {
                DataNode recordNode = _nodes[0].GetParentRecordNode();
                if (recordNode != null)
                {
                    _model.RecreateAllRecordChildNodes(recordNode);
                }
            }

            return true;
        }

        /// <summary>
        /// Undo delete command
        /// </summary>
        public void Undo()
        {
            // Snapshots are appended, not put back at their old positions, and the tree is not
            // rebuilt here.
            foreach (DataNode node in _previousState)
            {
                _model.PQDataManager.AddSnapshot(node.ActualData as ViewSnapshot);
            }
        }

        /// <summary>
        /// Redo delete command
        /// </summary>
        public void Redo()
        {
            // Executing again would clear a group node that the tree rebuild has detached.
            foreach (DataNode node in _previousState)
            {
                _model.PQDataManager.RemoveSnapshot(node.ActualData as ViewSnapshot);
            }
        }

        /// <summary>
        /// Determine whether command can be undone
        /// </summary>
        public bool CanUndo
        {
            get { return _nodes.Count > 0; }
        }
    }
}
