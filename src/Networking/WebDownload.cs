/*
 * WebClient subclass that sets a per-request timeout and a shared cookie container. GetWebRequest
 * runs for each request the client creates; it copies Timeout onto the request and attaches the
 * cookies only to HTTP requests.
 */
using System;
using System.Net;

namespace Lorvalor.Client.Common.Shared.Networking {
    class WebDownload : WebClient {
        private readonly CookieContainer _cookieContainer;
        /// <summary>
        /// Time in milliseconds
        /// </summary>
        public int Timeout { get; set; }

        /// <summary>
        /// The 60000 ms default applies unless the caller overwrites Timeout, as FileDownloader
        /// does.
        /// </summary>
        public WebDownload(CookieContainer cookieContainer) : this(60000, cookieContainer) {}

        public WebDownload(int timeout, CookieContainer cookieContainer) {
            _cookieContainer = cookieContainer;
            Timeout = timeout;
        }

        protected override WebRequest GetWebRequest(Uri address) {
            var lWebRequest = base.GetWebRequest(address);
            if (lWebRequest != null) lWebRequest.Timeout = Timeout;
            var req = lWebRequest as HttpWebRequest;
            // Sharing the container lets cookies from earlier responses accompany later requests.
            if (req != null) req.CookieContainer = _cookieContainer;
            return lWebRequest;
        }
    }
}
