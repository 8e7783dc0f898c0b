/*
 * Creates the vector diagram view for a record; each Get call returns a new VectorDiagramView
 * built on VectorSymmetryDiagram.
 */
using Elsalix.PowerView.Presentation.TreeModel;

namespace Elsalix.PowerView.Analyzer.Views.RecordViews
{
    class VectorDiagramViewFactory
    {
        private readonly DataNode _recordDataNode;

        public VectorDiagramViewFactory(DataNode recordDataNode)
        {
            _recordDataNode = recordDataNode;
        }

        public View Get() 
            => new VectorDiagramView<VectorSymmetryDiagram>();
    }
}
