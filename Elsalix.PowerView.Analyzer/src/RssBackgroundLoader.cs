using System;
using System.Linq;
using System.Threading.Tasks;
using System.Xml.Linq;
using Elsalix.PowerView.Common;
using Elsalix.PowerView.Common.Rss;

namespace Elsalix.PowerView.Analyzer
{
    /// <summary>
    /// Fetches the start page's feed and social links from a feed address and raises
    /// RssDownloaded with what changed.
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

        /// <summary>
        /// Reads the feed and the social links from the address in the background and raises
        /// RssDownloaded when either differs from what the loader was given as known.
        /// </summary>
        public Task LoadAsync(RssChannel knownFeed, RssChannel knownSocial)
        {
            _rssData = knownFeed;
            _rssSocial = knownSocial;
            return Task.Run(() =>
            {
                if (string.IsNullOrEmpty(_rssUrl)) return;
                try
                {
                    var loader = new CachedRssDataLoader(new UrlRssDataLoader(_rssUrl));
                    var feed = new RssFeedParser(loader).GetRss();
                    var social = new SimpleSocialInfoParser(loader).GetRss();
                    if (!SameItems(feed, _rssData) || !SameItems(social, _rssSocial))
                    {
                        _rssData = feed;
                        _rssSocial = social;
                        OnRssDownloaded(new RssEventArgs(feed, social));
                    }
                }
                catch (Exception ex)
                {
                    Log.WriteException(this, ex);
                }
            });
        }

        private static bool SameItems(RssChannel a, RssChannel b)
        {
            if (a == null || b == null) return a == b;
            return a.RssItems.Select(i => i.Link + "\n" + i.Title).SequenceEqual(b.RssItems.Select(i => i.Link + "\n" + i.Title));
        }

        /// <summary>
        /// Both parsers read the same document, fetched once.
        /// </summary>
        private class CachedRssDataLoader : IRssDataLoader
        {
            private readonly Lazy<XDocument> _document;

            public CachedRssDataLoader(IRssDataLoader loader)
            {
                _document = new Lazy<XDocument>(loader.GetData);
            }

            public XDocument GetData() => _document.Value;
        }

        protected virtual void OnRssDownloaded(RssEventArgs e)
        {
            RssDownloaded?.Invoke(this, e);
        }
        #endregion
    }
}
