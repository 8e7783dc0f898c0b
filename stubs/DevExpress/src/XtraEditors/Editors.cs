// Stand-in for DevExpress (not served by any registry): the editors, each a WinForms control over a TextBox, ComboBox, DateTimePicker, CheckBox, Button or Label.
using System;
using System.ComponentModel;
using System.Drawing;
using System.Globalization;
using System.Linq;
using System.Windows.Forms;
using DevExpress.LookAndFeel;
using DevExpress.Utils;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraEditors.Popup;
using DevExpress.XtraEditors.Registrator;
using DevExpress.XtraEditors.Repository;

namespace DevExpress.XtraEditors
{
    /// <summary>An editor: a value, its settings in <see cref="Properties"/>, and a WinForms control that shows it.</summary>
    public class BaseEdit : Control, ISupportInitialize
    {
        private RepositoryItem _properties;
        private object _editValue;
        private bool _showing;

        public BaseEdit()
        {
            Size = new Size(100, 20);
        }

        public virtual string EditorTypeName { get { return "BaseEdit"; } }

        public RepositoryItem Properties
        {
            get
            {
                if (_properties == null)
                {
                    EditorClassInfo info = EditorRegistrationInfo.Default.Editors[EditorTypeName];
                    _properties = info?.PropertiesType != null ? (RepositoryItem)Activator.CreateInstance(info.PropertiesType) : CreateRepositoryItem();
                    _properties.OwnerEdit = this;
                    _properties.PropertiesChanged += (sender, e) => OnPropertiesChanged();
                }
                return _properties;
            }
        }

        protected virtual RepositoryItem CreateRepositoryItem() { return new RepositoryItem(); }

        internal void SetProperties(RepositoryItem properties) { _properties = properties; }

        /// <summary>
        /// Kept only so callers can set it: the stub draws with plain WinForms controls and applies
        /// no skin from it, unlike DevExpress, where the look-and-feel decides how the editor is
        /// painted.
        /// </summary>
        public UserLookAndFeel LookAndFeel { get; } = new UserLookAndFeel(UserLookAndFeel.Default);

        /// <summary>
        /// Only stored and never read in this stub, unlike DevExpress, where a style controller
        /// supplies the appearance and look-and-feel of the editors that use it.
        /// </summary>
        public object StyleController { get; set; }

        public bool ReadOnly
        {
            get { return Properties.ReadOnly; }
            set { Properties.ReadOnly = value; OnPropertiesChanged(); }
        }

        [Bindable(true)]
        public virtual object EditValue
        {
            get { return _editValue; }
            set
            {
                if (Equals(_editValue, value)) return;
                if (!Properties.RaiseEditValueChanging(this, _editValue, value)) return;
                OldEditValue = _editValue;
                _editValue = value;
                ShowValue();
                OnEditValueChanged();
            }
        }

        public event EventHandler EditValueChanged;

        /// <summary>The value before the last change.</summary>
        public object OldEditValue { get; private set; }

        public bool EditorContainsFocus { get { return ContainsFocus; } }

        public event ChangingEventHandler EditValueChanging
        {
            add { Properties.EditValueChanging += value; }
            remove { Properties.EditValueChanging -= value; }
        }

        protected virtual void OnEditValueChanged()
        {
            EditValueChanged?.Invoke(this, EventArgs.Empty);
            Properties.RaiseEditValueChanged(this);
        }

        /// <summary>Takes a value the user typed or picked in the inner control, without showing it again.</summary>
        internal void TakeValue(object value)
        {
            if (_showing) return;
            if (Equals(_editValue, value)) return;
            if (!Properties.RaiseEditValueChanging(this, _editValue, value)) { ShowValue(); return; }
            OldEditValue = _editValue;
            _editValue = value;
            OnEditValueChanged();
        }

        private void ShowValue()
        {
            _showing = true;
            try { ShowEditValue(); }
            finally { _showing = false; }
        }

        /// <summary>Puts the value into the inner control.</summary>
        protected virtual void ShowEditValue() { Invalidate(); }

        protected virtual void OnPropertiesChanged()
        {
            AppearanceObject appearance = Properties.Appearance;
            if (appearance.Options.UseFont) Font = appearance.Font;
            if (appearance.Options.UseBackColor && appearance.BackColor.A == 255) BackColor = appearance.BackColor;
            if (appearance.Options.UseForeColor) ForeColor = appearance.ForeColor;
        }

