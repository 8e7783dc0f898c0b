/*
 * Stands in where no combo box exists. It reports no items, index 0 and an empty item, and ignores
 * every assignment.
 */
using System.Collections.Generic;

namespace Elsalix.PowerView.Connections
{
    public class DummySelector : IItemSelector
    {
        #region IItemSelector Members

        public IEnumerable<string> Items
        {
            get { yield break; }
            set { }
        }

        public int SelectedIndex
        {
            get { return 0; }
            set { }
        }

        public string SelectedItem
        {
            get { return ""; }
            set { }
        }

        #endregion
    }
}
