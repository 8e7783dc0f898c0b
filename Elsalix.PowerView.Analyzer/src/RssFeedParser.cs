/*
 * GetRss reads the XML from the data loader. It maps the channel's title, link and description,
 * and each item, into RssItem values. A missing element becomes an empty string, and an unreadable
 * date becomes the time of reading.
 */
using System;
using System.Globalization;
using System.Linq;
using System.Xml.Linq;
using Elsalix.PowerView.Common.Rss;

namespace Elsalix.PowerView.Analyzer
{
    /// <summary>
    /// Reads an RSS 2.0 document (rss/channel/item) into the start page's feed.
    /// </summary>
    internal class RssFeedParser : IRssParser
    {
        private readonly IRssDataLoader _dataLoader;

        public RssFeedParser(IRssDataLoader dataLoader)
        {
            _dataLoader = dataLoader;
        }

        public RssChannel GetRss()
        {
            // A null document, a missing root or a missing channel all give RssChannel.Empty
            // rather than a partial channel.
            var channel = _dataLoader.GetData()?.Root?.Element("channel");
            if (channel == null)
            {
                return RssChannel.Empty;
            }

            // The string cast of a missing element yields null, which the ?? turns into an empty
            // string.
            var items = channel.Elements("item").Select(item => new RssItem
            {
                Title = (string)item.Element("title") ?? string.Empty,
                Link = (string)item.Element("link") ?? string.Empty,
                Description = (string)item.Element("description") ?? string.Empty,
                Date = ParseDate((string)item.Element("pubDate"))
            }).ToList();
            return new RssChannel((string)channel.Element("title") ?? string.Empty, (string)channel.Element("link") ?? string.Empty,
                (string)channel.Element("description") ?? string.Empty, items);
        }

        /// <summary>
        /// RSS dates are RFC 822 ("Mon, 04 Mar 2024 10:00:00 GMT"); anything unreadable is the
        /// time of reading.
        /// </summary>
        private static DateTime ParseDate(string text)
        {
            // Null text also fails TryParse, so items without a pubDate get DateTime.Now as well.
            return DateTime.TryParse(text, CultureInfo.InvariantCulture, DateTimeStyles.AllowWhiteSpaces, out var date) ? date : DateTime.Now;
        }
    }
}
