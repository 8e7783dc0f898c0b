// Stand-in for DevExpress (not served by any registry): repository items, the settings an editor or a grid column's editor works with.
using System;
using System.Collections;
using System.ComponentModel;
using System.Drawing;
using System.Globalization;
using System.Linq;
using System.Windows.Forms;
using DevExpress.Utils;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraEditors.Mask;

namespace DevExpress.XtraEditors.Repository
{
    /// <summary>Settings shared by every editor: formats, appearance, read-only and the display-text hook.</summary>
    public class RepositoryItem : Component, ISupportInitialize
    {
        private int _updateCount;

        public string Name { get; set; } = string.Empty;

        public virtual string EditorTypeName { get { return "BaseEdit"; } }

        public bool ReadOnly { get; set; }

        public bool AutoHeight { get; set; } = true;

        public bool AllowFocused { get; set; } = true;

        public object Tag { get; set; }

        public AppearanceObject Appearance { get; } = new AppearanceObject();

        public AppearanceObject AppearanceDisabled { get; } = new AppearanceObject();

        public AppearanceObject AppearanceReadOnly { get; } = new AppearanceObject();

        public FormatInfo DisplayFormat { get; } = new FormatInfo();

        public FormatInfo EditFormat { get; } = new FormatInfo();

        /// <summary>The editor these settings belong to, or null for a grid column's editor.</summary>
        public BaseEdit OwnerEdit { get; internal set; }

        public event CustomDisplayTextEventHandler CustomDisplayText;
        public event EventHandler EditValueChanged;
        public event ChangingEventHandler EditValueChanging;

        internal void RaiseEditValueChanged(object sender) { EditValueChanged?.Invoke(sender, EventArgs.Empty); }

        internal bool RaiseEditValueChanging(object sender, object oldValue, object newValue)
        {
            if (EditValueChanging == null) return true;
            var e = new ChangingEventArgs(oldValue, newValue);
            EditValueChanging(sender, e);
            return !e.Cancel;
        }

        /// <summary>The value as text: this editor's format when it has one, else the column's, then the display-text hook.</summary>
        public virtual string GetDisplayText(FormatInfo format, object value)
        {
            string text = (DisplayFormat.FormatType != FormatType.None ? DisplayFormat : format ?? DisplayFormat).GetDisplayText(value);
            if (CustomDisplayText == null) return text;
            var e = new CustomDisplayTextEventArgs(value, text);
            CustomDisplayText((object)OwnerEdit ?? this, e);
            return e.DisplayText;
        }

        public string GetDisplayText(object value) { return GetDisplayText(null, value); }

        /// <summary>Turns typed text back into a value of the field's type.</summary>
        internal virtual object ParseEditValue(string text, Type type)
        {
            if (type == null || type == typeof(object) || type == typeof(string)) return text;
            Type target = Nullable.GetUnderlyingType(type) ?? type;
            if (string.IsNullOrEmpty(text)) return target == type ? Activator.CreateInstance(type) : null;
            if (target == typeof(TimeSpan)) return TimeSpan.Parse(text, CultureInfo.CurrentCulture);
            return Convert.ChangeType(text, target, CultureInfo.CurrentCulture);
        }

        public virtual void Assign(RepositoryItem item)
        {
            if (item == null) return;
            ReadOnly = item.ReadOnly;
            AutoHeight = item.AutoHeight;
            DisplayFormat.FormatType = item.DisplayFormat.FormatType;
            DisplayFormat.FormatString = item.DisplayFormat.FormatString;
            EditFormat.FormatType = item.EditFormat.FormatType;
            EditFormat.FormatString = item.EditFormat.FormatString;
            CustomDisplayText = item.CustomDisplayText;
            EditValueChanged = item.EditValueChanged;
        }

        public void BeginUpdate() { _updateCount++; }

        public void EndUpdate()
        {
            if (_updateCount > 0) _updateCount--;
            if (_updateCount == 0) OnPropertiesChanged();
        }

        public void BeginInit() { BeginUpdate(); }

        public void EndInit() { EndUpdate(); }

        internal event EventHandler PropertiesChanged;

        protected void OnPropertiesChanged()
        {
            if (_updateCount == 0) PropertiesChanged?.Invoke(this, EventArgs.Empty);
        }
    }

    public class RepositoryItemTextEdit : RepositoryItem
    {
        public override string EditorTypeName { get { return "TextEdit"; } }

        public MaskProperties Mask { get; } = new MaskProperties();

