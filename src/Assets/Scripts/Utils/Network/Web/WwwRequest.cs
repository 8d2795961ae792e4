/*
 * Wraps one Unity WWW download and turns it into a callback by polling. Each CheckProgress call
 * adds the frame's delta time to an elapsed counter. Once the WWW reports done, it raises
 * OnRequestDone with the response text, or OnRequestError with the error or exception message. If
 * the elapsed time passes the timeout before completion, the WWW is dropped and OnRequestError
 * receives a timeout message. After either outcome, www is null and finished is set, which
 * releases a blocked WaitResult.
 */
namespace Assets.Scripts.Utils.Network.Web
{
    using System;
    using System.Text;
    using System.Threading;

    using UnityEngine;

    public class WwwRequest
    {
        #region Constants

        private const int DefaultTimeout = 10;

        #endregion

        #region Fields

        /// <summary>
        /// Measured in seconds and compared against requestTime, which accumulates Time.deltaTime.
        /// </summary>
        private readonly int timeout = DefaultTimeout;
        private float requestTime;
        private volatile string result = string.Empty;
        private volatile bool finished;
        private WWW www;

        /// <summary>
        /// The events start with empty handlers, so raising them never needs a null check, even
        /// when nothing else subscribed.
        /// </summary>
        public event EndWwwRequestHandler OnRequestDone = (o, s) => { };

        public event EndWwwRequestHandler OnRequestError = (o, s) => { };

        #endregion

        #region Constructors and Destructors

        public WwwRequest(WebRequestData webRequestData)
        {
            result = string.Empty;
            // The value is taken without a check. With zero or a negative timeout, the first
            // CheckProgress that finds the request not done reports a timeout.
            timeout = webRequestData.TimeoutSeconds;
            // The same handler is added to both events, so the caller can tell success from
            // failure only by the string it receives.
            if (webRequestData.EndWebRequestHandler != null)
            {
                OnRequestDone += webRequestData.EndWebRequestHandler;
                OnRequestError += webRequestData.EndWebRequestHandler;
            }
            www = string.IsNullOrEmpty(webRequestData.PostData)
                      ? new WWW(webRequestData.Url)
                      : new WWW(webRequestData.Url, Encoding.UTF8.GetBytes(webRequestData.PostData));
        }

        public WwwRequest(string url, int timeout = DefaultTimeout)
        {
            result = string.Empty;
            this.timeout = timeout;
            www = new WWW(url);
        }

        public WwwRequest(string url, byte[] postData, int timeout = DefaultTimeout)
        {
            result = string.Empty;
            this.timeout = timeout;
            www = new WWW(url, postData);
        }

        #endregion

        #region Properties

        private bool IsDone
        { // Is WWW finished
            get
            {
                return www != null && www.isDone;
            }
        }

        #endregion

        #region Public Methods and Operators

        public void CheckProgress()
        {
            requestTime += Time.deltaTime;
            if (IsDone)
            {
                try
                {
                    // WWW reports failure through a non-empty error string rather than by
                    // throwing.
                    if (string.IsNullOrEmpty(www.error))
                    {
                        result = www.text;
                        OnRequestDone(this, result);
                    }
                    else
                    {
                        result = www.error;
                        OnRequestError(this, result);
                    }
                }
                catch (Exception exception)
                {
                    result = exception.GetBaseException().Message;
                    OnRequestError(this, result);
                }
                finally
                {
                    // Clearing www makes IsDone false, so a later call cannot enter this branch
                    // and raise the completion events again.
                    www = null;
                    finished = true;
                }
            }
            else if (requestTime > timeout)
            {
                // Reached only while the request is not done, so a response that completes on the
                // same call takes precedence over the timeout. Example: with a timeout of 10 and
                // frames of 0.5 s, the 21st unfinished call gives 10.5 > 10 and reports the
                // timeout.
                www = null;
                result = "Web request timeout.";
                finished = true;
                OnRequestError(this, result);
            }
        }

        public string WaitResult()
        {
            // Only CheckProgress sets result, so this must wait on a thread other than the one
            // polling. It waits until the request has finished, even with an empty response body.
            while (!finished)
            {
                // Checks every 100 ms. Because result and finished are volatile, the writes made
                // by the polling thread are seen here.
                Thread.Sleep(100);
            }

            return result;
        }

        #endregion
    }
}
