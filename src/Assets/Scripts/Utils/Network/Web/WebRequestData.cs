/*
 * Describes one web request to be queued: the target URL, an optional body, a timeout in seconds
 * and the callback to run when the request ends. WebRequestManager queues these objects, and
 * WwwRequest reads them when it is constructed.
 */
namespace Assets.Scripts.Utils.Network.Web
{
    public class WebRequestData
    {
        public WebRequestData(string url, int timeoutSeconds, EndWwwRequestHandler endWebRequestHandler)
        {
            Url = url;
            TimeoutSeconds = timeoutSeconds;
            EndWebRequestHandler = endWebRequestHandler;
        }

        /// <summary>
        /// A null or empty postData makes WwwRequest send a plain GET instead of a POST.
        /// </summary>
        public WebRequestData(string url, string postData, int timeoutSeconds, EndWwwRequestHandler endWebRequestHandler)
            : this(url, timeoutSeconds, endWebRequestHandler)
        {
            PostData = postData;
        }

        public EndWwwRequestHandler EndWebRequestHandler { get; private set; }
        public string PostData { get; private set; }
        public int TimeoutSeconds { get; private set; }
        public string Url { get; private set; }
    }
}
