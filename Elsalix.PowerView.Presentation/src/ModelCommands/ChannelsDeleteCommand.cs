using Elsalix.PowerView.Presentation.Commands;
using Elsalix.PowerView.Presentation.NodeGrouping;
using Elsalix.PowerView.Presentation.TreeModel;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Collections;
using Elsalix.PowerView.Common;
using Elsalix.PowerView.PQ;
using PQRecord = Elsalix.PowerView.PQ.PQRecord;

namespace Elsalix.PowerView.Presentation.ModelCommands
{
    /// <summary>
    /// Provides command that deletes all channels of type <see cref="PQChannel"/>,
    /// can handle all <see cref="DataNodeType"/> channel nodes in one <see cref="PQRecord"/>
    /// </summary>
    public class ChannelsDeleteCommand : ICommand
    {
        private readonly PresentationModel _model;
        private readonly List<DataNode> _allNodes;
        private DataNode _recNode;

        #region External info to be Undo-ed
        // everything needed to revert the delete
        private PQRecord _parentRec;
        private readonly List<PQChannel> _channels = new List<PQChannel>();
        private readonly List<PQAlarm> _alarms = new List<PQAlarm>();
        private readonly List<PQEvent> _events = new List<PQEvent>();
        private readonly List<PQRvc> _rvcs = new List<PQRvc>();
        #endregion


        /// <summary>
        /// Initializes new instance
        /// </summary>
        /// <param name="model">Model to delete nodes from</param>
        /// <param name="nodesToDelete">Nodes referencing actual data to delete</param>
        public ChannelsDeleteCommand(PresentationModel model, IEnumerable<DataNode> nodesToDelete)
        {
            _model = model;
            _allNodes = new List<DataNode>(nodesToDelete);
        }

        /// <summary>
        /// Prepare lists of channels to delete
        /// </summary>
        private void FindActualDataToDelete()
        {
            // All nodes are taken to belong to one record; only the first node decides which
            // record is edited.
            _recNode = _allNodes[0].GetParentRecordNode();
            _parentRec = ((PQDataSingleRecord)_recNode.ActualData).PQRecord;

            foreach (DataNode node in _allNodes)
            {
                if (node.DataNodeType == DataNodeType.AlarmsGroup)
                {
                    // A group node stands for every alarm of the record, so the whole list is
                    // captured for undo.
                    _alarms.AddRange(_parentRec.PQAlarms);
                    continue;
                }

                if (node.DataNodeType == DataNodeType.VoltageEventsGroup)
                {
                    // A voltage events group node captures every event group; individual event
                    // nodes below add single events.
                    _events.AddRange(_parentRec.PQEventGroups);
                    continue;
                }

                if (node.DataNodeType == DataNodeType.VoltageEvent)
                {
                    var selEvent = node.ActualData as PQEvent;
                    if (selEvent != null)
                        _events.Add(selEvent);
                    continue;
                }

                if (node.DataNodeType == DataNodeType.RvcEventsGroup)
                {
                    _rvcs.AddRange(_parentRec.PQRvcGroups);
                    continue;
                }

                // Nodes of any other type are treated as channels or as containers of channel
                // nodes; anything else is ignored.
                var channel = node.ActualData as PQChannel;
                //handle areas in channels
                if(channel != null)
                    _channels.Add(channel);
                
                //handle channel nodes in ForcedDataGroupNode
                foreach (var childNode in node.GetAllChildren())
                {
                    channel = childNode.ActualData as PQChannel;
                    if (channel != null)
                        _channels.Add(channel);
                }
            }
        }

        #region ICommand members implementation
        /// <summary>
        /// Get command name
        /// </summary>
        public string Name
        {
            get
            {
                if (_allNodes.Count == 1)
                    return Localization.GetString("CommandDelete1Node");

                return string.Format(Localization.GetString("CommandDeleteNNodes"), _allNodes.Count);
            }
        }

        /// <summary>
        /// Execute delete command.
        /// </summary>
        /// <returns>Execution success status</returns>
        public bool Execute()
        {
            // The data lists are filled only on the first run, so Redo reuses the same captured
            // objects and does not add them twice.
            if (_parentRec == null)
                FindActualDataToDelete();

            // Runs after the lookup above, which already reads the first node, so an empty node
            // list is not guarded here.
            if (_allNodes.Count == 0)
                return false;

            // The expand target is worked out before the tree is rebuilt, because the deleted
            // nodes and their parent are gone afterwards.
            var expandnodedel = GetNodeExpandDelegate();

            // Change events stay suspended during the removals so the record's nodes are rebuilt
            // once, not once per channel.
            _model.SuspendRecordDataChangedEvent(true);
            UncheckAllNodes();

            #region Remove channels, not regenerate for every channel or area
            foreach (PQChannel channel in _channels)
            {
                _parentRec.PQChannels.Remove(channel);
            }

            if (_alarms.Count > 0)
            {
                // Any captured alarm clears the whole list; this matches the group node capturing
                // every alarm.
                _parentRec.PQAlarms.Clear();
            }

            if (_events.Count > 0)
            {
                _parentRec.PQEventGroups.RemoveAll(m => _events.Contains(m));
            }

            if (_rvcs.Count > 0)
            {
                _parentRec.PQRvcGroups.RemoveAll(x => _rvcs.Contains(x));
            }
            #endregion

            _model.SuspendRecordDataChangedEvent(false);
            // The cache is invalidated before the child nodes are recreated, so the new nodes are
            // built from the changed record.
            _recNode.DataNodeView.InvalidateCacheFull();
            //regenerate all children of record - no need to regenerate also record itself
            _model.RecreateAllRecordChildNodes(_recNode);

            DataNode expandTo = expandnodedel?.Invoke();
            if (expandTo != null)
                _recNode.Model.Expand(expandTo);

            return true;
        }

