// Stand-in for DevExpress (not served by any registry): the layout control, a panel that places each item's control at the item's bounds.
using System;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using DevExpress.LookAndFeel;
using DevExpress.Utils;

namespace DevExpress.XtraLayout.Utils
{
    public struct Padding
    {
        public Padding(int all) : this(all, all, all, all) { }

        public Padding(int left, int right, int top, int bottom)
        {
            Left = left;
            Right = right;
            Top = top;
            Bottom = bottom;
        }

        public int Left { get; set; }
        public int Right { get; set; }
        public int Top { get; set; }
        public int Bottom { get; set; }
    }
}

namespace DevExpress.XtraLayout
{
    public enum SizeConstraintsType { Default, SupportHorzAlignment, Custom }

    /// <summary>A rectangle of the layout; its location is relative to the group that holds it.</summary>
    public abstract class BaseLayoutItem : Component, ISupportInitialize
    {
        public string Name { get; set; } = string.Empty;

        public string Text { get; set; } = string.Empty;

        public bool TextVisible { get; set; } = true;

        public Size TextSize { get; set; }

        public Locations TextLocation { get; set; } = Locations.Left;

        public Point Location { get; set; }

        public Size Size { get; set; }

        public Size MinSize { get; set; }

        public Size MaxSize { get; set; }

        public SizeConstraintsType SizeConstraintsType { get; set; }

        public Utils.Padding Padding { get; set; } = new Utils.Padding(2);

        public Utils.Padding Spacing { get; set; }

        public bool AllowHotTrack { get; set; } = true;

        public bool Visible { get; set; } = true;

        public AppearanceObject AppearanceItemCaption { get; } = new AppearanceObject();

        public LayoutControlGroup Parent { get; internal set; }

        public void BeginInit() { }

        public void EndInit() { }

        /// <summary>Places what the item shows inside the given bounds, in the layout control's coordinates.</summary>
        internal abstract void Arrange(LayoutControl owner, Rectangle bounds, float scaleX);
    }

    /// <summary>An item that shows one control, with its caption beside or above it.</summary>
    public class LayoutControlItem : BaseLayoutItem
    {
        private Label _caption;

        public LayoutControlItem() { }

        public LayoutControlItem(LayoutControl layoutControl, Control control)
        {
            Control = control;
            layoutControl?.Root.Items.Add(this);
        }

        public Control Control { get; set; }

        internal override void Arrange(LayoutControl owner, Rectangle bounds, float scaleX)
        {
            // An item's control is placed only if it is already a child of the layout control,
            // because this stub never adds it. DevExpress's layout control, by contrast, takes an
            // item's control into its own controls.
            if (Control == null || Control.Parent != owner) return;
            Rectangle inner = new Rectangle(bounds.X + Padding.Left, bounds.Y + Padding.Top,
                Math.Max(0, bounds.Width - Padding.Left - Padding.Right), Math.Max(0, bounds.Height - Padding.Top - Padding.Bottom));
            bool showText = TextVisible && !string.IsNullOrEmpty(Text);
            if (showText)
            {
                if (_caption == null) _caption = new Label { AutoSize = false, TextAlign = ContentAlignment.MiddleLeft };
                _caption.Text = Text;
                if (_caption.Parent != owner) owner.Controls.Add(_caption);
                // As the layout control sizes item texts to their font, a designer text size narrower
                // than the text (another font, Mono's wider glyphs) grows to the measured width.
                Size measured = TextRenderer.MeasureText(Text, owner.Font);
                Size textSize = TextSize.IsEmpty ? measured : new Size(Math.Max(TextSize.Width, measured.Width), TextSize.Height);
                if (TextLocation == Locations.Top)
                {
                    _caption.Bounds = new Rectangle(inner.X, inner.Y, inner.Width, textSize.Height);
                    inner = new Rectangle(inner.X, inner.Y + textSize.Height + 2, inner.Width, Math.Max(0, inner.Height - textSize.Height - 2));
                }
                else
                {
                    // The caption narrows with the layout but never widens. A text 80 wide becomes
                    // 40 at scaleX 0.5 and stays 80 at 1.5.
                    int width = (int)(textSize.Width * Math.Min(scaleX, 1f));
                    _caption.Bounds = new Rectangle(inner.X, inner.Y, width, inner.Height);
                    inner = new Rectangle(inner.X + width + 4, inner.Y, Math.Max(0, inner.Width - width - 4), inner.Height);
                }
            }
            else if (_caption != null) _caption.Visible = false;
            if (_caption != null) _caption.Visible = showText && Visible;
            Control.Bounds = inner;
        }
    }

