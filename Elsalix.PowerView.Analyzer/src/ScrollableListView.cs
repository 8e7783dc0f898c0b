/*
 * Draws a vertical list of items supplied by subclasses through GetItems, with mouse-wheel and
 * scroll-bar scrolling. The item sequence is enumerated again by every paint, mouse move, click,
 * Count and Empty call, and items are stacked top to bottom by their Height. OnListItemsChanged
 * sums those heights into AutoScrollMinSize, so the scroll range matches the content. The hovered
 * index found in OnMouseMove decides which item is drawn hovered, what cursor shows and which
 * index ItemClicked reports.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using TextRendererExtended = Elsalix.PowerView.Common.TextRendererExtended;

namespace Elsalix.PowerView.Analyzer
{
    /// <summary>
    /// List view that supports mouse wheel scrolling.
    /// </summary>
    internal class ScrollableListView : ScrollableControl
    {
        public class ItemClickedEventArgs : EventArgs
        {
            private readonly int _index;
            public int Index
            {
                get { return _index; }
            }

            public ItemClickedEventArgs(int index)
            {
                _index = index;
            }
        }

        internal interface IListItem
        {
            int Height { get; }
            void Render(Graphics g, Rectangle rect, HoverState state);
        }

        internal enum HoverState
        {
            Normal,
            Hovered
        }

        /// <summary>
        /// Subclasses call this after their items change. For example, three items 17 pixels high
        /// give a scroll height of 51, and the width of 1 keeps horizontal scrolling out of play.
        /// </summary>
        protected virtual void OnListItemsChanged()
        {
            int height = 0;
            foreach(var item in GetItems())
                height += item.Height;
            AutoScrollMinSize = new Size(1, height);
            Refresh();
        }

        /// <summary>
        /// The default has no items, so the empty-list text is painted.
        /// </summary>
        protected virtual IEnumerable<IListItem> GetItems()
        {
            yield break;
        }

        private IEnumerable<IListItem> GetItemsExt()
        {
            return GetItems();
        }

        protected virtual string GetEmptyText()
        {
            return Presentation.Localization.GetString("WelcomeFormNoDocumentsFound");
        }

        /// <summary>
        /// A value of -1 means no item is under the mouse.
        /// </summary>
        private int _hoveredItem = -1;
        
        public ScrollableListView()
        {
            // Owner drawing with double buffering avoids flicker, and ResizeRedraw repaints the
            // whole list when its size changes.
            SetStyle(ControlStyles.UserPaint | ControlStyles.ResizeRedraw | ControlStyles.SupportsTransparentBackColor | ControlStyles.AllPaintingInWmPaint | ControlStyles.OptimizedDoubleBuffer, true);
            BackColor = Color.Transparent;
            Cursor = Cursors.Hand;
            Font = SystemFonts.MessageBoxFont;
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            var clientRect = this.ClientRectangle;
            // AutoScrollPosition.Y is zero or negative, so after scrolling 30 pixels the first
            // item starts at -30, above the visible top.
            var y = clientRect.Top + this.AutoScrollPosition.Y;
            int i = 0;
            foreach (var item in GetItems())
            {
                item.Render(e.Graphics, new Rectangle(ClientRectangle.Left, y, ClientRectangle.Width, item.Height), (i == _hoveredItem) ? HoverState.Hovered : HoverState.Normal);
                y += item.Height;
                ++i;
            }

            // No item was enumerated, so the empty text is drawn where the first item would start.
            if (i == 0)
            {
                TextRendererExtended.DrawString(e.Graphics, GetEmptyText(), Font, new Point(ClientRectangle.Left, y), ForeColor);
            }
        }

        protected override void OnMouseMove(MouseEventArgs e)
        {
            // Subtracting the negative scroll offset moves the mouse into content coordinates. A
            // mouse Y of 10 with the list scrolled 30 pixels becomes 40, so the hit test below
            // starts at the unscrolled top.
            var mousePosition = TranslateMouseLocation(e.Location);

            var oldValue = _hoveredItem;
            _hoveredItem = -1;
            var i = 0;
            var y = ClientRectangle.Top;
            foreach (var item in GetItems())
            {
                if (mousePosition.Y >= y && mousePosition.Y < y + item.Height)
                {
                    _hoveredItem = i;
                    break;
                }
                y += item.Height;
                ++i;
            }

            // Repaints only when the hovered item changes, not on every mouse move.
            if (oldValue != _hoveredItem)
                Invalidate();

            Cursor = (_hoveredItem != -1 && IsClickable(_hoveredItem)) ? Cursors.Hand : Cursors.Default;

            base.OnMouseMove(e);
        }

        protected virtual bool IsClickable(int hoveredItem)
        {
            return hoveredItem >= 0;
        }

        private Point TranslateMouseLocation(Point point)
        {
            return new Point(point.X - AutoScrollPosition.X, point.Y - AutoScrollPosition.Y);
        }

        /// <summary>
        /// Item positions depend on the scroll offset, so the whole list is repainted after wheel
        /// or scroll-bar movement.
        /// </summary>
        protected override void OnMouseWheel(MouseEventArgs e)
        {
            this.Invalidate();
            base.OnMouseWheel(e);
        }

        protected override void OnScroll(ScrollEventArgs se)
        {
            this.Invalidate();
        }

        protected override void OnMouseLeave(EventArgs e)
        {
            // The hover rectangle is always the whole client area, so the full list is repainted
            // without the highlight.
            Invalidate(GetHoveredItemRectangle(_hoveredItem));
            _hoveredItem = -1;
        }

        protected override void OnClick(EventArgs e)
        {
            var items = GetItemsExt().ToArray();
            // The items are enumerated again and the index is bounds-checked, because the list may
            // have changed since the last mouse move set _hoveredItem.
            if (_hoveredItem >= 0 && items.Length>_hoveredItem && items[_hoveredItem] != null)
            {
                OnItemClicked(_hoveredItem);
            }

            base.OnClick(e);
        }

        private Rectangle GetHoveredItemRectangle(int hoveredItem)
        {
            return ClientRectangle;
        }

        /// <summary>
        /// Shows list is empty.
        /// </summary>
        public bool Empty
        {
            // Both Empty and Count enumerate GetItems again on each call.
            get { return !GetItemsExt().Any(); }
        }

        /// <summary>
        /// Shows number of items.
        /// </summary>
        public int Count
        {
            get { return GetItemsExt().Count(); }
        }

        /// <summary>
        /// Item clicked.
        /// </summary>
        [Description("Raised when item clicked.")]
        public event EventHandler<ItemClickedEventArgs> ItemClicked;

        /// <summary>
        /// Raises ItemClicked event.
        /// </summary>
        /// <param name="index">Index of clicked item.</param>
        [System.Diagnostics.DebuggerStepThrough]
        protected virtual void OnItemClicked(int index)
        {
            // The handler is copied to a local before the null check, so an unsubscribe between
            // the check and the call cannot cause a null call.
            EventHandler<ItemClickedEventArgs> handler = ItemClicked;
            if (handler != null) handler(this, new ItemClickedEventArgs(index));
        }
    }
}