        /// <summary>Mask settings by name; "mask" is the edit mask.</summary>
        public MaskSettings MaskSettings { get { return _maskSettings ?? (_maskSettings = new MaskSettings(Mask)); } }

        private MaskSettings _maskSettings;

        public int MaxLength { get; set; }

        public string NullText { get; set; } = string.Empty;

        public CharacterCasing CharacterCasing { get; set; }

        public bool UseSystemPasswordChar { get; set; }

        public char PasswordChar { get; set; }
    }

    public class RepositoryItemButtonEdit : RepositoryItemTextEdit
    {
        public RepositoryItemButtonEdit()
        {
            Buttons.CollectionChanged += (sender, e) => OnPropertiesChanged();
        }

        public override string EditorTypeName { get { return "ButtonEdit"; } }

        public EditorButtonCollection Buttons { get; } = new EditorButtonCollection();

        public TextEditStyles TextEditStyle { get; set; }

        public event ButtonPressedEventHandler ButtonClick;

        internal void RaiseButtonClick(object sender, EditorButton button) { ButtonClick?.Invoke(sender, new ButtonPressedEventArgs(button)); }
    }

    public class RepositoryItemPopupBase : RepositoryItemButtonEdit
    {
        public event CancelEventHandler QueryPopUp;
        public event EventHandler Popup;
        public event EventHandler CloseUp;

        public bool ShowDropDown { get; set; } = true;

        public Size PopupFormSize { get; set; }

        /// <summary>Asks the handlers whether the popup may open.</summary>
        internal bool RaiseQueryPopUp(object sender)
        {
            var e = new CancelEventArgs();
            QueryPopUp?.Invoke(sender, e);
            return !e.Cancel;
        }

        internal void RaisePopup(object sender) { Popup?.Invoke(sender, EventArgs.Empty); }

        internal void RaiseCloseUp(object sender) { CloseUp?.Invoke(sender, EventArgs.Empty); }
    }

    public class RepositoryItemPopupContainerEdit : RepositoryItemPopupBase
    {
        public override string EditorTypeName { get { return "PopupContainerEdit"; } }

        public PopupContainerControl PopupControl { get; set; }

        public bool CloseOnOuterMouseClick { get; set; } = true;

        public bool ShowPopupCloseButton { get; set; } = true;

        public bool PopupSizeable { get; set; } = true;
    }

    public class RepositoryItemComboBox : RepositoryItemPopupBase
    {
        public RepositoryItemComboBox()
        {
            Items.CollectionChanged += (sender, e) => OnPropertiesChanged();
        }

        public override string EditorTypeName { get { return "ComboBoxEdit"; } }

        public ComboBoxItemCollection Items { get; } = new ComboBoxItemCollection();

        public int DropDownRows { get; set; } = 7;

        public bool Sorted { get; set; }

        public bool AutoComplete { get; set; } = true;

        public event CustomItemDisplayTextEventHandler CustomItemDisplayText;

        /// <summary>The text an item shows in the list.</summary>
        internal string GetItemText(object sender, object item)
        {
            string text = Convert.ToString(item, CultureInfo.CurrentCulture);
            if (CustomItemDisplayText == null) return text;
            var e = new CustomItemDisplayTextEventArgs(item, text);
            CustomItemDisplayText(sender, e);
            return e.DisplayText;
        }
    }

    /// <summary>
    /// This stub adds nothing to the plain combo box, unlike DevExpress, where image combo items
    /// each pair a value with a description and an image index.
    /// </summary>
    public class RepositoryItemImageComboBox : RepositoryItemComboBox
    {
    }

    public enum CalendarView { Default, Classic, Vista, TouchUI }

    public enum VistaCalendarViewStyle { Default, MonthView, YearView, YearsGroupView, CenturyView }

    public class RepositoryItemDateEdit : RepositoryItemPopupBase
    {
        public RepositoryItemDateEdit()
        {
            DisplayFormat.FormatType = FormatType.DateTime;
            EditFormat.FormatType = FormatType.DateTime;
        }

        public override string EditorTypeName { get { return "DateEdit"; } }

        public CalendarView CalendarView { get; set; }

        public VistaCalendarViewStyle VistaCalendarViewStyle { get; set; }

        public DefaultBoolean VistaDisplayMode { get; set; }

        public DefaultBoolean VistaEditTime { get; set; }

        public DateTime MinValue { get; set; } = DateTime.MinValue;

        public DateTime MaxValue { get; set; } = DateTime.MinValue;

        public DateTime NullDate { get; set; } = DateTime.MinValue;

