/*
 * Downloads a URL asynchronously with HttpWebRequest, collecting the response body as ASCII text
 * and reporting progress through the State property. Begin starts the request and registers a
 * thread-pool wait that aborts it if no response arrives within TimeoutMs. ResponseCallback then
 * opens the response stream, and ReadCallBack reads it chunk by chunk into a RequestState until
 * the stream ends. Every change of State raises StateChanged, and on completion DataReceived
 * carries the collected text. Callbacks can run on thread-pool threads, so handlers may not run on
 * the thread that called Begin.
 */
using System;
using System.Net;
using System.Text;
using System.Threading;

namespace Elsalix.PowerView.Common
{
    public sealed class AsyncWebRequest
    {
        public enum AsyncState
        {
            Idle,
            Started,
            ResponseReceived,
            AllDataReceived,
            CouldNotConnect,
            Timeout,
            UnknownError
        }

        private AsyncState _state;

        public WebProxy Proxy { get; set; }

        /// <summary>
        /// 262144 bytes is 256 KiB; RequestState is built with this value at Begin, and every read
        /// asks for up to BufferSize bytes into its InputBuffer.
        /// </summary>
        public int BufferSize { get; set; } = 262144;
        public int TimeoutMs { get; set; } = 60000;
        
        public string ReceivedData { get; private set; } = string.Empty;

        private void TimeoutCallback(object state, bool timedOut)
        {
            // timedOut is true only when TimeoutMs elapsed before the response handle was
            // signaled; because the wait is registered to run once, this fires at most once per
            // Begin.
            if (timedOut)
            {
                (state as HttpWebRequest)?.Abort();
                State = AsyncState.Timeout;
            }
        }

        public void Begin(string url)
        {
            State = AsyncState.Started;

            var request = (HttpWebRequest)WebRequest.Create(url);
            
            if (Proxy != null)
            {
                request.Proxy = Proxy;
            }

            var requestState = new RequestState(request, BufferSize);

            var result = request.BeginGetResponse(ResponseCallback, requestState);

            // The handle is signaled when the response headers arrive, so TimeoutMs limits only
            // the wait for the response, not the later body reads.
            ThreadPool.RegisterWaitForSingleObject(result.AsyncWaitHandle, TimeoutCallback, request, TimeoutMs, true);
        }

        private void ResponseCallback(IAsyncResult asyncResult)
        {
            try
            {
                State = AsyncState.ResponseReceived;

                var requestState = (RequestState)asyncResult.AsyncState;

                var request = requestState.Request;
                requestState.Response = (HttpWebResponse) request.EndGetResponse(asyncResult);

                var stream = requestState.Response.GetResponseStream();
                requestState.Stream = stream;

                stream.BeginRead(requestState.InputBuffer, 0, BufferSize, ReadCallBack, requestState);
            }
            catch (WebException wex)
            {
                Log.WriteException(this, wex);
                // Abort from TimeoutCallback makes EndGetResponse throw with RequestCanceled, so
                // that case is reported as Timeout rather than as a connection failure.
                State = wex.Status == WebExceptionStatus.RequestCanceled ? AsyncState.Timeout : AsyncState.CouldNotConnect;
            }
            catch (Exception ex)
            {
                Log.WriteException(this, ex);
                State = AsyncState.UnknownError;
            }
        }

        private void ReadCallBack(IAsyncResult asyncResult)
        {
            try
            {
                var requestState = (RequestState)asyncResult.AsyncState;
                var stream = requestState.Stream;

                var read = stream.EndRead(asyncResult);

                // A read of zero bytes marks the end of the stream; otherwise the chunk is
                // appended and the next read is chained with the same callback.
                if (read > 0)
                {
                    requestState.Data.Append(Encoding.ASCII.GetString(requestState.InputBuffer, 0, read));
                
                    stream.BeginRead(requestState.InputBuffer, 0, BufferSize, ReadCallBack, requestState);
                }
                else
                {
                    // ReceivedData is set before State changes, so StateChanged handlers that see
                    // AllDataReceived can already read the full text.
                    ReceivedData = requestState.Data.ToString();

                    stream.Close();
                    requestState.Response.Close();

                    State = AsyncState.AllDataReceived;
                    OnDataReceived();
                }
            }
            catch (WebException wex)
            {
                Log.WriteException(this, wex);
                State = AsyncState.CouldNotConnect;
            }
            catch (Exception ex)
            {
                Log.WriteException(this, ex);
                State = AsyncState.UnknownError;
            }
        }
        
        public AsyncState State
        {
            get => _state;
            set
            {
                // Events fire only on a real change, so assigning the current state again raises
                // nothing.
                if (_state != value)
                {
                    _state = value;
                    OnStateChanged();
                }
            }
        }

        public event EventHandlerExt<AsyncWebRequest, string> DataReceived;
        private void OnDataReceived() => DataReceived?.Invoke(this, new EventArgsExt<string>(ReceivedData));

        public event EventHandler StateChanged;
        private void OnStateChanged() => StateChanged?.Invoke(this, EventArgs.Empty);
    }
}
