/*
 * Gives the unsaved-annotations snapshot node a fixed, localized, bracketed label that assigning
 * Text cannot change.
 */
using Elsalix.PowerView.Presentation.TreeModel;

namespace Elsalix.PowerView.Presentation.NodeGrouping
{
    public class CurrentSnapshotActiveNode : DataNode
    {
        /// <summary>
        /// Resolved once, at type initialization.
        /// </summary>
        private static readonly string Txt = $"[{Localization.GetString("UnsavedAnnotations")}]";

        public CurrentSnapshotActiveNode() : base(DataNodeType.ViewSnapshotUnsaved, null)
        {
        }

        public override string Text
        {
            get => Txt;
            set { }
        }
    }
}
