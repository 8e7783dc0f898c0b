/*
 * Merges the single records held by a selection of tree nodes into one record and puts that record
 * into the tree as a new node. The records are picked once, when the object is built, and both the
 * size query and the merge pass that same list to the record merger.
 */
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Elsalix.PowerView.PQ;
using Elsalix.PowerView.Presentation;
using Elsalix.PowerView.Presentation.Commands;
using Elsalix.PowerView.Presentation.ModelCommands.NodeCommand;
using Elsalix.PowerView.Presentation.TreeModel;

namespace Elsalix.PowerView.V3.Common
{
    public class DataNodesMerge
    {
        private readonly PQRecordMerge _pqRecordMerge;
        private readonly IList<DataNode> _selectedDataNodes;
        private readonly IList<PQDataSingleRecord> _recordsToMerge;

        public DataNodesMerge(PQRecordMerge pqRecordMerge, IList<DataNode> selectedDataNodes)
        {
            _selectedDataNodes = selectedDataNodes;
            _pqRecordMerge = pqRecordMerge;
            
            _recordsToMerge = GetRecordsToMerge();
            
        }

        private IList<PQDataSingleRecord> GetRecordsToMerge()
        {
            // Nodes whose data is not a single record are dropped, so the merger may see fewer
            // records than nodes were selected.
            return _selectedDataNodes.Where(x => x.ActualData is PQDataSingleRecord).Select(x => x.ActualData as PQDataSingleRecord).ToList();
        }

        public int GetMergedNodeTotalSize()
        {
            return _pqRecordMerge.GetMergedRecordsTotalSize(_recordsToMerge);
        }

        public async Task MergeNodes(PresentationModel model, ICommandManager commandManager)
        {
                // The merge runs on the thread pool, and the tree change waits for its result.
                var mergedData = await Task.Run(() => _pqRecordMerge.MergeRecords(_recordsToMerge));
                // The new node takes the type and parent of the first selected node, so the
                // selection must not be empty.
                var dataNode = new DataNode(_selectedDataNodes[0].DataNodeType, mergedData);
                var moveCommand = new NodeMoveCommand(model,_selectedDataNodes[0].Parent, new []{dataNode});
                // The move runs through the command manager, wrapped in a command carrying the
                // localized name shown for it.
                commandManager.Execute(new NamedWrapperCommand(Localization.GetString("Merge records"), moveCommand));
        }
    }
}
