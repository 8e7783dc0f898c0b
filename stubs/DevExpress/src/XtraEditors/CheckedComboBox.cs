// Stand-in for DevExpress (not served by any registry): the checked drop-down, a text box listing the checked items with a CheckedListBox popup.
using System;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows.Forms;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraEditors.Repository;

namespace DevExpress.XtraEditors.Controls
{
    public class CheckedListBoxItem
    {
        private CheckState _checkState;

        public CheckedListBoxItem() { }

        public CheckedListBoxItem(object value, string description) : this(value, description, CheckState.Unchecked) { }

        public CheckedListBoxItem(object value, string description, CheckState checkState)
        {
            Value = value;
            Description = description;
            _checkState = checkState;
        }

        public object Value { get; set; }

        public string Description { get; set; }

        public bool Enabled { get; set; } = true;

        public CheckState CheckState
        {
            get { return _checkState; }
            set
            {
                if (_checkState == value) return;
                _checkState = value;
                CheckStateChanged?.Invoke(this, EventArgs.Empty);
            }
        }

        internal event EventHandler CheckStateChanged;

        public override string ToString() { return string.IsNullOrEmpty(Description) ? Convert.ToString(Value) : Description; }
    }

    public class CheckedListBoxItemCollection : Collection<CheckedListBoxItem>
    {
        private int _updateCount;

        internal event EventHandler Changed;

        /// <summary>The item holding the value, or null.</summary>
        public CheckedListBoxItem this[object value] { get { return this.FirstOrDefault(item => Equals(item.Value, value)); } }

        public CheckedListBoxItem Add(object value, string description)
        {
            var item = new CheckedListBoxItem(value, description);
            Add(item);
            return item;
        }

        public void AddRange(CheckedListBoxItem[] items) { foreach (CheckedListBoxItem item in items) Add(item); }

        public void BeginUpdate() { _updateCount++; }

        public void EndUpdate()
        {
            if (_updateCount > 0) _updateCount--;
            OnChanged();
        }

        internal void OnChanged() { if (_updateCount == 0) Changed?.Invoke(this, EventArgs.Empty); }

        protected override void InsertItem(int index, CheckedListBoxItem item)
        {
            item.CheckStateChanged += Item_CheckStateChanged;
            base.InsertItem(index, item);
            OnChanged();
        }

        protected override void RemoveItem(int index)
        {
            this[index].CheckStateChanged -= Item_CheckStateChanged;
            base.RemoveItem(index);
            OnChanged();
        }

        protected override void ClearItems()
        {
            foreach (CheckedListBoxItem item in this) item.CheckStateChanged -= Item_CheckStateChanged;
            base.ClearItems();
            OnChanged();
        }

        private void Item_CheckStateChanged(object sender, EventArgs e) { OnChanged(); }
    }
}

namespace DevExpress.XtraEditors.Repository
{
    public class RepositoryItemCheckedComboBoxEdit : RepositoryItemPopupBase
    {
        public override string EditorTypeName { get { return "CheckedComboBoxEdit"; } }

        public CheckedListBoxItemCollection Items { get; } = new CheckedListBoxItemCollection();

        /// <summary>
        /// This is a string in this stub, whereas DevExpress declares SeparatorChar as a char.
        /// </summary>
        public string SeparatorChar { get; set; } = ",";

        /// <summary>The enum whose flags the items are; the editor's value is then their combination.</summary>
        internal Type FlagsType { get; private set; }

        /// <summary>Makes one item per non-zero value of a flags enum.</summary>
        public void SetFlags(Type enumType)
        {
            FlagsType = enumType;
            Items.BeginUpdate();
            try
            {
                foreach (object value in Enum.GetValues(enumType))
                    if (Convert.ToInt64(value) != 0) Items.Add(value, value.ToString());
            }
            finally { Items.EndUpdate(); }
        }
    }
}

namespace DevExpress.XtraEditors
{
    /// <summary>Shows the checked items' descriptions; its popup checks and unchecks them.</summary>
    public class CheckedComboBoxEdit : PopupBaseEdit
    {
        private CheckedListBox _list;

        public CheckedComboBoxEdit()
        {
            Box.ReadOnly = true;
            Properties.Buttons.Add(new EditorButton(ButtonPredefines.Combo));
            Properties.Items.Changed += (sender, e) => TakeChecked();
        }

        public new RepositoryItemCheckedComboBoxEdit Properties { get { return (RepositoryItemCheckedComboBoxEdit)base.Properties; } }

        public override string EditorTypeName { get { return "CheckedComboBoxEdit"; } }

        protected override RepositoryItem CreateRepositoryItem() { return new RepositoryItemCheckedComboBoxEdit(); }

        /// <summary>The value follows the checked items: their flags combined, or their values joined.</summary>
        private void TakeChecked()
        {
            var checkedItems = Properties.Items.Where(item => item.CheckState == CheckState.Checked).ToList();
            object value;
            if (Properties.FlagsType != null)
                value = Enum.ToObject(Properties.FlagsType, checkedItems.Aggregate(0L, (all, item) => all | Convert.ToInt64(item.Value)));
            else
                value = string.Join(Properties.SeparatorChar + " ", checkedItems.Select(item => Convert.ToString(item.Value)));
            EditValue = value;
            Box.Text = string.Join(Properties.SeparatorChar + " ", checkedItems.Select(item => item.ToString()));
        }

        protected override void ShowEditValue()
        {
            if (Properties.FlagsType != null && EditValue != null)
            {
                long flags = Convert.ToInt64(EditValue);
                foreach (CheckedListBoxItem item in Properties.Items)
                {
                    long bit = Convert.ToInt64(item.Value);
                    item.CheckState = (flags & bit) == bit ? CheckState.Checked : CheckState.Unchecked;
                }
            }
            Box.Text = string.Join(Properties.SeparatorChar + " ", Properties.Items.Where(i => i.CheckState == CheckState.Checked).Select(i => i.ToString()));
        }

        protected override Control GetPopupContent()
        {
            if (_list == null)
            {
                _list = new CheckedListBox { CheckOnClick = true, BorderStyle = BorderStyle.None, IntegralHeight = false };
                _list.ItemCheck += (sender, e) => Properties.Items[e.Index].CheckState = e.NewValue;
            }
            _list.Items.Clear();
            foreach (CheckedListBoxItem item in Properties.Items) _list.Items.Add(item, item.CheckState);
            _list.Size = new System.Drawing.Size(Math.Max(Width, 120), Math.Min(Math.Max(Properties.Items.Count, 1), 10) * _list.ItemHeight + 6);
            return _list;
        }
    }
}
