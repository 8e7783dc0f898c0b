using System;

namespace Elsalix.PowerView.Analyzer
{
    /// <summary>
    /// A scrollable list whose items are links: a click raises LinkClicked with the item's link.
    /// </summary>
    internal abstract class ScrollableLinkList : ScrollableListView
    {
        public class LinkClickedEventArgs : EventArgs
        {
            public LinkClickedEventArgs(string link)
            {
                Link = link;
            }

            public string Link { get; }
        }

        public event EventHandler<LinkClickedEventArgs> LinkClicked;

        /// <summary>
        /// The link of the item at index, as GetItems yields them.
        /// </summary>
        protected abstract string GetLink(int index);

        protected override void OnItemClicked(int index)
        {
            base.OnItemClicked(index);
            LinkClicked?.Invoke(this, new LinkClickedEventArgs(GetLink(index)));
        }
    }
}
