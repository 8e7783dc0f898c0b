namespace Elsalix.PowerView.Common {
	/// <summary>
	/// Filter that includes all items
	/// </summary>
	public class IncludeAllItemFilter<T> : IItemFilter<T> {

		private static IncludeAllItemFilter<T> _instance = null;

		/// <summary>
		/// An instance that can be reused since this implementation 
		/// contains no constructor or state data
		/// </summary>
		public static IncludeAllItemFilter<T> Instance {
			get {
				// Created on first access. Two threads racing here may each create an instance,
				// which does no harm because the filter holds no state.
				if (_instance == null) {
					_instance = new IncludeAllItemFilter<T>();
				}

				return _instance;
			}
		}

		/// <summary>
		/// Includes all items
		/// </summary>
		public bool Include(T item) {
			return true;
		}

        /// <summary>
        /// NoFilter
        /// </summary>
        public override string ToString()
        {
            return "NoFilter";
        }
    }
}