        protected override void OnCreateControl()
        {
            base.OnCreateControl();
            OnPropertiesChanged();
            ShowValue();
        }

        /// <summary>The value as it is shown.</summary>
        public virtual string DisplayText { get { return Properties.GetDisplayText(null, EditValue); } }

        public virtual void BeginInit() { Properties.BeginUpdate(); }

        public virtual void EndInit() { Properties.EndUpdate(); }

    }

    /// <summary>A text editor over a TextBox.</summary>
    public class TextEdit : BaseEdit
    {
        protected readonly TextBox Box = new TextBox { Dock = DockStyle.Fill, BorderStyle = BorderStyle.FixedSingle };
        private string _lastGoodText = string.Empty;

        public TextEdit()
        {
            Controls.Add(Box);
            Box.TextChanged += (sender, e) => { if (Properties.Mask.Accepts(Box.Text)) TakeValue(ParseText(Box.Text)); };
            Box.Leave += (sender, e) =>
            {
                // Text the mask rejects is put back to the last accepted value.
                if (!Properties.Mask.Accepts(Box.Text)) Box.Text = _lastGoodText;
            };
            Box.KeyDown += (sender, e) => OnKeyDown(e);
            Box.KeyPress += (sender, e) => OnKeyPress(e);
            Box.KeyUp += (sender, e) => OnKeyUp(e);
            Box.Click += (sender, e) => OnClick(e);
        }

        public new RepositoryItemTextEdit Properties { get { return (RepositoryItemTextEdit)base.Properties; } }

        public override string EditorTypeName { get { return "TextEdit"; } }

        protected override RepositoryItem CreateRepositoryItem() { return new RepositoryItemTextEdit(); }

        public override string Text
        {
            get { return Box.Text; }
            set { EditValue = value ?? string.Empty; }
        }

        private object ParseText(string text)
        {
            if (EditValue != null && !(EditValue is string))
            {
                try { return Properties.ParseEditValue(text, EditValue.GetType()); }
                catch (Exception ex) when (ex is FormatException || ex is InvalidCastException || ex is OverflowException) { return text; }
            }
            return text;
        }

        protected override void ShowEditValue()
        {
            object value = EditValue;
            bool useDisplay = Properties.Mask.UseMaskAsDisplayFormat && !string.IsNullOrEmpty(Properties.Mask.EditMask) && value is IFormattable;
            string text = useDisplay ? ((IFormattable)value).ToString(Properties.Mask.EditMask, CultureInfo.CurrentCulture)
                : (Properties.EditFormat.FormatType != FormatType.None ? Properties.EditFormat.GetDisplayText(value) : Convert.ToString(value, CultureInfo.CurrentCulture));
            if (Box.Text != text) Box.Text = text;
            _lastGoodText = text;
        }

        protected override void OnTextChanged(EventArgs e)
        {
            base.OnTextChanged(e);
        }

        protected override void OnPropertiesChanged()
        {
            base.OnPropertiesChanged();
            Box.ReadOnly = Properties.ReadOnly;
            Box.MaxLength = Properties.MaxLength > 0 ? Properties.MaxLength : 32767;
            Box.CharacterCasing = Properties.CharacterCasing;
            Box.UseSystemPasswordChar = Properties.UseSystemPasswordChar;
            if (Properties.PasswordChar != '\0') Box.PasswordChar = Properties.PasswordChar;
            Box.Font = Font;
            HorzAlignment align = Properties.Appearance.TextOptions.HAlignment;
            Box.TextAlign = align == HorzAlignment.Far ? HorizontalAlignment.Right : align == HorzAlignment.Center ? HorizontalAlignment.Center : HorizontalAlignment.Left;
        }

        public void SelectAll() { Box.SelectAll(); }
    }

    /// <summary>A text editor with buttons on its right.</summary>
    public class ButtonEdit : TextEdit
    {
        private readonly FlowLayoutPanel _buttons = new FlowLayoutPanel { Dock = DockStyle.Right, AutoSize = true, WrapContents = false, Margin = Padding.Empty, Padding = Padding.Empty };

