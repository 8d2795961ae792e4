using System;
using System.IO;
using System.Net;
using System.Text;
using System.Threading;

namespace GameServer
{
    /// <summary>
    /// Stands in for the game's web server: answers the calls the game makes through the engine's
    /// WWW, by the handler named last in the path (the host the game's code names is never asked).
    /// </summary>
    /// <remarks>
    /// LastVersion.ashx (the version ping) answers SUCCESS; UpdateProfile.ashx?id=ID&amp;device=NAME
    /// keeps the posted profile xml for that device id and answers SUCCESS; GetProfile.ashx?id=ID
    /// gives it back, or nothing; GetTopScores.ashx?top=N&amp;order=K gives the stored pilots' score
    /// rows and GetTopScores.ashx?id=ID&amp;name=NAME&amp;order=K the asker's own row (ProfileStore);
    /// FacebookCreditsCallback.aspx answers that the order is not paid.
    /// </remarks>
    public sealed class WebServer
    {
        private const string Kept = "SUCCESS";

        private const string NotKept = "FAILED";

        private const string NotPaid = "The order is not paid.";

        private readonly HttpListener listener = new HttpListener();

        private readonly ProfileStore profiles = new ProfileStore();

        public WebServer(int port)
        {
            Address = "http://127.0.0.1:" + port + "/";
            listener.Prefixes.Add(Address);
        }

        public string Address { get; private set; }

        public void Start()
        {
            listener.Start();
            var serving = new Thread(Serve);
            serving.IsBackground = true;
            serving.Start();
        }

        private void Serve()
        {
            while (listener.IsListening)
            {
                HttpListenerContext context = listener.GetContext();
                try
                {
                    Answer(context);
                }
                catch (Exception exception)
                {
                    Console.WriteLine("request failed: " + exception.Message);
                    context.Response.Abort();
                }
            }
        }

        private void Answer(HttpListenerContext context)
        {
            HttpListenerRequest request = context.Request;
            string body;
            using (var reader = new StreamReader(request.InputStream, Encoding.UTF8))
            {
                body = reader.ReadToEnd();
            }

            string id = request.QueryString["id"] ?? string.Empty;
            string handler = request.Url.Segments[request.Url.Segments.Length - 1].ToLowerInvariant();
            int status = 200;
            string answer;
            switch (handler)
            {
                case "lastversion.ashx":
                    answer = Kept;
                    break;
                case "updateprofile.ashx":
                    answer = profiles.Store(id, request.QueryString["device"] ?? string.Empty, body) ? Kept : NotKept;
                    break;
                case "getprofile.ashx":
                    answer = profiles.Get(id);
                    break;
                case "gettopscores.ashx":
                    int order;
                    int top;
                    if (!int.TryParse(request.QueryString["order"], out order) || !ProfileStore.IsOrder(order))
                    {
                        status = 400;
                        answer = "unknown order";
                    }
                    else if (int.TryParse(request.QueryString["top"], out top))
                    {
                        answer = profiles.TopScores(order, top);
                    }
                    else
                    {
                        answer = profiles.OwnScore(id, request.QueryString["name"] ?? string.Empty, order);
                    }
                    break;
                case "facebookcreditscallback.aspx":
                    answer = NotPaid;
                    break;
                default:
                    status = 404;
                    answer = "no such handler";
                    break;
            }

            Console.WriteLine(request.HttpMethod + " " + request.Url.PathAndQuery + " -> " + status);
            byte[] bytes = Encoding.UTF8.GetBytes(answer);
            context.Response.StatusCode = status;
            context.Response.ContentType = "text/plain; charset=utf-8";
            context.Response.ContentLength64 = bytes.Length;
            context.Response.OutputStream.Write(bytes, 0, bytes.Length);
            context.Response.Close();
        }
    }
}
