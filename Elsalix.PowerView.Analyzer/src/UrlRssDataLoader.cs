/*
 * Loads an XML document from the stored URL or path with XDocument.Load. Argument and web errors
 * are logged and return null, which the social-info parser turns into an empty channel. Exceptions
 * of other types propagate to the caller.
 */
using System;
using System.Net;
using System.Xml.Linq;

using Elsalix.PowerView.Common;

namespace Elsalix.PowerView.Analyzer
{
    internal class UrlRssDataLoader : IRssDataLoader
    {
        private readonly string _url;

        public UrlRssDataLoader(string url)
        {
            _url = url;
        }

        public XDocument GetData()
        {
            try
            {
                var doc = XDocument.Load(_url);
                return doc;
            }
            catch (ArgumentException argEx)
            {
                Log.WriteException(this, argEx);
                return null;
            }
            catch (WebException webEx)
            {
                Log.WriteException(this, webEx);
                return null;
            }
        }
    }
}
