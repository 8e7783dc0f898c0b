using Elsalix.PowerView.Presentation.TreeModel;
using System.Collections.Generic;
using System.Collections;
using Elsalix.PowerView.Common;

namespace Elsalix.PowerView.Presentation.ModelCommands
{
    /// <summary>
    /// Provides command that moves existing records on other locations in existing <see cref="PQDataManager"/> object.
    /// </summary>
    /// <remarks>
    /// Source can be the same or different <see cref="PQDataManager"/> object.<br />
    /// Target will be always the existing <see cref="PQDataManager"/> object (<see cref="PresentationModel.PQDataManager"/>).<br />
    /// </remarks>
    public class RecordsMoveCommand : RecordsTransferCommand
    {
        /// <summary>
        /// Initializes new instance
        /// </summary>
        /// <param name="destinationNode">Tree DataNode for destination of operation</param>
        /// <param name="sourceNodes">Tree DataNodes for source of operation</param>
        /// <param name="destinationModel">Existing <see cref="PQDataManager"/> object to handle move</param>
        public RecordsMoveCommand(PresentationModel destinationModel, DataNode destinationNode, IList<DataNode> sourceNodes)
            : base(destinationModel, destinationNode, sourceNodes)
        { }

        /// <summary>
        /// Get command name
        /// </summary>
        public override string Name
        {
            get
            {
                if (RecordInformation.Count == 1)
                    return Localization.GetString("CommandMove1Record");

                return string.Format(Localization.GetString("CommandMoveNRecords"), RecordInformation.Count);
            }
        }

        /// <summary>
        /// Execute move command
        /// </summary>
        /// <returns>Success status</returns>
        public override bool Execute()
        {
            // Nothing is moved when every record is already at its destination; false is returned
            // so no command is recorded.
            if (CanUndo)
            {
                Move(RecordInformation);
            }

            return CanUndo;
        }

        protected void Move(IEnumerable<RecordPositionInfo> list)
        {
            list.ForEach(MoveSingleRecord);
        }

        protected void MoveReverse(IEnumerable<RecordPositionInfo> list)
        {
            list.ForEach(x => MoveSingleRecord(x.Reversed()));
        }

        /// <summary>
        /// Undo move command
        /// </summary>
        public override void Undo()
        {
            MoveReverse(RecordInformation);
        }

        /// <summary>
        /// Redo move command
        /// </summary>
        public override void Redo()
        {
            Execute();
        }
    }
}
