/*
 * A ViewProperty wrapping a mutable, ordered list of TabularAnnotation objects that callers edit
 * directly through Annotations.
 */
namespace Elsalix.PowerView.Analyzer.ViewSnapshots
{
    using Elsalix.PowerView.PQ;
    using System.Collections.Generic;

    public class TabularAnnotationList : ViewProperty
    {
        private List<TabularAnnotation> _annotations = new List<TabularAnnotation>();

        public List<TabularAnnotation> Annotations => _annotations;

        /// <summary>
        /// oldRec and newRec are not used; each annotation is deep-copied in list order into a
        /// fresh list, so the copy holds no annotation objects shared with this one.
        /// </summary>
        protected override ViewProperty GetCopyAndRewireInternal(PQDataSingleRecord oldRec, PQDataSingleRecord newRec)
        {
            TabularAnnotationList copy = new TabularAnnotationList();
            foreach (TabularAnnotation ann in _annotations)
            {
                copy.Annotations.Add(ann.GetDeepCopy());
            }
            return copy;
        }

        public override IPropertyDescriptionNode GetPropertyDescriptionNode()
            => PropertyDescriptionNode.From(Name, _annotations);
    }
}
