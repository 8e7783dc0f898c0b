/*
 * Shows the file names from an IFileListProvider as link items, one per name. When the provider
 * reports a change, the names are copied into a new list and the base list is told to re-measure
 * and repaint. GetItems renders each name with the My Documents folder shortened to a localized
 * label. GetLink still returns the full stored path for the same index, because both read the same
 * _names list in the same order.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using Elsalix.PowerView.Controls;
using Elsalix.PowerView.Presentation;
using Environment = System.Environment;
using TextRendererExtended = Elsalix.PowerView.Common.TextRendererExtended;

namespace Elsalix.PowerView.Analyzer
{
    /// <summary>
    /// List of most recently open file names
    /// </summary>
    internal class MruListView : ScrollableLinkList
    {
        /// <summary>
        /// Starts with the empty provider, so the handler calls in Dispose and DetachHandlers have
        /// an object even before SetListProvider is called.
        /// </summary>
        private IFileListProvider _fileListProvider = FileListProvider.Empty;
        private List<String> _names = new List<string>();
        private readonly string _myDocs = Environment.GetFolderPath(Environment.SpecialFolder.Personal);

        /// <summary>
        /// Sets list provider.
        /// </summary>
        /// <param name="fileListProvider">List of file names to populate with (empty by default).</param>
        public void SetListProvider(IFileListProvider fileListProvider)
        {
            _fileListProvider = fileListProvider;
            AttachHandlers();
            // Loads the current list at once instead of waiting for the first change event.
            ProviderFileListChanged(this, EventArgs.Empty);
        }

        protected override void Dispose(bool disposing)
        {
            DetachHandlers();
            base.Dispose(disposing);
        }

        private void AttachHandlers()
        {
            _fileListProvider.FileListChanged += ProviderFileListChanged;
        }

        private void DetachHandlers()
        {
            _fileListProvider.FileListChanged -= ProviderFileListChanged;
        }

        private void ProviderFileListChanged(object sender, EventArgs e)
        {
            // A snapshot copy, so later changes inside the provider do not show up until the next
            // event.
            _names = new List<string>(_fileListProvider.GetFileList());
            OnListItemsChanged();
        }

        private int GetItemHeight()
        {
            // Adds two pixels of spacing to the font height, so a 15-pixel font gives rows 17
            // pixels high.
            return (int) (Font.Height + 2.0f);
        }

        internal class StringLinkItem : IListItem
        {
            private readonly int _height;
            private readonly string _link;
            private readonly Font _font;
            private readonly Color _color;

            public int Height => _height;

            public void Render(Graphics g, Rectangle rect, HoverState state)
            {
                if (state == HoverState.Hovered)
                {
                    // An underlined copy of the font marks the hovered link, and it is disposed
                    // after this one draw.
                    using (var linkFont = new Font(_font, FontStyle.Underline))
                    {
                        Render(g, _link, linkFont, rect, _color);
                    }
                }
                else
                {
                    Render(g, _link, _font, rect, _color);
                }
            }

            private void Render(Graphics g, string s, Font f, Rectangle r, Color c)
            {
                // PathEllipsis replaces the middle of a long path with an ellipsis so it fits the
                // row width.
                TextRenderer.DrawText(g,s,f,r,c,TextFormatFlags.PathEllipsis);
            }

            public StringLinkItem(string link, int height, Font font, Color color)
            {
                _height = height;
                _link = link;
                _font = font;
                _color = color;
            }
        }

        protected override IEnumerable<IListItem> GetItems()
        {
            var itemHeight = GetItemHeight();
            foreach (var name in _names)
                yield return new StringLinkItem(GetSimplifiedName(name), itemHeight, Font, ForeColor);
        }

        private string GetSimplifiedName(string name)
        {
            // Replaces every exact, case-sensitive occurrence of the user's documents folder path
            // with the localized name.
            return name.Replace(_myDocs, Localization.MyDocs);
        }

        protected override string GetLink(int index)
        {
            return _names[index];
        }
    }
}
