// Stand-in for DevExpress (not served by any registry): the wait panel and the rich text control, over a Label with a marquee bar and a RichTextBox.
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using DevExpress.LookAndFeel;
using DevExpress.Utils;

namespace DevExpress.XtraWaitForm
{
    /// <summary>A caption and a description above a running marquee bar.</summary>
    public class ProgressPanel : Control, ISupportInitialize
    {
        private readonly Label _caption = new Label { Dock = DockStyle.Top, AutoSize = false, Height = 20, Font = new Font(Control.DefaultFont, FontStyle.Bold) };
        private readonly Label _description = new Label { Dock = DockStyle.Top, AutoSize = false, Height = 18 };
        private readonly ProgressBar _bar = new ProgressBar { Dock = DockStyle.Top, Style = ProgressBarStyle.Marquee, Height = 14, MarqueeAnimationSpeed = 30 };

        public ProgressPanel()
        {
            // The appearance may ask for a transparent background (alpha 0), which a plain control accepts only with this style.
            SetStyle(ControlStyles.SupportsTransparentBackColor, true);
            Controls.Add(_bar);
            Controls.Add(_description);
            Controls.Add(_caption);
            Size = new Size(246, 66);
            Caption = "Please Wait";
            Description = "Loading ...";
        }

        public string Caption
        {
            get { return _caption.Text; }
            set { _caption.Text = value; }
        }

        public string Description
        {
            get { return _description.Text; }
            set { _description.Text = value; }
        }

        public bool ShowCaption
        {
            get { return _caption.Visible; }
            set { _caption.Visible = value; }
        }

        public bool ShowDescription
        {
            get { return _description.Visible; }
            set { _description.Visible = value; }
        }

        public bool AutoHeight { get; set; }

        public AppearanceObject Appearance { get; } = new AppearanceObject();

        public AppearanceObject AppearanceCaption { get; } = new AppearanceObject();

        public AppearanceObject AppearanceDescription { get; } = new AppearanceObject();

        public UserLookAndFeel LookAndFeel { get; } = new UserLookAndFeel(UserLookAndFeel.Default);

        protected override void OnCreateControl()
        {
            base.OnCreateControl();
            if (Appearance.Options.UseBackColor) BackColor = Appearance.BackColor.A == 0 ? Color.Transparent : Appearance.BackColor;
            if (AppearanceCaption.Options.UseFont) _caption.Font = AppearanceCaption.Font;
            if (AppearanceDescription.Options.UseFont) _description.Font = AppearanceDescription.Font;
            if (AppearanceCaption.TextOptions.WordWrap == WordWrap.Wrap) _caption.AutoEllipsis = false;
        }

        public void BeginInit() { }

        public void EndInit() { }
    }
}

namespace DevExpress.XtraRichEdit
{
    /// <summary>A rich text view over a RichTextBox.</summary>
    public class RichEditControl : RichTextBox
    {
        public RichEditControl() { }

        /// <summary>The document as RTF. Mono's RichTextBox cannot place a picture (it draws the lines after it over
        /// the lines before it, or fails), so there the document is shown with "[picture]" in each picture's place.</summary>
        public string RtfText
        {
            get { return Rtf; }
            set { Rtf = value != null && Type.GetType("Mono.Runtime") != null && value.Contains("{\\pict") ? WithoutPictures(value) : value; }
        }

        private static string WithoutPictures(string rtf)
        {
            var text = new System.Text.StringBuilder(rtf.Length);
            int i = 0;
            while (i < rtf.Length)
            {
                int start = rtf.IndexOf("{\\pict", i, StringComparison.Ordinal);
                if (start < 0) { text.Append(rtf, i, rtf.Length - i); break; }
                text.Append(rtf, i, start - i).Append("[picture]");
                int depth = 0, end = start;
                for (; end < rtf.Length; end++)
                {
                    if (rtf[end] == '\\') end++;
                    else if (rtf[end] == '{') depth++;
                    else if (rtf[end] == '}' && --depth == 0) break;
                }
                i = end + 1;
            }
            return text.ToString();
        }

        public string HtmlText { get; set; }

        public UserLookAndFeel LookAndFeel { get; } = new UserLookAndFeel(UserLookAndFeel.Default);
    }
}
