using System;
using System.Collections.Generic;
using System.Xml.Serialization;

namespace Elsalix.PowerView.Common.Rss
{
    /// <summary>
    /// One news or link item of a feed.
    /// </summary>
    [Serializable]
    public class RssItem
    {
        public string Title { get; set; }

        public string Link { get; set; }

        public string Description { get; set; }

        public DateTime Date { get; set; }
    }

    /// <summary>
    /// A feed shown on the start page; kept in the settings file so the last one shows at once.
    /// </summary>
    [Serializable]
    public class RssChannel
    {
        public static RssChannel Empty => new RssChannel();

        public RssChannel()
        {
        }

        public RssChannel(string title, string link, string description, IList<RssItem> items)
        {
            Title = title;
            Link = link;
            Description = description;
            RssItems = new List<RssItem>(items);
        }

        public string Title { get; set; }

        public string Link { get; set; }

        public string Description { get; set; }

        [XmlArrayItem("Item")]
        public List<RssItem> RssItems { get; set; } = new List<RssItem>();
    }
}
