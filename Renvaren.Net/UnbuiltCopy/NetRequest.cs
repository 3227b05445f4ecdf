/*
 * Holds the WebRequest behind a pending operation so callers can cancel it through Abort, which
 * subclasses may override.
 */
using System.Net;

namespace Renvaren.Net
{
    public class NetRequest
    {
        private WebRequest _WebRequest;

        public WebRequest WebRequest
        {
            get { return _WebRequest; }
            protected set { _WebRequest = value; }
        }

        /// <summary>
        /// The request may be null; Abort then does nothing.
        /// </summary>
        internal NetRequest(WebRequest request)
        {
            WebRequest = request;
        }

        public virtual void Abort()
        {
            if (WebRequest != null) WebRequest.Abort();
        }
    }
}
