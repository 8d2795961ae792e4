// Part of the plain stand-in for the Unity engine (which can't be had here): web requests. Each WWW
// does a real HTTP GET, or a POST of its body, to the game's web server stand-in (stubs/GameServer),
// whose base address the GAME_WEB_SERVER setting names (default http://127.0.0.1:8095): the request
// keeps the path, query and body the game built, and the host the game's code names is never asked.
// The request runs in the background; isDone turns true once it has ended. As in Unity, a server
// that can't be reached or an error status gives `error`, and `text` is the answer's body.
using System;
using System.Net.Http;
using System.Threading;
using System.Threading.Tasks;
using UnityEngine.Hosting;

namespace UnityEngine
{
    public class WWW
    {
        private const string DefaultServer = "http://127.0.0.1:8095";

        private static readonly HttpClient Client = new HttpClient();

        private volatile bool done;

        private string errorText;

        private string body = string.Empty;

        public WWW(string url) : this(url, null)
        {
        }

        public WWW(string url, byte[] postData)
        {
            this.url = url;
            var request = new HttpRequestMessage(postData == null ? HttpMethod.Get : HttpMethod.Post, ServerAddress(url));
            if (postData != null)
            {
                request.Content = new ByteArrayContent(postData);
            }
            WebTraffic.Started();
            Task.Run(delegate { Send(request); });
        }

        public string url { get; private set; }

        public bool isDone
        {
            get { return done; }
        }

        public string error
        {
            get { return done ? errorText : null; }
        }

        public string text
        {
            get { return done ? body : string.Empty; }
        }

        /// <summary>The address on the web server stand-in: its base address, with the url's path and query.</summary>
        private static string ServerAddress(string url)
        {
            string server = Environment.GetEnvironmentVariable("GAME_WEB_SERVER");
            return (string.IsNullOrEmpty(server) ? DefaultServer : server).TrimEnd('/') + new Uri(url).PathAndQuery;
        }

        private void Send(HttpRequestMessage request)
        {
            try
            {
                using (HttpResponseMessage response = Client.Send(request))
                {
                    body = response.Content.ReadAsStringAsync().Result;
                    if (!response.IsSuccessStatusCode)
                    {
                        errorText = (int) response.StatusCode + " " + response.ReasonPhrase;
                    }
                }
            }
            catch (Exception exception)
            {
                errorText = exception.GetBaseException().Message;
            }
            done = true;
            WebTraffic.Ended();
        }
    }
}

namespace UnityEngine.Hosting
{
    /// <summary>
    /// The web requests in flight. A run whose frames are not paced to real time waits for them
    /// between frames, so that a request takes no more of the game's time than it would paced.
    /// </summary>
    public static class WebTraffic
    {
        private static int inFlight;

        private static readonly object Gate = new object();

        /// <summary>Waits until no request is in flight, or the time given is up.</summary>
        public static void WaitForReplies(TimeSpan most)
        {
            var until = DateTime.UtcNow + most;
            lock (Gate)
            {
                var left = until - DateTime.UtcNow;
                while (inFlight > 0 && left > TimeSpan.Zero)
                {
                    Monitor.Wait(Gate, left);
                    left = until - DateTime.UtcNow;
                }
            }
        }

        internal static void Started()
        {
            lock (Gate)
            {
                inFlight++;
            }
        }

        internal static void Ended()
        {
            lock (Gate)
            {
                inFlight--;
                Monitor.PulseAll(Gate);
            }
        }
    }
}