        public ButtonEdit()
        {
            Controls.Add(_buttons);
            Controls.SetChildIndex(Box, 0);
        }

        public new RepositoryItemButtonEdit Properties { get { return (RepositoryItemButtonEdit)base.Properties; } }

        public override string EditorTypeName { get { return "ButtonEdit"; } }

        protected override RepositoryItem CreateRepositoryItem() { return new RepositoryItemButtonEdit(); }

        public event ButtonPressedEventHandler ButtonClick
        {
            add { Properties.ButtonClick += value; }
            remove { Properties.ButtonClick -= value; }
        }

        protected override void OnPropertiesChanged()
        {
            base.OnPropertiesChanged();
            Box.ReadOnly = Properties.ReadOnly || Properties.TextEditStyle != TextEditStyles.Standard;
            Box.Visible = Properties.TextEditStyle != TextEditStyles.HideTextEditor;
            _buttons.Controls.Clear();
            foreach (EditorButton editorButton in Properties.Buttons.Where(b => b.Visible))
            {
                var button = new Button
                {
                    Text = editorButton.Text, Image = editorButton.Image, Enabled = editorButton.Enabled && !Properties.ReadOnly,
                    Width = editorButton.Width > 0 ? editorButton.Width : 22, Height = Math.Max(Height - 2, 18), Margin = Padding.Empty,
                    FlatStyle = FlatStyle.System, Tag = editorButton
                };
                button.Click += (sender, e) => OnButtonPressed(editorButton);
                _buttons.Controls.Add(button);
            }
        }

        protected virtual void OnButtonPressed(EditorButton button) { Properties.RaiseButtonClick(this, button); }
    }

    /// <summary>A button editor whose drop-down button opens a popup.</summary>
    public class PopupBaseEdit : ButtonEdit
    {
        private ToolStripDropDown _drop;
        private Action<object> _commit;
        private object _valueAtOpen;

        public new RepositoryItemPopupBase Properties { get { return (RepositoryItemPopupBase)base.Properties; } }

        protected override RepositoryItem CreateRepositoryItem() { return new RepositoryItemPopupBase(); }

        protected override void OnButtonPressed(EditorButton button)
        {
            base.OnButtonPressed(button);
            if (button.Kind == ButtonPredefines.Combo || button.Kind == ButtonPredefines.DropDown || button.Kind == ButtonPredefines.Ellipsis) ShowPopup();
        }

        public bool IsPopupOpen { get { return _drop != null && _drop.Visible; } }

        public event EventHandler Popup;

        public event EventHandler CloseUp;

        protected void OnPopup()
        {
            Popup?.Invoke(this, EventArgs.Empty);
            Properties.RaisePopup(this);
        }

        protected void OnCloseUp()
        {
            CloseUp?.Invoke(this, EventArgs.Empty);
            Properties.RaiseCloseUp(this);
        }

        /// <summary>The control shown in the popup, or null when the editor opens none.</summary>
        protected virtual Control GetPopupContent() { return null; }

        public void ShowPopup() { ShowPopupAt(this, new Point(0, Height), null); }

        /// <summary>Opens the popup at a point of the owner; the callback gets the value when it changed on closing.</summary>
        internal void ShowPopupAt(Control owner, Point location, Action<object> commit)
        {
            if (Properties.ReadOnly || !Properties.RaiseQueryPopUp(this)) return;
            Control content = GetPopupContent();
            if (content == null) return;
            _commit = commit;
            _valueAtOpen = EditValue;
            // The host disposes the control it holds, so it holds a panel around the caller's content.
            var holder = new Panel { Size = content.Size };
            content.Location = Point.Empty;
            holder.Controls.Add(content);
            var host = new ToolStripControlHost(holder) { AutoSize = false, Size = content.Size, Margin = Padding.Empty, Padding = Padding.Empty };
            _drop = new ToolStripDropDown { Padding = Padding.Empty, AutoClose = true };
            _drop.Items.Add(host);
            _drop.Closed += (sender, e) => OnPopupClosed(content);
            OnPopup();
            _drop.Show(owner, location);
            content.Visible = true;
        }

