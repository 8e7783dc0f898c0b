/*
 * Base for views that show several data nodes at once: Update hands the selected child views of
 * the given node to UpdateMultiple, which subclasses implement. Subclasses set
 * multipleUpdateInProgress, which is exposed read-only.
 */
using System.Collections.Generic;

using Elsalix.PowerView.Presentation.TreeModel;

namespace Elsalix.PowerView.Analyzer.Views
{
    public abstract class MultipleView : View
    {
        protected bool multipleUpdateInProgress;

        public bool MultipleUpdateInProgress => multipleUpdateInProgress;
        public override bool CanDisplayMultipleNodes => true;

        public override void Update(IDataNodeView dataNode)
        {
            UpdateMultiple(dataNode.GetSelectedChildViews());
        }

        public abstract void UpdateMultiple(IEnumerable<IDataNodeView> dataNodes);
    }
}