        public RepositoryItemTimeEdit CalendarTimeProperties { get; } = new RepositoryItemTimeEdit();

        public DefaultBoolean AllowNullInput { get; set; }

        public DefaultBoolean CalendarTimeEditing { get; set; }

        internal override object ParseEditValue(string text, Type type)
        {
            if (string.IsNullOrEmpty(text)) return null;
            if (!string.IsNullOrEmpty(EditFormat.FormatString)
                && DateTime.TryParseExact(text, EditFormat.FormatString, CultureInfo.CurrentCulture, DateTimeStyles.None, out DateTime exact))
                return exact;
            return DateTime.Parse(text, CultureInfo.CurrentCulture);
        }
    }

    public class RepositoryItemTimeEdit : RepositoryItemButtonEdit
    {
        public override string EditorTypeName { get { return "TimeEdit"; } }
    }

    public class RepositoryItemTimeSpanEdit : RepositoryItemButtonEdit
    {
        public override string EditorTypeName { get { return "TimeSpanEdit"; } }

        public bool AllowEditDays { get; set; } = true;

        public TimeSpan MinValue { get; set; }

        public TimeSpan MaxValue { get; set; }
    }

    /// <summary>Picks a value from a list source, showing its display member.</summary>
    public class RepositoryItemLookUpEdit : RepositoryItemPopupBase
    {
        public override string EditorTypeName { get { return "LookUpEdit"; } }

        public object DataSource { get; set; }

        public string DisplayMember { get; set; } = string.Empty;

        public string ValueMember { get; set; } = string.Empty;

        public LookUpColumnInfoCollection Columns { get; } = new LookUpColumnInfoCollection();

        public bool ShowHeader { get; set; } = true;

        public bool ShowFooter { get; set; } = true;

        public bool ShowLines { get; set; } = true;

        public int DropDownRows { get; set; } = 7;

        internal IList Items { get { return Data.ListSource.GetList(DataSource, null) ?? new object[0]; } }

        /// <summary>The item's member by name; a dotted name such as "Item.DisplayName" goes through the nested properties.</summary>
        private static object Member(object item, string member)
        {
            if (string.IsNullOrEmpty(member)) return item;
            foreach (string name in member.Split('.'))
            {
                if (item == null) return null;
                item = TypeDescriptor.GetProperties(item).Find(name, true)?.GetValue(item);
            }
            return item;
        }

        internal object ValueOf(object item) { return Member(item, ValueMember); }

        internal string TextOf(object item) { return Convert.ToString(Member(item, DisplayMember), CultureInfo.CurrentCulture); }

        /// <summary>The list item whose value member equals the value.</summary>
        public object GetDataSourceRowByKeyValue(object value)
        {
            return Items.Cast<object>().FirstOrDefault(item => Equals(ValueOf(item), value));
        }

        public object GetDisplayValueByKeyValue(object value)
        {
            object item = GetDataSourceRowByKeyValue(value);
            return item == null ? null : Member(item, DisplayMember);
        }

        public override string GetDisplayText(FormatInfo format, object value)
        {
            object item = GetDataSourceRowByKeyValue(value);
            return base.GetDisplayText(format, item == null ? value : Member(item, DisplayMember));
        }

        /// <summary>Shows the list under a grid cell; a pick sets the value through the callback.</summary>
        internal void ShowListAt(Control owner, Rectangle cell, object current, Action<object> pick)
        {
            // This stub pops up a plain list of display texts and ignores Columns, ShowHeader,
            // ShowFooter and ShowLines, unlike DevExpress, whose lookup popup shows the columns
            // with a header.
            var list = new ListBox { IntegralHeight = false, BorderStyle = BorderStyle.None, Width = Math.Max(cell.Width, 120) };
            IList items = Items;
            foreach (object item in items) list.Items.Add(TextOf(item));
            list.Height = Math.Min(Math.Max(items.Count, 1), DropDownRows) * Math.Max(list.ItemHeight, list.Font.Height + 6) + 6;
            for (int i = 0; i < items.Count; i++) if (Equals(ValueOf(items[i]), current)) list.SelectedIndex = i;
            var host = new ToolStripControlHost(list) { AutoSize = false, Size = list.Size, Margin = Padding.Empty, Padding = Padding.Empty };
            var drop = new ToolStripDropDown { Padding = Padding.Empty };
            drop.Items.Add(host);
            drop.Closed += (sender, e) => drop.BeginInvoke(new Action(host.Dispose));
            list.Click += (sender, e) =>
            {
                int index = list.SelectedIndex;
                drop.Close();
                if (index >= 0 && index < items.Count)
                {
                    pick(ValueOf(items[index]));
                    RaiseEditValueChanged(this);
                }
            };
            drop.Show(owner, new Point(cell.Left, cell.Bottom));
        }
    }

