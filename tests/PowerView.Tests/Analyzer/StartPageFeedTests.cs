using System;
using System.IO;
using System.Linq;
using Elsalix.PowerView.Analyzer;
using Elsalix.PowerView.Common.Rss;
using Xunit;

namespace PowerView.Tests.Analyzer
{
    /// <summary>
    /// The start page's feed: read from the address in the settings and raised when it differs
    /// from the feed already stored; the same feed again raises nothing.
    /// </summary>
    public class StartPageFeedTests : IDisposable
    {
        private readonly string _file = Path.Combine(Path.GetTempPath(), "feed-" + Guid.NewGuid().ToString("N") + ".xml");

        public void Dispose() => File.Delete(_file);

        [Fact]
        public void Changed_feed_is_raised_with_its_items_and_social_links_and_an_unchanged_one_is_not()
        {
            File.WriteAllText(_file,
                "<rss version=\"2.0\"><channel><title>News</title><link>http://localhost/</link><description>d</description>" +
                "<item><title>Firmware released</title><link>http://localhost/a</link><pubDate>Mon, 07 Dec 2026 10:00:00 GMT</pubDate></item>" +
                "</channel><FollowUsLinks><FollowLink name=\"fb\">http://localhost/fb</FollowLink></FollowUsLinks></rss>");
            var loader = new RssBackgroundLoader(_file);
            RssEventArgs raised = null;
            loader.RssDownloaded += (s, e) => raised = e;

            loader.LoadAsync(RssChannel.Empty, RssChannel.Empty).Wait();

            Assert.NotNull(raised);
            Assert.Equal("Firmware released", raised.Feed.RssItems.Single().Title);
            Assert.Equal("http://localhost/fb", raised.Social.RssItems.Single().Link);

            var stored = raised;
            raised = null;
            loader.LoadAsync(stored.Feed, stored.Social).Wait();
            Assert.Null(raised);
        }

        [Fact]
        public void Feed_link_opens_only_as_an_http_or_https_address_of_no_program()
        {
            var isLinkSafe = typeof(DataWelcome).GetMethod("IsLinkSafe", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Static);
            Func<string, bool> safe = link => (bool)isLinkSafe.Invoke(null, new object[] { link });

            Assert.True(safe("http://localhost/a"));
            Assert.True(safe("https://localhost/news"));
            Assert.False(safe("httpdocs/news.html"));
            Assert.False(safe("http://localhost/setup.msi"));
        }
    }
}