        private void UncheckAllNodes()
        {
            foreach (DataNode node in _recNode.GetCheckedNodes())
            {
                node.CheckState = ChkState.Unchecked;
            }
        }

        /// <summary>
        /// Returns a delegate, not a node, because the node it finds must be looked up in the tree
        /// rebuilt after deletion. Returns null when the parent is of any other kind.
        /// </summary>
        private Func<DataNode> GetNodeExpandDelegate()
        {
            Func<DataNode> expandTo = null;
            DataNode parentNode = _allNodes[0].Parent;
            if (parentNode.DataNodeType.IsNodeTypeRecord())
            {
                expandTo = () => parentNode;
            }
            else if ((parentNode is GroupNode))
            {
                Type actualType = parentNode.GetType();
                expandTo = () =>
                {
                    // Group nodes are matched by text and concrete type, since the old group
                    // instance is replaced by the rebuild; falls back to the record node.
                    var expNode = _recNode.FindForAllChildren(node => node.Text == parentNode.Text && node.GetType() == actualType);
                    if (expNode == null)
                        expNode = _recNode;
                    return expNode;
                };
            }
            else if (parentNode.DataNodeType == DataNodeType.VoltageEventsGroup || parentNode.DataNodeType == DataNodeType.AlarmsGroup)
            {
                expandTo = () => {
                    var expNode = _recNode.FindChildNode(n => n.DataNodeType == parentNode.DataNodeType);
                    if (expNode == null)
                        expNode = _recNode;
                    return expNode;
                };
            }

            return expandTo;
        }

        /// <summary>
        /// Undo command, restore deleted channel on their places
        /// </summary>
        /// <remarks>
        /// Expand the node of the first restored data;
        /// </remarks>
        public void Undo()
        {
            _model.SuspendRecordDataChangedEvent(true);

            //add deleted channels back to the record
            foreach (PQChannel channel in _channels)
            {
                // Channels are appended at the end, so their original order in the record is not
                // restored.
                _parentRec.PQChannels.Add(channel);
            }

            //insert events back sorted by start time
            _parentRec.PQEventGroups.InsertSorted(_events, e => e.StartTime);

            //insert alarms back sorted by start time
            _parentRec.PQAlarms.InsertSorted(_alarms, a => a.StartTime);

            //insert rvcs back sorted by start time
            _parentRec.PQRvcGroups.InsertSorted(_rvcs, r => r.StartTime);

            // Taken before the rebuild; the data object is later mapped to its new node with
            // FindNodeByActualData.
            var nodeExpanded = GetDataToExpand();
            UncheckAllNodes();
            _model.SuspendRecordDataChangedEvent(false);
            _recNode.DataNodeView.InvalidateCacheFull();
            //regenerate all children of record - no need to regenerate also record itself
            _model.RecreateAllRecordChildNodes(_recNode);
            // Called again after the rebuild so check states on the newly created nodes are
            // cleared as well.
            UncheckAllNodes();

            if (nodeExpanded != null)
                _model.Expand(_model.FindNodeByActualData(nodeExpanded));
        }

        /// <summary>
        /// Get data for which node to expand
        /// </summary>
        /// <returns>Object of actual data</returns>
        private object GetDataToExpand()
        {
            // Priority is channels, then events, then alarms, then rvcs; null when nothing was
            // deleted.
            object expandData = null;
            if (_channels.Count > 0)
            {
                expandData = _channels[0];
            }
            else if (_events.Count > 0)
            {
                expandData = _events[0];
            }
            else if (_alarms.Count > 0)
            {
                expandData = _alarms[0];
            }
            else if (_rvcs.Count > 0)
            {
                expandData = _rvcs[0];
            }

            return expandData;
        }

        /// <summary>
        /// Redo the previously undone action
        /// </summary>
        public void Redo()
        {
            Execute();
        }

        /// <summary>
        /// Determine whether command can be undone
        /// </summary>
        public bool CanUndo
        {
            get
            {
                return true; // can always undo
            }
        }
        #endregion
    }
}
