/*
 * Runs web requests in two stages. AddWebRequest only appends a WebRequestData to a locked queue.
 * Update must be called repeatedly; each call turns the queued entries into WwwRequest objects and
 * then polls every active request. Each WwwRequest is subscribed to RequestDone for both success
 * and error, so it leaves the active list when it finishes or times out. Both lists are guarded by
 * locks, so requests can be added from any thread while polling happens on the thread that calls
 * Update.
 */
namespace Assets.Scripts.Utils.Network.Web
{
    using System.Collections.Generic;
    using System.Linq;

    public static class WebRequestManager
    {
        #region WwwRequest Methods

        private static readonly List<WebRequestData> WwwQueuedRequests = new List<WebRequestData>();
        private static readonly List<WwwRequest> WwwRequests = new List<WwwRequest>();

        public static void AddWebRequest(string url, string postData, int timeoutSeconds,
            EndWwwRequestHandler endWebRequestHandler)
        {
            lock (WwwQueuedRequests)
            {
                WwwQueuedRequests.Add(new WebRequestData(url, postData, timeoutSeconds, endWebRequestHandler));
            }
        }

        public static void AddWebRequest(string url, int timeoutSeconds, EndWwwRequestHandler endWebRequestHandler)
        {
            lock (WwwQueuedRequests)
            {
                WwwQueuedRequests.Add(new WebRequestData(url, timeoutSeconds, endWebRequestHandler));
            }
        }

        public static void Update()
        {
            // Queued requests are started before polling, so a request added before this call gets
            // its first CheckProgress in the same Update.
            AddQueuedRequests();
            UpdateRequests();
        }

        private static void AddQueuedRequests()
        {
            lock (WwwQueuedRequests)
            {
                if (WwwQueuedRequests.Count > 0)
                {
                    foreach (var webRequestData in WwwQueuedRequests)
                    {
                        lock (WwwRequests)
                        {
                            var wwwRequest = new WwwRequest(webRequestData);
                            // This handler is subscribed after the caller's handler, which the
                            // WwwRequest constructor adds. Multicast delegates run in subscription
                            // order, so the caller's callback runs before the request is removed
                            // from the list.
                            wwwRequest.OnRequestDone += RequestDone;
                            wwwRequest.OnRequestError += RequestDone;
                            WwwRequests.Add(wwwRequest);
                        }
                    }
                    WwwQueuedRequests.Clear();
                }
            }
        }

        private static void RequestDone(WwwRequest request, string result)
        {
            lock (WwwRequests)
            {
                WwwRequests.Remove(request);
            }
        }

        private static void UpdateRequests()
        {
            lock (WwwRequests)
            {
                if (WwwRequests.Count > 0)
                {
                    // The loop iterates a snapshot because CheckProgress can raise RequestDone,
                    // which removes the request from WwwRequests, and changing a list during a
                    // foreach over it throws. The lock in RequestDone is re-entered on the same
                    // thread, so it does not block here.
                    foreach (var wwwRequest in WwwRequests.ToArray())
                    {
                        wwwRequest.CheckProgress();
                    }
                }
            }
        }
        #endregion
    }
}