        private void OnPopupClosed(Control content)
        {
            ToolStripDropDown drop = _drop;
            _drop = null;
            // The content is the caller's control; it is taken out so that it outlives the popup's host, disposed here.
            content.Parent = null;
            if (drop != null && drop.Items.Count > 0) drop.Items[0].Dispose();
            OnCloseUp();
            if (_commit != null && !Equals(_valueAtOpen, EditValue)) _commit(EditValue);
            _commit = null;
        }

        public void ClosePopup() { _drop?.Close(); }

        public void CancelPopup()
        {
            EditValue = _valueAtOpen;
            ClosePopup();
        }
    }

    /// <summary>The panel a <see cref="PopupContainerEdit"/> shows as its popup.</summary>
    public class PopupContainerControl : Panel
    {
        public PopupContainerControl()
        {
            BorderStyle = BorderStyle.FixedSingle;
            Visible = false;
        }

        /// <summary>The editor that opened the popup last.</summary>
        public PopupContainerEdit OwnerEdit { get; internal set; }
    }

    public class PopupContainerEdit : PopupBaseEdit
    {
        public PopupContainerEdit() { }

        /// <summary>An in-place editor that works with a grid column's settings.</summary>
        internal PopupContainerEdit(RepositoryItemPopupContainerEdit properties) { SetProperties(properties); }

        public new RepositoryItemPopupContainerEdit Properties { get { return (RepositoryItemPopupContainerEdit)base.Properties; } }

        public override string EditorTypeName { get { return "PopupContainerEdit"; } }

        protected override RepositoryItem CreateRepositoryItem() { return new RepositoryItemPopupContainerEdit(); }

        protected override Control GetPopupContent()
        {
            PopupContainerControl popup = Properties.PopupControl;
            if (popup != null) popup.OwnerEdit = this;
            return popup;
        }
    }

    /// <summary>A drop-down list over a ComboBox.</summary>
    public class ComboBoxEdit : PopupBaseEdit
    {
        protected readonly ComboBox Combo = new ComboBox { Dock = DockStyle.Fill, FormattingEnabled = true };

        public ComboBoxEdit()
        {
            Controls.Clear();
            Controls.Add(Combo);
            Combo.Format += (sender, e) => e.Value = Properties.GetItemText(this, e.ListItem);
            Combo.SelectedIndexChanged += (sender, e) =>
            {
                if (Combo.SelectedIndex >= 0) TakeValue(Combo.SelectedItem);
                SelectedIndexChanged?.Invoke(this, EventArgs.Empty);
                SelectedValueChanged?.Invoke(this, EventArgs.Empty);
            };
            Combo.TextChanged += (sender, e) => { if (Combo.DropDownStyle == ComboBoxStyle.DropDown && Combo.SelectedIndex < 0) TakeValue(Combo.Text); };
            Combo.KeyDown += (sender, e) => OnKeyDown(e);
            Combo.KeyPress += (sender, e) => OnKeyPress(e);
            Combo.DropDown += (sender, e) => { if (Properties.RaiseQueryPopUp(this)) OnPopup(); else Combo.DroppedDown = false; };
            Combo.DropDownClosed += (sender, e) => OnCloseUp();
        }

        public new RepositoryItemComboBox Properties { get { return (RepositoryItemComboBox)base.Properties; } }

        public override string EditorTypeName { get { return "ComboBoxEdit"; } }

        protected override RepositoryItem CreateRepositoryItem() { return new RepositoryItemComboBox(); }

        public event EventHandler SelectedIndexChanged;

        public event EventHandler SelectedValueChanged;

        public int SelectedIndex
        {
            get { return Properties.Items.IndexOf(EditValue); }
            set { EditValue = value >= 0 && value < Properties.Items.Count ? Properties.Items[value] : null; }
        }

        public object SelectedItem
        {
            get { return SelectedIndex >= 0 ? EditValue : null; }
            set { EditValue = value; }
        }

        public override string Text
        {
            get { return Combo.Text; }
            set { EditValue = value; }
        }

