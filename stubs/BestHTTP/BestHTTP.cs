// Stand-in for BestHTTP (HTTP client plugin): sends each request with System.Net.Http as it is made, and delivers
// the finished callback on the game's main thread in the next frame, so that game time does not outrun the answer;
// a failed request gives a null response.
using System;
using System.Net.Http;
using System.Text;

namespace BestHTTP
{
    public enum HTTPMethods
    {
        Post
    }

    public delegate void OnRequestFinishedDelegate(HTTPRequest originalRequest, HTTPResponse response);

    public class HTTPRequest
    {
        private static readonly HttpClient m_Client = new HttpClient { Timeout = TimeSpan.FromSeconds(10) };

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
            HTTPResponse response = null;
            try
            {
                var message = new HttpRequestMessage(new HttpMethod(m_Method.ToString().ToUpperInvariant()), m_Uri);
                message.Content = new ByteArrayContent(RawData ?? new byte[0]);
                using (HttpResponseMessage reply = m_Client.Send(message))
                {
                    response = new HTTPResponse(reply.Content.ReadAsByteArrayAsync().Result);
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
            return this;
        }
    }

    public class HTTPResponse
    {
        private readonly byte[] m_Data;

        internal HTTPResponse(byte[] data)
        {
            m_Data = data;
        }

        public string DataAsText
        {
            get { return Encoding.UTF8.GetString(m_Data); }
        }
    }
}
