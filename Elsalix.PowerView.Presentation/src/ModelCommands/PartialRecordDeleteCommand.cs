using Elsalix.PowerView.Common;
using Elsalix.PowerView.Presentation.Commands;
using Elsalix.PowerView.Presentation.Trimming;
using Elsalix.PowerView.Presentation.TreeModel;
using Elsalix.PowerView.PQ;
using System;
using System.Linq;
using PQRecord = Elsalix.PowerView.PQ.PQRecord;

namespace Elsalix.PowerView.Presentation.ModelCommands
{
    /// <summary>
    /// Provides command that deletes few rows of a <see cref="PQDataSingleRecord"/>.
    /// </summary>
    public class PartialRecordDeleteCommand : ICommand
    {
        private readonly PresentationModel _model;
        private readonly DataNode _recNode;
        private readonly Range<int> _rowsToDelete;

        #region External info to be Undo-ed
        private readonly PQDataSingleRecord _parentRec;
        private PQDataSingleRecord _trimmedRec;
        private int _recPositionIndex;
        #endregion

        /// <summary>
        /// Initializes new instance
        /// </summary>
        /// <param name="recNode">DataNode referencing single record actual data</param>
        /// <param name="rowsToDelete">Indices of rows deleted, inclusive</param>
        public PartialRecordDeleteCommand(DataNode recNode, Range<int> rowsToDelete)
        {
            _model = recNode.Model as PresentationModel;
            _recNode = recNode;
            _parentRec = recNode.ActualData as PQDataSingleRecord;
            // The range is clamped once, when the command is built, against the record as it was
            // then.
            _rowsToDelete = Limit(rowsToDelete, _parentRec);
        }

        /// <summary>
        /// Limit rows to delete to fit into record dimensions
        /// </summary>
        /// <param name="input">Input range containing row indices</param>
        /// <param name="rec">The record to delete rows from</param>
        /// <returns>Limited row index range</returns>
        private static Range<int> Limit(Range<int> input, PQDataSingleRecord rec)
        {
            int fromRow = input.From;
            int toRow = input.To;
            if (fromRow < 0)
                fromRow = 0;
            if (toRow >= rec.PQTimeAxis.ActualDateTime.Length)
                toRow = rec.PQTimeAxis.ActualDateTime.Length - 1;

            return new Range<int>(fromRow, toRow);
        }

        /// <summary>
        /// Get command name
        /// </summary>
        public string Name
        {
            get { return Localization.GetString("CommandDeletePartialData"); }
        }

        /// <summary>
        /// Execute delete command
        /// </summary>
        /// <returns>Execution success status</returns>
        public bool Execute()
        {
            try
            {
                UncheckAllNodes();
                // The position is saved so the trimmed copy, and later the original, go back at
                // the same index in the record list.
                _recPositionIndex = _parentRec.ParentPQData.PQDataRecords.IndexOf(_parentRec);
                // Trimming works on a deep copy and the original stays untouched, which lets Undo
                // swap the original back in.
                _trimmedRec = _parentRec.GetUniqueDeepCopy();
                ((ISpecificRecordTrimmer)new RecordTrimmer(_trimmedRec, _rowsToDelete)).Trim();
            }
            catch (Exception ex)
            {
                Log.DebugWriteLine(ex);
                return false;
            }

            #region replace record instances in manager
            // The original is removed only after trimming succeeded, so a failed trim leaves the
            // manager unchanged.
            _model.PQDataManager.RemoveRecord(_parentRec);
            _model.PQDataManager.AddRecord(_trimmedRec, _recPositionIndex);
            #endregion

            #region expand in view
            RestoreView(_trimmedRec);
            #endregion

            return true;
        }

        #region external actions
        /// <summary>
        /// Expand or check the desired data available under specified data
        /// In the new record, that has replaced the deleted one
        /// </summary>
        /// <param name="rec">Record instance used for finding of the appropriate node in the view</param>
        private void RestoreView(PQDataSingleRecord rec)
        {
            // The record node is looked up again because the swap in the manager replaces the tree
            // node.
            DataNode node = _model.FindNodeByActualData(rec);
            node.IsChecked = true;
            _model.Expand(node);
        }

        private void UncheckAllNodes()
        {
            foreach (DataNode node in _recNode.GetCheckedNodes())
            {
                node.CheckState = ChkState.Unchecked;
            }
        }
        #endregion

        /// <summary>
        /// Undo delete command
        /// </summary>
        public void Undo()
        {
            #region replace record instances in manager
            _model.PQDataManager.RemoveRecord(_trimmedRec);
            _model.PQDataManager.AddRecord(_parentRec, _recPositionIndex);
            #endregion

            #region expand in view
            RestoreView(_parentRec);
            #endregion
        }

        /// <summary>
        /// Redo delete command
        /// </summary>
        public void Redo()
        {
            #region replace record instances in manager
            // Redo reuses the trimmed copy from Execute rather than trimming again.
            _model.PQDataManager.RemoveRecord(_parentRec);
            _model.PQDataManager.AddRecord(_trimmedRec, _recPositionIndex);
            #endregion

            #region expand in view
            RestoreView(_trimmedRec);
            #endregion
        }

        /// <summary>
        /// Determine whether command can be undone
        /// </summary>
        public bool CanUndo
        {
            get { return true; }
        }
    }
}