        protected override void OnPropertiesChanged()
        {
            base.OnPropertiesChanged();
            Combo.Font = Font;
            Combo.DropDownStyle = Properties.TextEditStyle == TextEditStyles.Standard ? ComboBoxStyle.DropDown : ComboBoxStyle.DropDownList;
            Combo.Enabled = !Properties.ReadOnly;
            Combo.MaxDropDownItems = Math.Max(1, Properties.DropDownRows);
            object value = EditValue;
            Combo.BeginUpdate();
            Combo.Items.Clear();
            Combo.Items.AddRange(Properties.Items.ToArray());
            Combo.EndUpdate();
            ShowItem(value);
        }

        protected override void ShowEditValue() { ShowItem(EditValue); }

        private void ShowItem(object value)
        {
            if (Combo.Items.Count != Properties.Items.Count) return;
            int index = Properties.Items.IndexOf(value);
            if (Combo.SelectedIndex != index) Combo.SelectedIndex = index;
            if (index < 0 && Combo.DropDownStyle == ComboBoxStyle.DropDown) Combo.Text = Convert.ToString(value, CultureInfo.CurrentCulture);
        }
    }

    /// <summary>
    /// Adds nothing in this stub: it is a plain ComboBoxEdit with no item images, and its
    /// EditorTypeName stays "ComboBoxEdit", unlike DevExpress, where this editor has its own items
    /// that pair a value, a caption and an image.
    /// </summary>
    public class ImageComboBoxEdit : ComboBoxEdit
    {
    }

    /// <summary>A date editor over a DateTimePicker.</summary>
    public class DateEdit : PopupBaseEdit
    {
        protected readonly DateTimePicker Picker = new DateTimePicker { Dock = DockStyle.Fill, Format = DateTimePickerFormat.Custom };

        public DateEdit()
        {
            Controls.Clear();
            Controls.Add(Picker);
            Picker.ValueChanged += (sender, e) => TakeValue(Picker.Checked || !Picker.ShowCheckBox ? Picker.Value : null);
            Picker.CustomFormat = CultureInfo.CurrentCulture.DateTimeFormat.ShortDatePattern;
        }

        public new RepositoryItemDateEdit Properties { get { return (RepositoryItemDateEdit)base.Properties; } }

        public override string EditorTypeName { get { return "DateEdit"; } }

        protected override RepositoryItem CreateRepositoryItem() { return new RepositoryItemDateEdit(); }

        public DateTime DateTime
        {
            get { return EditValue is DateTime value ? value : DateTime.MinValue; }
            set { EditValue = value; }
        }

        public override string Text
        {
            get { return Picker.Text; }
            set { if (DateTime.TryParse(value, CultureInfo.CurrentCulture, DateTimeStyles.None, out DateTime parsed)) EditValue = parsed; }
        }

        /// <summary>A .NET date pattern for the picker: the edit mask, else the display format, standard letters expanded.</summary>
        private string PickerFormat
        {
            get
            {
                string format = !string.IsNullOrEmpty(Properties.Mask.EditMask) ? Properties.Mask.EditMask
                    : !string.IsNullOrEmpty(Properties.EditFormat.FormatString) ? Properties.EditFormat.FormatString
                    : Properties.DisplayFormat.FormatString;
                DateTimeFormatInfo info = CultureInfo.CurrentCulture.DateTimeFormat;
                switch (format)
                {
                    case null:
                    case "":
                    case "d": return info.ShortDatePattern;
                    case "D": return info.LongDatePattern;
                    case "t": return info.ShortTimePattern;
                    case "T": return info.LongTimePattern;
                    case "g": return info.ShortDatePattern + " " + info.ShortTimePattern;
                    case "G": return info.ShortDatePattern + " " + info.LongTimePattern;
                    case "f": return info.LongDatePattern + " " + info.ShortTimePattern;
                    case "F": return info.FullDateTimePattern;
                    default: return format;
                }
            }
        }

        protected override void OnPropertiesChanged()
        {
            base.OnPropertiesChanged();
            Picker.Font = Font;
            Picker.CustomFormat = PickerFormat;
            Picker.Enabled = !Properties.ReadOnly;
            if (Properties.MinValue > DateTimePicker.MinimumDateTime) Picker.MinDate = Properties.MinValue;
            if (Properties.MaxValue > DateTimePicker.MinimumDateTime && Properties.MaxValue < DateTimePicker.MaximumDateTime) Picker.MaxDate = Properties.MaxValue;
        }

