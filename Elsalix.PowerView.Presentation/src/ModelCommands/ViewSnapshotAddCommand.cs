using Elsalix.PowerView.Presentation.Commands;
using Elsalix.PowerView.PQ;

namespace Elsalix.PowerView.Presentation.ModelCommands
{
    /// <summary>
    /// Provides command that adds one <see cref="ViewSnapshot"/> to existing snapshots of <see cref="PQData"/>.
    /// </summary>
    public class ViewSnapshotAddCommand : ICommand
    {
        private readonly PresentationModel _model;
        private readonly ViewSnapshot _snapshot;
        /// <summary>
        /// -1 means append at the end of the snapshot list.
        /// </summary>
        private readonly int _insertPosition = -1;

        /// <summary>
        /// Initializes new instance of ViewSnapshotAddCommand class.
        /// </summary>
        /// <param name="snapshot">ViewSnapshot to add</param>
        /// <param name="model">Model used to update PQData and insert snapshots</param>
        /// <param name="insertIdx">Position to insert snapshot, with -1 - insert to list end</param>
        public ViewSnapshotAddCommand(PresentationModel model, ViewSnapshot snapshot, int insertIdx)
        {
            _model = model;
            _snapshot = snapshot;
            _insertPosition = insertIdx;
        }

        /// <summary>
        /// Initializes new instance of ViewSnapshotAddCommand class.
        /// </summary>
        /// <param name="snapshot">ViewSnapshot to add</param>
        /// <param name="model">Model used to update PQData and insert snapshots</param>
        public ViewSnapshotAddCommand(PresentationModel model, ViewSnapshot snapshot)
            : this(model, snapshot, -1)
        { }

        /// <summary>
        /// Get command name
        /// </summary>
        public string Name
        {
            get { return Localization.GetString("CommandAddViewSnap"); }
        }

        /// <summary>
        /// Add snapshot to <see cref="PQDataManager"/> snapshot collection.
        /// </summary>
        /// <returns>Execution success status</returns>
        public bool Execute()
        {
            // Redo runs this again with the same position, so the snapshot returns to the index it
            // was first given.
            _model.PQDataManager.InsertSnapshot(_snapshot, _insertPosition);
            return true;
        }

        /// <summary>
        /// Undo add command
        /// </summary>
        public void Undo()
        {
            // The snapshot is removed by reference, so its original position is not stored for
            // undo.
            _model.PQDataManager.RemoveSnapshot(_snapshot);
        }

        /// <summary>
        /// Redo add command
        /// </summary>
        public void Redo()
        {
            this.Execute();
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
