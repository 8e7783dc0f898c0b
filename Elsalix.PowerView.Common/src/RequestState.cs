using System.IO;
using System.Net;
using System.Text;

namespace Elsalix.PowerView.Common
{
    /// <summary>
    /// What an asynchronous web request carries from one callback to the next.
    /// </summary>
    public class RequestState
    {
        public RequestState(HttpWebRequest request, int bufferSize)
        {
            Request = request;
            InputBuffer = new byte[bufferSize];
        }

        public HttpWebRequest Request { get; }

        public HttpWebResponse Response { get; set; }

        public Stream Stream { get; set; }

        public byte[] InputBuffer { get; }

        public StringBuilder Data { get; } = new StringBuilder();
    }
}