        protected override void ShowEditValue()
        {
            // A null or non-date value leaves the picker on the date it showed before, unlike
            // DevExpress, whose DateEdit shows empty text for a null value.
            if (EditValue is DateTime value)
            {
                if (value < Picker.MinDate) value = Picker.MinDate;
                if (value > Picker.MaxDate) value = Picker.MaxDate;
                Picker.Value = value;
            }
        }
    }

    /// <summary>A time-span editor: a text editor whose value is a TimeSpan.</summary>
    public class TimeSpanEdit : ButtonEdit
    {
        public new RepositoryItemTimeSpanEdit Properties { get { return (RepositoryItemTimeSpanEdit)base.Properties; } }

        public override string EditorTypeName { get { return "TimeSpanEdit"; } }

        protected override RepositoryItem CreateRepositoryItem() { return new RepositoryItemTimeSpanEdit(); }

        public TimeSpan TimeSpan
        {
            get { return EditValue is TimeSpan value ? value : TimeSpan.Zero; }
            set { EditValue = value; }
        }
    }

    /// <summary>A check box editor over a CheckBox.</summary>
    public class CheckEdit : BaseEdit
    {
        protected readonly CheckBox Check = new CheckBox { Dock = DockStyle.Fill, AutoSize = false };

        public CheckEdit()
        {
            Controls.Add(Check);
            Check.CheckStateChanged += (sender, e) => TakeValue(ValueOf(Check.CheckState));
            Check.CheckedChanged += (sender, e) => TakeValue(ValueOf(Check.CheckState));
            Check.Click += (sender, e) => OnClick(e);
        }

        private object ValueOf(CheckState state)
        {
            return state == CheckState.Indeterminate ? Properties.ValueGrayed : state == CheckState.Checked ? Properties.ValueChecked : Properties.ValueUnchecked;
        }

        protected override void OnEditValueChanged()
        {
            base.OnEditValueChanged();
            CheckedChanged?.Invoke(this, EventArgs.Empty);
            CheckStateChanged?.Invoke(this, EventArgs.Empty);
        }

        public new RepositoryItemCheckEdit Properties { get { return (RepositoryItemCheckEdit)base.Properties; } }

        public override string EditorTypeName { get { return "CheckEdit"; } }

        protected override RepositoryItem CreateRepositoryItem() { return new RepositoryItemCheckEdit(); }

        public event EventHandler CheckedChanged;

        public event EventHandler CheckStateChanged;

        public bool Checked
        {
            get { return Equals(EditValue, Properties.ValueChecked); }
            set { EditValue = ValueOf(value ? CheckState.Checked : CheckState.Unchecked); }
        }

        public CheckState CheckState
        {
            get
            {
                object value = EditValue;
                return Equals(value, Properties.ValueChecked) ? CheckState.Checked
                    : Properties.AllowGrayed && Equals(value, Properties.ValueGrayed) ? CheckState.Indeterminate : CheckState.Unchecked;
            }
            set { EditValue = ValueOf(value); }
        }

        public override string Text
        {
            get { return Properties.Caption; }
            set { Properties.Caption = value ?? string.Empty; Check.Text = Properties.Caption; }
        }

        protected override void OnPropertiesChanged()
        {
            base.OnPropertiesChanged();
            Check.Text = Properties.Caption;
            Check.Font = Font;
            Check.ThreeState = Properties.AllowGrayed;
            Check.AutoCheck = !Properties.ReadOnly;
        }

        protected override void ShowEditValue() { Check.CheckState = CheckState; }
    }

    /// <summary>A button whose appearance can set its font and colours.</summary>
    public class SimpleButton : Button
    {
        public AppearanceObject Appearance { get; } = new AppearanceObject();

        public UserLookAndFeel LookAndFeel { get; } = new UserLookAndFeel(UserLookAndFeel.Default);

        public SimpleButtonImageOptions ImageOptions { get; } = new SimpleButtonImageOptions();

        public object StyleController { get; set; }

        public bool AllowFocus { get; set; } = true;

