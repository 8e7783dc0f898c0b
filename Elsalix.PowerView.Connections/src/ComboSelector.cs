/*
 * Wraps one ComboBox as an IItemSelector of strings and passes index and item reads and writes
 * straight through to the box. Replacing the item list also picks a selection: the first item by
 * default, or the last with SelectMaxValueOnChange.
 */
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;

namespace Elsalix.PowerView.Connections
{
    public class ComboSelector : IItemSelector
    {
        private readonly ComboBox _cmb;
        private readonly Options _opt;

        public enum Options { None, SelectMaxValueOnChange }

        public ComboSelector(ComboBox cmb, Options opt)
        {
            _cmb = cmb;
            _opt = opt;
        }

        public ComboSelector(ComboBox cmb)
            : this(cmb, Options.None)
        {
        }

        #region IItemSelector Members

        public IEnumerable<string> Items
        {
            // The cast is lazy, so it throws only when the sequence is enumerated and only if the
            // box holds a non-string item.
            get => _cmb.Items.Cast<string>();
            set
            {
                // The sequence is materialized so it is enumerated once and its length is known
                // for the last-index choice. For example, three items with SelectMaxValueOnChange
                // select index 2. An empty sequence leaves the box cleared, with no selection set
                // here.
                var items = value.Cast<object>().ToArray();
                _cmb.Items.Clear();
                _cmb.Items.AddRange(items);
                if (items.Any())
                {
                    if (_opt == Options.SelectMaxValueOnChange)
                    {
                        _cmb.SelectedIndex = items.Length - 1;
                    }
                    else
                    {
                        _cmb.SelectedIndex = 0;
                    }
                }
            }
        }

        public int SelectedIndex
        {
            get => _cmb.SelectedIndex;
            set => _cmb.SelectedIndex = value;
        }

        public string SelectedItem
        {
            // Yields null when nothing is selected or when the selected item is not a string.
            get => _cmb.SelectedItem as string;
            set => _cmb.SelectedItem = value;
        }

        #endregion
    }
}
