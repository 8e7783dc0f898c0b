using Elsalix.PowerView.Presentation.TreeModel;
using System.Collections.Generic;
using System.Collections;
using Elsalix.PowerView.Common;

namespace Elsalix.PowerView.Presentation.ModelCommands
{
    /// <summary>
    /// Provides command that deletes existing records on other locations in existing <see cref="PQDataManager"/> object.
    /// </summary>
    /// <remarks>
    /// Source can be the same or different <see cref="PQDataManager"/> object.<br />
    /// Target will be always the existing <see cref="PQDataManager"/> object (<see cref="PresentationModel.PQDataManager"/>).<br />
    /// </remarks>
    public class RecordsDeleteCommand : RecordsTransferCommand
    {
        /// <summary>
        /// Initializes new instance
        /// </summary>
        /// <param name="destinationModel">Existing <see cref="PQData"/> object to handle delete</param>
        /// <param name="sourceNodes">Tree DataNodes for source of operation</param>
        public RecordsDeleteCommand(PresentationModel destinationModel, IList<DataNode> sourceNodes)
            : base(destinationModel, null, sourceNodes)
        { }

        /// <summary>
        /// Get command name
        /// </summary>
        public override string Name
        {
            get
            {
                if (RecordInformation.Count == 1)
                    return Localization.GetString("CommandDelete1Record");

                return string.Format(Localization.GetString("CommandDeleteNRecords"), RecordInformation.Count);
            }
        }

        /// <summary>
        /// Execute delete command
        /// </summary>
        /// <returns>Success status</returns>
        public override bool Execute()
        {
            // Each record is removed from its own source manager.
            Delete(RecordInformation);
            return true;
        }

        protected void Delete(IEnumerable<RecordPositionInfo> list)
        {
            list.ForEach(DeleteSingleRecord);
        }

        /// <summary>
        /// Undo delete command
        /// </summary>
        public override void Undo()
        {
            // Reversing sends each record from nowhere back to its saved source site and position.
            RecordInformation.ForEach(x => MoveSingleRecord(x.Reversed()));
        }

        /// <summary>
        /// Redo delete command
        /// </summary>
        public override void Redo()
        {
            Execute();
        }
    }
}