    /// <summary>Blank room in the layout.</summary>
    public class EmptySpaceItem : BaseLayoutItem
    {
        internal override void Arrange(LayoutControl owner, Rectangle bounds, float scaleX) { }
    }

    /// <summary>A group of items, laid out at their own locations inside the group.</summary>
    public class LayoutControlGroup : BaseLayoutItem
    {
        public LayoutControlGroup()
        {
            Items = new LayoutItemCollection(this);
            Padding = new Utils.Padding(0);
        }

        public LayoutItemCollection Items { get; }

        public bool GroupBordersVisible { get; set; } = true;

        public DefaultBoolean EnableIndentsWithoutBorders { get; set; }

        public LayoutControlItem AddItem(string text, Control control)
        {
            var item = new LayoutControlItem { Text = text, Control = control };
            Items.Add(item);
            return item;
        }

        internal override void Arrange(LayoutControl owner, Rectangle bounds, float scaleX)
        {
            int left = bounds.X + Padding.Left;
            int top = bounds.Y + Padding.Top + (GroupBordersVisible && TextVisible ? 18 : 0);
            foreach (BaseLayoutItem item in Items.Where(i => i.Visible))
            {
                Rectangle itemBounds = new Rectangle(left + (int)(item.Location.X * scaleX), top + item.Location.Y,
                    (int)(item.Size.Width * scaleX), item.Size.Height);
                item.Arrange(owner, itemBounds, scaleX);
            }
        }
    }

    public class LayoutItemCollection : Collection<BaseLayoutItem>
    {
        private readonly LayoutControlGroup _group;

        public LayoutItemCollection(LayoutControlGroup group) { _group = group; }

        public void AddRange(BaseLayoutItem[] items) { foreach (BaseLayoutItem item in items) Add(item); }

        protected override void InsertItem(int index, BaseLayoutItem item)
        {
            item.Parent = _group;
            base.InsertItem(index, item);
        }
    }

    public class OptionsCustomizationForm
    {
        public Rectangle DesignTimeCustomizationFormPositionAndSize { get; set; }
    }

    /// <summary>A panel whose controls are placed by the items of <see cref="Root"/>, stretched to its width.</summary>
    public class LayoutControl : Panel, ISupportInitialize
    {
        private LayoutControlGroup _root;
        private int _initCount;

        public LayoutControl() { }

        public LayoutControlGroup Root
        {
            get { return _root ?? (_root = new LayoutControlGroup { Name = "Root", TextVisible = false, GroupBordersVisible = false }); }
            set { _root = value; PerformLayout(); }
        }

        public UserLookAndFeel LookAndFeel { get; } = new UserLookAndFeel(UserLookAndFeel.Default);

        public OptionsCustomizationForm OptionsCustomizationForm { get; } = new OptionsCustomizationForm();

        public LayoutControlGroup AddGroup(string text)
        {
            var group = new LayoutControlGroup { Text = text };
            Root.Items.Add(group);
            return group;
        }

        public void BeginInit() { _initCount++; }

        public void EndInit()
        {
            if (_initCount > 0) _initCount--;
            if (_initCount == 0) PerformLayout();
        }

        protected override void OnLayout(LayoutEventArgs e)
        {
            base.OnLayout(e);
            if (_initCount > 0 || _root == null) return;
            Size designed = _root.Size;
            // Only X offsets and widths scale, by client width over the root's designed width. For
            // example, designed 400 and shown at 600 gives 1.5, so an item at X 100 and 200 wide
            // lands at X 150 and 300 wide. Heights never scale, and MinSize, MaxSize and Spacing
            // go unused, unlike DevExpress, whose layout engine sizes items by their constraints.
            float scaleX = designed.Width > 0 ? ClientSize.Width / (float)designed.Width : 1f;
            _root.Arrange(this, new Rectangle(Point.Empty, ClientSize), scaleX);
        }
    }
}
