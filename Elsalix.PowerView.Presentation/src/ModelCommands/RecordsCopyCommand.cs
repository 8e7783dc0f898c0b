using Elsalix.PowerView.Presentation.TreeModel;
using System.Collections.Generic;
using Elsalix.PowerView.Presentation.Commands;
using Elsalix.PowerView.Common;

namespace Elsalix.PowerView.Presentation.ModelCommands
{
    /// <summary>
    /// Provides command that copies new records from other locations in existing <see cref="PQDataManager"/> object.
    /// </summary>
    /// <remarks>
    /// Source can be the same or different <see cref="PQDataManager"/> object.<br />
    /// Target will be always the existing <see cref="PQDataManager"/> object (<see cref="PresentationModel.PQDataManager"/>).<br />
    /// </remarks>
    public class RecordsCopyCommand : RecordsTransferCommand
    {
        /// <summary>
        /// Initializes new instance
        /// </summary>
        /// <param name="destinationNode">Tree DataNode for destination of operation</param>
        /// <param name="sourceNodes">Tree DataNodes for source of operation</param>
        /// <param name="destinationModel">Existing <see cref="PQDataManager"/> object to handle copy</param>
        public RecordsCopyCommand(PresentationModel destinationModel, DataNode destinationNode, IList<DataNode> sourceNodes)
            : base(destinationModel, destinationNode, sourceNodes)
        {
            // The copies are made once in the constructor, so Execute and Redo add the same copied
            // objects and Undo can remove exactly them.
            CreateCopies();
        }

        /// <summary>
        /// Get command name
        /// </summary>
        public override string Name
        {
            get
            {
                if (RecordInformation.Count == 1)
                    return Localization.GetString("CommandCopy1Record");

                return string.Format(Localization.GetString("CommandCopyNRecords"), RecordInformation.Count);
            }
        }

        /// <summary>
        /// Execute copy command
        /// </summary>
        /// <returns>Success status</returns>
        public override bool Execute()
        {
            // Copying reuses the move logic, applied to the deep copies, not to the source
            // records.
            RecordInformation.ForEach(MoveSingleRecord);
            return true;
        }

        /// <summary>
        /// Undo copy command
        /// </summary>
        public override void Undo()
        {
            // The reversed info makes the copy's destination its source, so the copy is removed
            // from the destination manager.
            RecordInformation.ForEach(x => DeleteSingleRecord(x.Reversed()));
        }

        /// <summary>
        /// Redo copy command
        /// </summary>
        public override void Redo()
        {
            Execute();
        }
    }
}
