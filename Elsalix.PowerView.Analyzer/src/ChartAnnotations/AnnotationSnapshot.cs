using System.Collections.Generic;
using Elsalix.PowerView.PQ;

namespace Elsalix.PowerView.Analyzer.ChartAnnotations
{
    /// <summary>
    /// View property holding a chart's annotations in the view snapshot; copies get independent annotation objects.
    /// </summary>
    public class AnnotationSnapshot : ViewProperty
    {
        private readonly List<AxisAnnotation> _annotations = new List<AxisAnnotation>();

        public List<AxisAnnotation> Annotations => _annotations;

        public void SetAnnotations(IEnumerable<AxisAnnotation> annotations)
        {
            _annotations.Clear();
            _annotations.AddRange(annotations);
        }

        /// <summary>
        /// The annotations are anchored on quantities, not on records, so there is nothing to rewire.
        /// </summary>
        protected override ViewProperty GetCopyAndRewireInternal(PQDataSingleRecord oldRec, PQDataSingleRecord newRec)
        {
            AnnotationSnapshot copy = new AnnotationSnapshot();
            foreach (AxisAnnotation annotation in _annotations)
            {
                copy.Annotations.Add(annotation.GetDeepCopy());
            }
            return copy;
        }

        public override IPropertyDescriptionNode GetPropertyDescriptionNode()
            => PropertyDescriptionNode.From(Name, _annotations);
    }
}