        protected override void OnCreateControl()
        {
            base.OnCreateControl();
            // The appearance and image options are copied only once, when the control is first
            // created, so later changes do not show, unlike DevExpress, which repaints the button
            // when its appearance changes.
            if (Appearance.Options.UseFont) Font = Appearance.Font;
            if (Appearance.Options.UseBackColor && Appearance.BackColor.A == 255) BackColor = Appearance.BackColor;
            if (Appearance.Options.UseForeColor) ForeColor = Appearance.ForeColor;
            if (ImageOptions.Image != null && Image == null) Image = ImageOptions.Image;
            if (!AllowFocus) SetStyle(ControlStyles.Selectable, false);
        }
    }

    public class SimpleButtonImageOptions
    {
        public Image Image { get; set; }
        /// <summary>
        /// Never read in this stub, so the image keeps the WinForms Button's own placement, unlike
        /// DevExpress, which places the image by this setting.
        /// </summary>
        public ImageLocation Location { get; set; }
    }

    public enum LabelAutoSizeMode { Default, None, Horizontal, Vertical }

    /// <summary>A label whose appearance can set its font, colours and alignment.</summary>
    public class LabelControl : Label
    {
        public LabelControl() { AutoSize = true; }

        public AppearanceObject Appearance { get; } = new AppearanceObject();

        public LabelAutoSizeMode AutoSizeMode { get; set; }

        public object StyleController { get; set; }

        public UserLookAndFeel LookAndFeel { get; } = new UserLookAndFeel(UserLookAndFeel.Default);

        protected override void OnCreateControl()
        {
            base.OnCreateControl();
            // As with SimpleButton, the appearance is applied only once, when the control is
            // created, unlike DevExpress, which redraws the label when its appearance changes
            // later.
            if (Appearance.Options.UseFont) Font = Appearance.Font;
            if (Appearance.Options.UseBackColor) BackColor = Appearance.BackColor;
            if (Appearance.Options.UseForeColor) ForeColor = Appearance.ForeColor;
            if (AutoSizeMode == LabelAutoSizeMode.None || AutoSizeMode == LabelAutoSizeMode.Vertical) AutoSize = false;
            switch (Appearance.TextOptions.HAlignment)
            {
                case HorzAlignment.Center: TextAlign = ContentAlignment.MiddleCenter; break;
                case HorzAlignment.Far: TextAlign = ContentAlignment.MiddleRight; break;
            }
        }
    }

    /// <summary>A colour editor: shows the colour and opens a colour dialog.</summary>
    public class ColorEdit : PopupBaseEdit
    {
        public ColorEdit()
        {
            Box.ReadOnly = true;
            Properties.Buttons.Add(new EditorButton(ButtonPredefines.Combo));
        }

        public new RepositoryItemColorEdit Properties { get { return (RepositoryItemColorEdit)base.Properties; } }

        public override string EditorTypeName { get { return "ColorEdit"; } }

        protected override RepositoryItem CreateRepositoryItem() { return new RepositoryItemColorEdit(); }

        public Color Color
        {
            get
            {
                object value = EditValue;
                if (value is Color color) return color;
                if (value is int argb) return Color.FromArgb(argb);
                return Color.Empty;
            }
            set { EditValue = Properties.StoreColorAsInteger ? value.ToArgb() : value; }
        }

        protected override void ShowEditValue()
        {
            Box.BackColor = Color.IsEmpty ? SystemColors.Window : Color.FromArgb(255, Color);
            Box.Text = DisplayText;
        }

        protected override void OnButtonPressed(EditorButton button)
        {
            Properties.RaiseButtonClick(this, button);
            if (Properties.ReadOnly || !Properties.RaiseQueryPopUp(this)) return;
            // Both the form and its ShowPopup call are modal, so OnCloseUp runs only after the
            // dialog has closed. This differs from DevExpress, where ColorEdit drops a colour
            // palette down under the editor.
            PopupBaseForm form = CreatePopupForm();
            OnPopup();
            form.ShowPopup();
            OnCloseUp();
        }

        protected virtual PopupBaseForm CreatePopupForm() { return new PopupColorEditForm(this); }
    }

    public class ColorPickEdit : ColorEdit
    {
        public new RepositoryItemColorPickEdit Properties { get { return (RepositoryItemColorPickEdit)base.Properties; } }

        public override string EditorTypeName { get { return "ColorPickEdit"; } }

        protected override RepositoryItem CreateRepositoryItem() { return new RepositoryItemColorPickEdit(); }

