/*
 * Event data carrying two RSS channels, one for the news feed and one for social links, set in the
 * constructor and exposed read-only.
 */
using System;
using System.ComponentModel;
using System.Diagnostics;
using Elsalix.PowerView.Common.Rss;

namespace Elsalix.PowerView.Analyzer
{
    /// <summary>
    /// Event that hold the downloaded feed
    /// </summary>
    public class RssEventArgs : EventArgs
    {
        private readonly RssChannel _rssFeed;
        private readonly RssChannel _rssSocial;

        /// <summary>
        /// The debugger steps over this constructor instead of into it.
        /// </summary>
        [DebuggerStepThrough]
        public RssEventArgs(RssChannel rssFeed, RssChannel rssSocial)
        {
            _rssFeed = rssFeed;
            _rssSocial = rssSocial;
        }

        [Description("Indicates the downloaded rss feed.")]
        public RssChannel Feed => _rssFeed;

        [Description("Indicates the downloaded social networks feed.")]
        public RssChannel Social => _rssSocial;
    }
}
