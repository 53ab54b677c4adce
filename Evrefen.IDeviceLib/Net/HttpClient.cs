/*
 * Posts an object as UTF-8 JSON to a URL and hands the decoded JSON reply, or the exception, to
 * the caller's callback, using the begin/end pattern of HttpWebRequest. SendAsync and ReceiveAsync
 * do the same thing: they serialize the argument first, build a POST request and start getting the
 * request stream. BeginGetRequestStreamCallback writes the bytes and starts the response.
 * BeginGetResponseCallback passes the open response stream to the stored ResponseCallback.
 * WebRequestState carries the request, bytes and callback between these steps, and
 * WebResponseState carries back either a stream or an exception.
 */
using System;
using System.IO;
using System.Net;
using System.Runtime.Serialization.Json;

namespace Evrefen.IDeviceLib.Net
{
    /// <summary>
    /// HTTP client class
    /// </summary>
    internal class HttpClient
    {
        /// <summary>
        /// Sends Data via Web service using a post request (for send).
        /// </summary>
        /// <typeparam name="R">Return type.</typeparam>
        /// <typeparam name="T">Transfer type.</typeparam>
        /// <param name="targetUrl">Web service URL.</param>
        /// <param name="sendArg">Data to send.</param>
        /// <param name="callback">When finished, call callback method with return value.</param>
        public void SendAsync<R, T>(string targetUrl, T sendArg, Action<R, Exception> callback = null)
        {
            if (targetUrl.IsNullOrTrimmedEmpty())
                throw new ArgumentNullException("targetUrl");
            if (sendArg == null)
                throw new ArgumentNullException("sendArg");
            var request = CreateRequest(targetUrl);
            var state = new WebRequestState()
            {
                WebRequest = request,
                ResponseCallback = result =>
                {
                    // A null stream means an error state was passed in. A decode failure is
                    // reported through the same callback with default(R), and with no callback
                    // nothing is reported.
                    if (callback != null && result.ResponseStream != null)
                    {
                        try
                        {
                            var value = DeserializeFromJson<R>(result.ResponseStream);
                            callback(value, null);
                        }
                        catch (Exception ex)
                        {
                            callback(default(R), ex);
                        }
                    }
                    else if (callback != null)
                    {
                        callback(default(R), result.Exception);
                    }
                },
                Data = SerializeToJson<T>(sendArg)
            };
            // ContentLength must equal the serialized byte count, which is known here because the
            // whole payload is built before the request starts.
            request.ContentLength = state.Data.Length;
            request.BeginGetRequestStream(BeginGetRequestStreamCallback, state);
        }

        public void ReceiveAsync<R, T>(string targetUrl, T receiveArg, Action<R, Exception> callback = null)
        {
            if (targetUrl.IsNullOrTrimmedEmpty())
                throw new ArgumentNullException("targetUrl");
            if (receiveArg == null)
                throw new ArgumentNullException("receiveArg");
            var request = CreateRequest(targetUrl);
            var state = new WebRequestState()
            {
                WebRequest = request,
                ResponseCallback = result =>
                {
                    if (callback != null && result.ResponseStream != null)
                    {
                        try
                        {
                            var value = DeserializeFromJson<R>(result.ResponseStream);
                            callback(value, null);
                        }
                        catch (Exception ex)
                        {
                            callback(default(R), ex);
                        }
                    }
                    else if (callback != null)
                    {
                        callback(default(R), result.Exception);
                    }
                },
                Data = SerializeToJson<T>(receiveArg)
            };
            request.ContentLength = state.Data.Length;
            request.BeginGetRequestStream(BeginGetRequestStreamCallback, state);
        }

        private HttpWebRequest CreateRequest(string targetUrl)
        {
            var request = (HttpWebRequest)WebRequest.Create(targetUrl);
            request.ContentType = "application/json; charset=utf-8";
            request.Method = "POST";
            request.AllowWriteStreamBuffering = true;
            return request;
        }

        private byte[] SerializeToJson<T>(T data)
        {
            using (var ms = new MemoryStream())
            {
                // The runtime type of data is used, so a derived object is written with its own
                // data members; reading back uses the declared type instead.
                new DataContractJsonSerializer(data.GetType()).WriteObject(ms, data);
                return ms.ToArray();
            }
        }

        private T DeserializeFromJson<T>(Stream data)
        {
            return (T)new DataContractJsonSerializer(typeof(T)).ReadObject(data);
        }

        private void BeginGetRequestStreamCallback(IAsyncResult asyncResult)
        {
            WebRequestState state = null;
            try
            {
                state = (WebRequestState)asyncResult.AsyncState;
                // The payload is copied in 8 KiB chunks from a memory stream over Data, and the
                // request stream is disposed before the response is asked for.
                using (var ms = new MemoryStream(state.Data))
                using (var requestStream = state.WebRequest.EndGetRequestStream(asyncResult))
                {
                    var buffer = new byte[8192];
                    int len = 0;
                    while ((len = ms.Read(buffer, 0, buffer.Length)) != 0)
                        requestStream.Write(buffer, 0, len);
                }
                // The response step gets a new state object; its Data keeps the empty default
                // because the body has already been sent.
                state.WebRequest.BeginGetResponse(BeginGetResponseCallback, new WebRequestState() { WebRequest = state.WebRequest, ResponseCallback = state.ResponseCallback, State = state.State });
            }
            catch (Exception ex)
            {
                // Without a state there is no callback to report to, so the exception is rethrown.
                if (state != null)
                    state.ResponseCallback(new WebResponseState(ex));
                else
                    throw;
            }
        }

        private void BeginGetResponseCallback(IAsyncResult asyncResult)
        {
            var state = (WebRequestState)asyncResult.AsyncState;
            try
            {
                // The response and its stream are disposed as soon as ResponseCallback returns, so
                // the JSON must be read inside the callback, as the lambdas in SendAsync and
                // ReceiveAsync do.
                using (var response = state.WebRequest.EndGetResponse(asyncResult))
                using (var responseStream = response.GetResponseStream())
                {
                    var webResponseResult = new WebResponseState(responseStream, state.State);
                    state.ResponseCallback(webResponseResult);
                }
            }
            catch (Exception ex)
            {
                // Errors from EndGetResponse, such as the WebException for an HTTP error status,
                // reach the caller as a WebResponseState with a null stream.
                if (state != null)
                    state.ResponseCallback(new WebResponseState(ex));
                else
                    throw;
            }
        }
    }

    internal class WebRequestState
    {
        public HttpWebRequest WebRequest { get; set; }

        public object State { get; set; }

        public Action<WebResponseState> ResponseCallback { get; set; }

        public byte[] Data { get; set; }

        public WebRequestState()
        {
            // Defaults to an empty array, so ContentLength and the memory stream get a buffer even
            // when Data is not set.
            Data = new byte[0];
        }
    }

    internal class WebResponseState
    {
        public Stream ResponseStream { get; private set; }

        public Exception Exception { get; private set; }

        public object State { get; set; }

        public WebResponseState(Stream responseStream, object state = null)
        {
            ResponseStream = responseStream;
            State = state;
        }

        /// <summary>
        /// Leaves ResponseStream null, which the response lambdas use to choose the error branch.
        /// </summary>
        public WebResponseState(Exception exception)
        {
            Exception = exception;
        }
    }
}
