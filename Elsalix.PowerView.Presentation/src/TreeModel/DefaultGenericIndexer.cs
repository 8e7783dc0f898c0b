/*
 * Reads the parent's untyped Data list by index and casts each element to TType on every read.
 */
namespace Elsalix.PowerView.Presentation.TreeModel
{
	public class DefaultGenericIndexer<TContainer, TType> : MeasurementIndexer<TContainer, TType> 
	{
		public override TType this[int index] => (TType)(Parent.Data[index]);
		public DefaultGenericIndexer(Measurement<TType> parent) : base(parent) { }
	}
}
