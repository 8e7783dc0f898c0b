/*
 * SetRssFeed stores a channel and tells the base list to rebuild. The base then asks GetItems for
 * one RssLinkItem per feed item, GetLink for a clicked item's link, and IsClickable for the
 * hovered index. Item indices are therefore positions in RssItems, and the three overrides must
 * agree on them.
 */
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using Elsalix.PowerView.Common.Rss;
using Elsalix.PowerView.Presentation;

namespace Elsalix.PowerView.Analyzer
{
    /// <summary>
    /// The start page's news list: each feed item's date and title, linking to the item.
    /// </summary>
    internal class RssListView : ScrollableLinkList
    {
        private RssChannel _feed = RssChannel.Empty;

        public void SetRssFeed(RssChannel feed)
        {
            // Null becomes the empty channel, so the other members never need a null check.
            _feed = feed ?? RssChannel.Empty;
            OnListItemsChanged();
        }

        private class RssLinkItem : IListItem
        {
            private readonly RssItem _item;
            private readonly Font _font;
            private readonly Color _color;

            public RssLinkItem(RssItem item, int height, Font font, Color color)
            {
                _item = item;
                Height = height;
                _font = font;
                _color = color;
            }

            public int Height { get; }

            public void Render(Graphics g, Rectangle rect, HoverState state)
            {
                // The text is the short date in the UI culture, two spaces, then the title; long
                // text is cut with an ellipsis.
                var text = _item.Date.ToString("d", Localization.CurrentCulture) + "  " + _item.Title;
                // A derived font is created for each paint and disposed afterwards; hovering
                // underlines the text.
                using (var font = new Font(_font, state == HoverState.Hovered ? FontStyle.Underline : FontStyle.Regular))
                {
                    TextRenderer.DrawText(g, text, font, rect, _color, TextFormatFlags.EndEllipsis);
                }
            }
        }

        protected override IEnumerable<IListItem> GetItems()
        {
            // Every row is two pixels taller than the control's font.
            int height = Font.Height + 2;
            foreach (var item in _feed.RssItems)
                yield return new RssLinkItem(item, height, Font, ForeColor);
        }

        protected override string GetLink(int index)
        {
            return _feed.RssItems[index].Link;
        }

        protected override bool IsClickable(int hoveredItem)
        {
            // Negative or out-of-range indices, and items without a link, are not clickable.
            return hoveredItem >= 0 && hoveredItem < _feed.RssItems.Count && !string.IsNullOrEmpty(_feed.RssItems[hoveredItem].Link);
        }
    }
}
