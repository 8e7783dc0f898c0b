using System.Collections.Generic;

namespace Elsalix.PowerView.Common {
    /// <summary>
    /// Constructs a pair with an item and the list it belongs to
    /// </summary>
    internal class ListItemPair<T> {
        private System.Collections.IList _list;
        private ObjectView<T> _item;

        /// <summary>
        /// Initializes a new instance of the <see cref="ListItemPair{T}"/> class
        /// </summary>
        /// <param name="list">The list that the item belongs to</param>
        /// <param name="item">The item in the list</param>
        public ListItemPair(System.Collections.IList list, ObjectView<T> item) {
            this._list = list;
            this._item = item;
        }

        /// <summary>
        /// Gets the list
        /// </summary>
        public System.Collections.IList List {
            get { return _list; }
        }

        /// <summary>
        /// Gets the item
        /// </summary>
        public ObjectView<T> Item {
            get { return _item; }
        }

    }
}
