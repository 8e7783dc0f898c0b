/*
 * Indexer over a Measurement that returns element index of the parent's Data, cast to TType.
 */
using Elsalix.PowerView.PQ;

namespace Elsalix.PowerView.Presentation
{
    public class DefaultGenericIndexer<T, TType> : MeasurementIndexer<T, TType>
    {

        public override TType this[int index] {
            get
            {
                return (TType)Parent.Data[index];
            }
        }

        public DefaultGenericIndexer (Measurement<TType> parent) : base(parent)
        {
        }
    }
}
