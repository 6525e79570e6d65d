// Stand-in for the Unity engine: WWW, a real HTTP GET (HttpClient) started at once, optionally through a proxy.
using System;
using System.Collections.Generic;
using System.Net;
using System.Net.Http;
using System.Threading.Tasks;

namespace UnityEngine
{
    public class WWW
    {
        // Proxy for every request, e.g. "http://127.0.0.1:5123"; null = direct.
        public static string Proxy;

        static readonly Dictionary<string, HttpClient> clients = new Dictionary<string, HttpClient>();

        public string url;
        volatile bool done;
        string body = "";
        string failure;

        public WWW(string url)
        {
            this.url = url;
            Task.Run(() => Fetch(Client(Proxy)));
        }

        public bool isDone { get { return done; } }

        // The response body once done ("" before, or on failure).
        public string text { get { return done ? body : ""; } }

        // Null unless the request failed or the status was not 2xx.
        public string error { get { return done ? failure : null; } }

        async Task Fetch(HttpClient client)
        {
            try
            {
                using (HttpResponseMessage response = await client.GetAsync(url))
                {
                    body = await response.Content.ReadAsStringAsync();
                    if (!response.IsSuccessStatusCode)
                        failure = (int)response.StatusCode + " " + response.ReasonPhrase;
                }
            }
            catch (Exception e)
            {
                failure = e is TaskCanceledException ? "Timed out" : e.Message;
            }
            done = true;
        }

        // One shared client per proxy value.
        static HttpClient Client(string proxy)
        {
            lock (clients)
            {
                string key = proxy ?? "";
                HttpClient client;
                if (!clients.TryGetValue(key, out client))
                {
                    HttpClientHandler handler = new HttpClientHandler();
                    if (proxy != null)
                    {
                        handler.Proxy = new WebProxy(proxy);
                        handler.UseProxy = true;
                    }
                    else
                        handler.UseProxy = false;
                    client = new HttpClient(handler);
                    client.Timeout = TimeSpan.FromSeconds(10);
                    clients[key] = client;
                }
                return client;
            }
        }
    }
}
