/*
 * Abstract typed view over a Measurement's untyped Data list. Length and the copy methods take the
 * count from Data.Count, while each element comes from the subclass indexer.
 */
using System;

namespace Elsalix.PowerView.Presentation.TreeModel
{
	public abstract class MeasurementIndexer<TContainer, TType>
	{
		protected readonly Measurement<TType> Parent;

		public int Length => Parent.Data.Count;
		public abstract TType this[int index] { get; }

		public MeasurementIndexer(Measurement<TType> parent)
		{
			Parent = parent;
		}

		/// <summary>
		/// Copies through the indexer, so any casting or conversion the subclass does is applied to
		/// every element.
		/// </summary>
		public TType[] ToArray()
		{
			int len = Parent.Data.Count;
			var res = new TType[len];
			for (var i = 0; i < len; i++)
			{
				res[i] = this[i];
			}

			return res;
		}

        public object[] ToObjectArray()
        {
            int len = Parent.Data.Count;
            var res = new object[len];
            for (var i = 0; i < len; i++)
            {
                res[i] = this[i];
            }

            return res;
        }


        /// <summary>
        /// Reads Data directly, not through the indexer, and casts each element to DateTime. Any
        /// other element type throws InvalidCastException.
        /// </summary>
        public object[] ToObjectArray( string format )
        {
			int len = Parent.Data.Count;
			var res = new object[len];
			for (var i = 0; i < len; i++) {
				res[i] = ((DateTime)Parent.Data[i]).ToString( format );
			}

			return res;
		}
	}
}
