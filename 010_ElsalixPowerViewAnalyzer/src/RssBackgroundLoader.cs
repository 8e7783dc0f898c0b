using System;
using Elsalix.PowerView.Common.Rss;

namespace Elsalix.PowerView.Analyzer
{
    /// <summary>
    /// Holds a feed address and raises RssDownloaded through the overridable OnRssDownloaded.
    /// </summary>
    internal class RssBackgroundLoader
    {
        private RssChannel _rssData;
        private RssChannel _rssSocial;

        /// <summary>
        /// The parameterless constructor leaves the feed address null.
        /// </summary>
        public RssBackgroundLoader()
        {
        }

        public RssBackgroundLoader(string rssUrl)
        {
            _rssUrl = rssUrl;
        }

        #region RssDownloaded Event

        public event EventHandler<RssEventArgs> RssDownloaded;

        #endregion

        #region Load and compare Rss Feed
        private readonly string _rssUrl;

        protected virtual void OnRssDownloaded(RssEventArgs e)
        {
            RssDownloaded?.Invoke(this, e);
        }
        #endregion
    }
}