    public class RepositoryItemCheckEdit : RepositoryItem
    {
        public override string EditorTypeName { get { return "CheckEdit"; } }

        public string Caption { get; set; } = string.Empty;

        public bool AllowGrayed { get; set; }

        public object ValueChecked { get; set; } = true;

        public object ValueUnchecked { get; set; } = false;

        public object ValueGrayed { get; set; }
    }

    public class RepositoryItemProgressBar : RepositoryItem
    {
        public override string EditorTypeName { get { return "ProgressBarEdit"; } }

        public int Minimum { get; set; }

        public int Maximum { get; set; } = 100;

        public bool ShowTitle { get; set; }

        public bool PercentView { get; set; } = true;

        public override string GetDisplayText(FormatInfo format, object value)
        {
            if (value == null || value is DBNull) return string.Empty;
            double position = Convert.ToDouble(value, CultureInfo.CurrentCulture);
            if (!PercentView || Maximum == Minimum) return position.ToString(CultureInfo.CurrentCulture);
            return ((position - Minimum) * 100.0 / (Maximum - Minimum)).ToString("0", CultureInfo.CurrentCulture) + "%";
        }
    }

    public enum PictureSizeMode { Clip, Stretch, Zoom, Squeeze, StretchHorizontal, StretchVertical }

    public class RepositoryItemPictureEdit : RepositoryItem
    {
        public override string EditorTypeName { get { return "PictureEdit"; } }

        public PictureSizeMode SizeMode { get; set; }

        public bool ShowMenu { get; set; } = true;

        public override string GetDisplayText(FormatInfo format, object value) { return string.Empty; }
    }

    public class RepositoryItemColorEdit : RepositoryItemPopupBase
    {
        public override string EditorTypeName { get { return "ColorEdit"; } }

        public bool ShowSystemColors { get; set; } = true;

        public bool ShowWebColors { get; set; } = true;

        public bool StoreColorAsInteger { get; set; }
    }

    public class RepositoryItemColorPickEdit : RepositoryItemColorEdit
    {
        public override string EditorTypeName { get { return "ColorPickEdit"; } }
    }

    public class RepositoryItemTrackBar : RepositoryItem
    {
        public override string EditorTypeName { get { return "TrackBarControl"; } }

        public int Minimum { get; set; }

        public int Maximum { get; set; } = 10;

        public TickStyle TickStyle { get; set; } = TickStyle.BottomRight;

        public bool ShowValueToolTip { get; set; }

        public AppearanceObject LabelAppearance { get; } = new AppearanceObject();

        public event TrackBarValueToolTipEventHandler BeforeShowValueToolTip;

        internal string ToolTipText(object sender, string text)
        {
            if (BeforeShowValueToolTip == null) return text;
            var e = new TrackBarValueToolTipEventArgs(text);
            BeforeShowValueToolTip(sender, e);
            return e.ShowArgs.ToolTip;
        }
    }

    public class RepositoryItemRangeTrackBar : RepositoryItemTrackBar
    {
        public override string EditorTypeName { get { return "RangeTrackBarControl"; } }
    }

    /// <summary>A range picked on a range track bar.</summary>
    public struct TrackBarRange
    {
        public TrackBarRange(int minimum, int maximum)
        {
            Minimum = minimum;
            Maximum = maximum;
        }

        public int Minimum { get; set; }

        public int Maximum { get; set; }

        public override string ToString() { return Minimum + " - " + Maximum; }
    }

    public class ToolTipControllerShowEventArgs
    {
        public string ToolTip { get; set; }
    }

    public class TrackBarValueToolTipEventArgs : EventArgs
    {
        public TrackBarValueToolTipEventArgs(string toolTip) { ShowArgs = new ToolTipControllerShowEventArgs { ToolTip = toolTip }; }

        public ToolTipControllerShowEventArgs ShowArgs { get; }
    }

    public delegate void TrackBarValueToolTipEventHandler(object sender, TrackBarValueToolTipEventArgs e);

    public class RepositoryItemCollection : System.Collections.ObjectModel.Collection<RepositoryItem>
    {
        public void AddRange(RepositoryItem[] items) { foreach (RepositoryItem item in items) Add(item); }
    }
}
