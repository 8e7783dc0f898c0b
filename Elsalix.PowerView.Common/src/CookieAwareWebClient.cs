/*
 * A WebClient whose HTTP requests all share one cookie container, so cookies set by one response
 * are sent with later requests. It also applies a configurable millisecond timeout to each HTTP
 * request.
 */
using System.Net;

namespace Elsalix.PowerView.Common
{
    public class CookieAwareWebClient : WebClient
    {
        public CookieContainer Cookies
        {
            get { return m_container; }
        }

        public int Timeout
        {
            get { return m_timeout; }
            set { m_timeout = value; }
        }

        protected override WebRequest GetWebRequest(System.Uri address)
        {
            WebRequest request = base.GetWebRequest(address);

            if (request is HttpWebRequest httpWebRequest)
            {
                httpWebRequest.CookieContainer = m_container;
                httpWebRequest.Timeout = m_timeout;
            }

            return request;
        }

        private CookieContainer m_container = new CookieContainer();
        /// <summary>
        /// -1 leaves HttpWebRequest without a time limit.
        /// </summary>
        private int m_timeout = -1;
    }
}
