// Stand-in for the BestHTTP client library: HTTPRequest.Send does the request for real with
// System.Net.Http on a background task (fields as an application/x-www-form-urlencoded body) and calls the
// callback on the engine's frame loop (Engine.Post). The PORTAL_URL environment variable (for example
// http://127.0.0.1:5080), when set, replaces the scheme, host and port of every request.
using System;
using System.Collections.Generic;
using System.Net.Http;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using UnityEngine;

namespace BestHTTP
{
    public enum HTTPMethods { Post }
    public enum HTTPRequestStates { Processing, Finished, Error, Aborted, ConnectionTimedOut, TimedOut }
    public delegate void OnRequestFinishedDelegate(HTTPRequest originalRequest, HTTPResponse response);

    public class HTTPResponse
    {
        public byte[] Data;
        public string DataAsText;
    }

    public class HTTPRequest
    {
        static readonly HttpClient client = new HttpClient(new SocketsHttpHandler { ConnectTimeout = TimeSpan.FromSeconds(20) }) { Timeout = TimeSpan.FromSeconds(60) };
        readonly List<KeyValuePair<string, string>> fields = new List<KeyValuePair<string, string>>();
        readonly OnRequestFinishedDelegate callback;
        internal Uri Uri { get; }
        public HTTPRequestStates State { get; private set; }
        // Requests sent whose answer is not yet handed to the frame loop: the host lets real time pass for them.
        public static int Pending;

        public HTTPRequest(Uri uri, HTTPMethods methodType, OnRequestFinishedDelegate callback)
        {
            Uri = uri;
            this.callback = callback;
        }

        public void AddField(string fieldName, string value) => fields.Add(new KeyValuePair<string, string>(fieldName, value));

        public HTTPRequest Send()
        {
            State = HTTPRequestStates.Processing;
            Interlocked.Increment(ref Pending);
            Uri target = Uri;
            string portal = Environment.GetEnvironmentVariable("PORTAL_URL");
            if (!string.IsNullOrEmpty(portal))
            {
                Uri p = new Uri(portal);
                target = new UriBuilder(Uri) { Scheme = p.Scheme, Host = p.Host, Port = p.Port }.Uri;
            }
            HttpRequestMessage msg = new HttpRequestMessage(HttpMethod.Post, target) { Content = new FormUrlEncodedContent(fields) };
            Task.Run(async () =>
            {
                HTTPResponse res = null;
                HTTPRequestStates state;
                try
                {
                    using HttpResponseMessage r = await client.SendAsync(msg);
                    byte[] data = await r.Content.ReadAsByteArrayAsync();
                    res = new HTTPResponse { Data = data, DataAsText = Encoding.UTF8.GetString(data) };
                    state = HTTPRequestStates.Finished;
                }
                catch (TaskCanceledException) { state = HTTPRequestStates.TimedOut; }
                catch (Exception) { state = HTTPRequestStates.Error; }
                Engine.Post(() =>
                {
                    State = state;
                    callback?.Invoke(this, res);
                });
                Interlocked.Decrement(ref Pending);
            });
            return this;
        }
    }
}
