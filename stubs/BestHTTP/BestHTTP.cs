// Stand-in for BestHTTP (HTTP client plugin): sends each request with System.Net.Http on a background task and
// delivers the finished callback on the game's main thread during a frame; a failed request gives a null response.
using System;
using System.Net.Http;
using System.Text;
using System.Threading.Tasks;

namespace BestHTTP
{
    public enum HTTPMethods
    {
        Post
    }

    public delegate void OnRequestFinishedDelegate(HTTPRequest originalRequest, HTTPResponse response);

    public class HTTPRequest
    {
        private static readonly HttpClient m_Client = new HttpClient();

        private readonly Uri m_Uri;
        private readonly HTTPMethods m_Method;
        private readonly OnRequestFinishedDelegate m_Callback;

        public byte[] RawData { get; set; }

        public HTTPRequest(Uri uri, HTTPMethods method) : this(uri, method, null)
        {
        }

        public HTTPRequest(Uri uri, HTTPMethods method, OnRequestFinishedDelegate callback)
        {
            m_Uri = uri;
            m_Method = method;
            m_Callback = callback;
        }

        public HTTPRequest Send()
        {
            Task.Run(async () =>
            {
                HTTPResponse response = null;
                try
                {
                    var message = new HttpRequestMessage(new HttpMethod(m_Method.ToString().ToUpperInvariant()), m_Uri);
                    message.Content = new ByteArrayContent(RawData ?? new byte[0]);
                    using (HttpResponseMessage reply = await m_Client.SendAsync(message))
                    {
                        response = new HTTPResponse(await reply.Content.ReadAsByteArrayAsync());
                    }
                }
                catch (Exception e)
                {
                    Console.Error.WriteLine("BestHTTP: " + m_Uri + " failed: " + e.Message);
                }
                if (m_Callback != null)
                {
                    UnityEngine.StandIn.Player.Post(() => m_Callback(this, response));
                }
            });
            return this;
        }
    }

    public class HTTPResponse
    {
        private readonly byte[] m_Data;

        public HTTPResponse(byte[] data)
        {
            m_Data = data;
        }

        public string DataAsText
        {
            get { return Encoding.UTF8.GetString(m_Data); }
        }
    }
}