        protected override PopupBaseForm CreatePopupForm() { return new PopupColorPickEditForm(this); }
    }
}

namespace DevExpress.XtraEditors.Popup
{
    /// <summary>The window an editor opens to pick its value.</summary>
    public abstract class PopupBaseForm
    {
        protected PopupBaseForm(PopupBaseEdit ownerEdit) { OwnerEdit = ownerEdit; }

        public PopupBaseEdit OwnerEdit { get; }

        public abstract void ShowPopup();
    }

    public class PopupColorEditForm : PopupBaseForm
    {
        public PopupColorEditForm(ColorEdit ownerEdit) : base(ownerEdit) { }

        /// <summary>Lets the user pick a colour in the system colour dialog.</summary>
        public override void ShowPopup()
        {
            var owner = (ColorEdit)OwnerEdit;
            using (var dialog = new ColorDialog { Color = owner.Color.IsEmpty ? Color.Black : owner.Color, FullOpen = true })
                if (dialog.ShowDialog(owner.FindForm()) == DialogResult.OK) owner.Color = dialog.Color;
        }
    }

    public class PopupColorPickEditForm : PopupColorEditForm
    {
        /// <summary>
        /// Opens the same system colour dialog as ColorEdit, unlike DevExpress, where ColorPickEdit
        /// has a picker popup of its own.
        /// </summary>
        public PopupColorPickEditForm(ColorPickEdit ownerEdit) : base(ownerEdit) { }
    }
}

namespace DevExpress.XtraEditors.ViewInfo
{
    /// <summary>What an editor's drawing needs to know about its settings.</summary>
    public class BaseEditViewInfo
    {
        public BaseEditViewInfo(RepositoryItem item) { Item = item; }

        public RepositoryItem Item { get; }
    }

    public class ColorEditViewInfo : BaseEditViewInfo
    {
        public ColorEditViewInfo(RepositoryItem item) : base(item) { }
    }
}

namespace DevExpress.XtraEditors.Drawing
{
    /// <summary>Draws an editor; the stand-in editors are drawn by their WinForms controls.</summary>
    public class BaseEditPainter
    {
    }

    public class ColorEditPainter : BaseEditPainter
    {
    }
}

namespace DevExpress.XtraEditors.Registrator
{
    /// <summary>An editor kind: its name and the types of its control, settings and view info.</summary>
    public class EditorClassInfo
    {
        public EditorClassInfo(string name, Type editorType, Type propertiesType, Type viewInfoType, Drawing.BaseEditPainter painter, bool designTimeVisible, Image image)
        {
            Name = name;
            EditorType = editorType;
            PropertiesType = propertiesType;
            ViewInfoType = viewInfoType;
            Painter = painter;
            DesignTimeVisible = designTimeVisible;
            Image = image;
        }

        public string Name { get; }
        public Type EditorType { get; }
        public Type PropertiesType { get; }
        public Type ViewInfoType { get; }
        public Drawing.BaseEditPainter Painter { get; }
        public bool DesignTimeVisible { get; }
        public Image Image { get; }
    }

    public class EditorClassInfoCollection : System.Collections.ObjectModel.KeyedCollection<string, EditorClassInfo>
    {
        protected override string GetKeyForItem(EditorClassInfo item) { return item.Name; }

        public new EditorClassInfo this[string name]
        {
            get { return name != null && Contains(name) ? base[name] : null; }
        }

        /// <summary>Registers the editor kind; a second registration under the same name replaces the first.</summary>
        public new void Add(EditorClassInfo info)
        {
            if (Contains(info.Name)) Remove(info.Name);
            base.Add(info);
        }
    }

    public class EditorRegistrationInfo
    {
        public static EditorRegistrationInfo Default { get; } = new EditorRegistrationInfo();

        public EditorClassInfoCollection Editors { get; } = new EditorClassInfoCollection();
    }

    /// <summary>Names the static method that registers a custom editor.</summary>
    [AttributeUsage(AttributeTargets.Class)]
    public class UserRepositoryItemAttribute : Attribute
    {
        public UserRepositoryItemAttribute(string registerMethodName) { RegisterMethodName = registerMethodName; }

        public string RegisterMethodName { get; }
    }
}
