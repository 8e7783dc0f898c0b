/*
 * Builds an RSS channel of follow links from the loader's XML. Each FollowLink under a
 * FollowUsLinks child of the root becomes an item, with the element text as the link, the first
 * attribute as the title and the current time as the date. A null document or a null root gives
 * RssChannel.Empty.
 */
using System.Linq;
using System.Xml.Linq;
using Elsalix.PowerView.Common.Rss;
using System.Collections.Generic;
using Elsalix.PowerView;

namespace Elsalix.PowerView.Analyzer
{
    internal class SimpleSocialInfoParser : IRssParser
    {
        private readonly IRssDataLoader _dataLoader;

        public SimpleSocialInfoParser(IRssDataLoader dataLoader)
        {
            _dataLoader = dataLoader;
        }

        public RssChannel GetRss()
        {
            IList<RssItem> items = new List<RssItem>();

            var document = _dataLoader.GetData();
            if(document == null)
            {
                return RssChannel.Empty;
            }

            if(document.Root == null)
            {
                return RssChannel.Empty;
            }

            items.AddRange(document.Root.Elements("FollowUsLinks").Elements("FollowLink").Select(leaf => new RssItem()
            {
                Link = leaf.Value,
                Title = leaf.FirstAttribute.Value,
                Date = System.DateTime.Now
            }));

            return new RssChannel("","","",items);
        }
    }
}
