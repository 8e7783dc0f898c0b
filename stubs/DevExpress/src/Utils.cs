// Stand-in for DevExpress (not served by any registry): the DevExpress.Utils types the project uses, as plain values.
using System;
using System.Drawing;
using System.Globalization;

namespace DevExpress.Utils
{
    public enum DefaultBoolean { True, False, Default }

    public enum HorzAlignment { Default, Near, Center, Far }

    public enum VertAlignment { Default, Top, Center, Bottom }

    public enum WordWrap { Default, Wrap, NoWrap }

    public enum FormatType { None, Numeric, DateTime, Custom }

    public enum ToolTipAnchor { Default, Object, Cursor }

    public enum Locations { Default, Left, Top, Right, Bottom }

    /// <summary>How a value is turned into text: a .NET format string applied by type.</summary>
    public class FormatInfo
    {
        public FormatType FormatType { get; set; }

        public string FormatString { get; set; } = string.Empty;

        public string GetDisplayText(object value)
        {
            if (value == null || value is DBNull) return string.Empty;
            if (FormatType == FormatType.None || string.IsNullOrEmpty(FormatString) || !(value is IFormattable formattable))
                return Convert.ToString(value, CultureInfo.CurrentCulture);
            string format = FormatString;
            // A composite pattern such as "{0:N2} V" is applied whole; a bare one such as "N2" goes to ToString.
            // A pattern that does not fit the value (another argument, a bad specifier) leaves its plain text.
            try
            {
                if (format.Contains("{0")) return string.Format(CultureInfo.CurrentCulture, format, value);
                return formattable.ToString(format, CultureInfo.CurrentCulture);
            }
            catch (FormatException)
            {
                return Convert.ToString(value, CultureInfo.CurrentCulture);
            }
        }
    }

    public class TextOptions
    {
        public HorzAlignment HAlignment { get; set; }

        public VertAlignment VAlignment { get; set; }

        public WordWrap WordWrap { get; set; }
    }

    /// <summary>Which of an appearance's values override the control's own.</summary>
    public class AppearanceOptions
    {
        public bool UseBackColor { get; set; }
        public bool UseForeColor { get; set; }
        public bool UseFont { get; set; }
        public bool UseTextOptions { get; set; }
        public bool UseImage { get; set; }
    }

    /// <summary>Colours, font and text alignment for one part of a control.</summary>
    public class AppearanceObject
    {
        private Color _backColor = Color.Empty;
        private Color _foreColor = Color.Empty;
        private Font _font;

        public AppearanceOptions Options { get; } = new AppearanceOptions();

        public TextOptions TextOptions { get; } = new TextOptions();

        public Color BackColor
        {
            get { return _backColor; }
            set { _backColor = value; Options.UseBackColor = true; }
        }

        public Color ForeColor
        {
            get { return _foreColor; }
            set { _foreColor = value; Options.UseForeColor = true; }
        }

        public Font Font
        {
            get { return _font ?? System.Windows.Forms.Control.DefaultFont; }
            set { _font = value; Options.UseFont = true; }
        }

        public Image Image { get; set; }

        /// <summary>Sets on a WinForms cell style what this appearance overrides.</summary>
        public void ApplyTo(System.Windows.Forms.DataGridViewCellStyle style)
        {
            if (Options.UseBackColor && !_backColor.IsEmpty && _backColor.A == 255) style.BackColor = _backColor;
            if (Options.UseForeColor && !_foreColor.IsEmpty) style.ForeColor = _foreColor;
            if (Options.UseFont && _font != null) style.Font = _font;
            if (Options.UseTextOptions || TextOptions.HAlignment != HorzAlignment.Default)
            {
                switch (TextOptions.HAlignment)
                {
                    case HorzAlignment.Near: style.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft; break;
                    case HorzAlignment.Center: style.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleCenter; break;
                    case HorzAlignment.Far: style.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleRight; break;
                }
                if (TextOptions.WordWrap == WordWrap.Wrap) style.WrapMode = System.Windows.Forms.DataGridViewTriState.True;
                else if (TextOptions.WordWrap == WordWrap.NoWrap) style.WrapMode = System.Windows.Forms.DataGridViewTriState.False;
            }
        }
    }

    public class SerializableAppearanceObject : AppearanceObject
    {
    }

    /// <summary>A key combination shown beside an editor button.</summary>
    public class KeyShortcut
    {
        public static readonly KeyShortcut Empty = new KeyShortcut(System.Windows.Forms.Keys.None);

        public KeyShortcut(System.Windows.Forms.Keys key) { Key = key; }

        public System.Windows.Forms.Keys Key { get; }
    }

    /// <summary>A tooltip made of text items.</summary>
    public class SuperToolTip
    {
        public System.Collections.Generic.List<string> Items { get; } = new System.Collections.Generic.List<string>();

        public override string ToString() { return string.Join(Environment.NewLine, Items); }
    }
}

namespace DevExpress.Utils.Extensions
{
    /// <summary>Control helpers the project calls: AddControl puts a child control into a container.</summary>
    public static class ControlExtensions
    {
        public static void AddControl(this System.Windows.Forms.Control container, System.Windows.Forms.Control control)
        {
            container.Controls.Add(control);
        }
    }
}
