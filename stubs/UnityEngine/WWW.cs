// Part of the plain stand-in for the Unity engine (which can't be had here): web requests.
// Still plain: no request is sent; each one is done at once with an error, as when the server
// can't be reached.
namespace UnityEngine
{
    public class WWW
    {
        public WWW(string url)
        {
            this.url = url;
        }

        public WWW(string url, byte[] postData) : this(url)
        {
        }

        public string url { get; private set; }

        public bool isDone
        {
            get { return true; }
        }

        public string error
        {
            get { return "Could not resolve host"; }
        }

        public string text
        {
            get { return string.Empty; }
        }
    }
}
