/*
 * Sends WebDAV requests over HttpWebRequest to one server under the base path taken from the URL
 * given at construction. Each Begin method starts an asynchronous request and immediately returns
 * a NetRequest wrapping it, while the outcome arrives later through a callback on the thread that
 * completes the request. Listings parse the PROPFIND reply into EnumFolderRoot. MKCOL, DELETE,
 * MOVE and the final step of PUT share BeginSimpleRequest, which turns the status and body into a
 * NetAsyncResult. Failures inside the asynchronous parts are caught and reported as failed results
 * carrying an exception message or the server's reply text.
 */
using System;
using System.Text;
using System.IO;
using System.Net;
using System.Xml;
using System.Xml.Serialization;

namespace Renvaren.Net
{
    public class WebDavClient 
    {
        #region Properties
        string _Login;
        string _Password;
        string _RemotePathPrefix;

        /// <summary>
        /// Applies to every HttpWebRequest in the process: requests with bodies, such as PUT, send
        /// their data without first waiting for a 100 Continue reply.
        /// </summary>
        static WebDavClient() 
        {
            System.Net.ServicePointManager.Expect100Continue = false;
        }

        /// <summary>
        /// The URL must be absolute, or the Uri constructor throws. Its path becomes the prefix of
        /// every remote path, and Authority keeps any port. Credentials are kept only when both
        /// login and password are non-null; otherwise requests carry none.
        /// </summary>
        public WebDavClient(string url, string login, string password) 
        {
            Uri uri = new Uri(url, UriKind.Absolute);
            Scheme = uri.Scheme;
            Server = uri.Authority;
            _RemotePathPrefix = uri.AbsolutePath;

            if (login != null && password != null)
            {
                _Login = login;
                _Password = password;
            }
        }

        string _Scheme;
        /// <summary>Gets the scheme of the server (e.g. http[s]://).</summary>
        public string Scheme { 
            get 
            { 
                return _Scheme; 
            }
            private set 
            { 
                _Scheme = value; 
            }
        }

        string _Server;
        /// <summary>Gets the server name (e.g. server.example).</summary>
        public string Server 
        {
            get
            {
                return _Server;
            }
            private set
            {
                _Server = value;
            }
        }

        /// <summary>
        /// Joins the prefix and the path with exactly one slash. For example, "/dav" with "x" gives
        /// "/dav/x", "/dav/" with "/x" gives "/dav/x", and "/" with "/x" gives "/x".
        /// </summary>
        string MakeFullRemotePath(string remotePath)
        {
            string rp = _RemotePathPrefix;
            if (!rp.EndsWith("/") && !remotePath.StartsWith("/"))
                rp += "/";
            else if (rp.EndsWith("/") && remotePath.StartsWith("/"))
                rp = rp.TrimEnd("/".ToCharArray());
            rp += remotePath;
            return rp;
        }

        /// <summary>Returns the full URL of the file object</summary>
        /// <param name="remotePath">The path to be converted to an URL. If this prefix is not empty, it is kept in return value.</param>
        /// <returns>Return value.</returns>
        public string MakeFullURL(string remotePath)
        {
            // A path that already starts with the prefix is not prefixed again. With the prefix
            // "/", every absolute path is taken as it is. Escaping leaves '#' and '?' alone, so
            // they are replaced by hand to keep them part of the path: "a#1" becomes "a%231".
            string s = remotePath.StartsWith(_RemotePathPrefix) ? remotePath : MakeFullRemotePath(remotePath);
            return Uri.EscapeUriString(Scheme + "://" + Server + s).Replace("#", "%23").Replace("?", "%3F");
        }
        #endregion

        #region Web access
        /// <summary>
        /// Every request goes through here, so the prefix, the trailing slash for folders, the
        /// credentials and the no-cache header are applied in one place.
        /// </summary>
        private HttpWebRequest CreateDavRequest(string remotePath, bool isFolder)
        {
            string path = MakeFullRemotePath(remotePath);
            if (isFolder && !path.EndsWith("/"))
                path += "/";

            // Only '#' and '?' are escaped by hand, because otherwise they would start a fragment
            // or a query. The Uri constructor escapes the other characters.
            Uri uri = new Uri(Scheme + "://" + Server + path.Replace("#", "%23").Replace("?", "%3F"), UriKind.Absolute);
            HttpWebRequest wr = (HttpWebRequest)WebRequest.Create(uri);
            wr.KeepAlive = true;
            // With PreAuthenticate, once a request has authenticated, later requests to the same
            // URI send credentials up front, saving a challenge round trip.
            wr.PreAuthenticate = true;

            wr.Headers.Add("Pragma", "no-cache");
            if (_Login != null && _Password != null)
            {
                wr.Credentials = new NetworkCredential(_Login, _Password);
            }
            return wr;
        }
        #endregion

        #region Folder
        /// <summary>
        /// Accepts either a WebDavFile, which then becomes the parent of the listed entries, or a
        /// plain path string, which leaves the parent null; any other type throws at once, before a
        /// request is made.
        /// </summary>
        public NetRequest BeginEnumFolder(object remoteFolderObj, NetEnumCallback callback, object state)
        {
            string remoteFolder;
            WebDavFile parent = null;

            if (remoteFolderObj is WebDavFile)
            {
                parent = remoteFolderObj as WebDavFile;
                remoteFolder = parent.FullPath;
            }
            else if (remoteFolderObj is string) remoteFolder = remoteFolderObj as string;
            else throw new ArgumentException("Invalid remoteFolderObj parameter. It must be either WebDavFile object or the full path string.");

            HttpWebRequest req = CreateDavRequest(remoteFolder, true);
            req.Method = "PROPFIND";
            req.ContentType = req.Accept = "text/xml";
            req.Headers["charset"] = "utf-8";
            // Depth 1 asks for the folder plus its direct children only. The enumerator expects
            // exactly that: the folder at index 0, then one entry per child.
            req.Headers["Depth"] = "1";

            req.BeginGetResponse((ar) =>
            {
                EnumFolderRoot root = null;
                Exception exception = null;
                try 
                {
                    using (WebResponse resp = req.EndGetResponse(ar))
                    using (Stream respStream = resp.GetResponseStream())
                    {
                        XmlSerializer xserializer = new XmlSerializer(typeof(EnumFolderRoot));
                        XmlReaderSettings settings = new XmlReaderSettings();
                        // With no resolver, the reader fetches no external resources named in the
                        // reply.
                        settings.XmlResolver = null;
                        using (XmlReader reader = XmlReader.Create(respStream, settings))
                            root = (EnumFolderRoot)xserializer.Deserialize(reader); 
                    }
                }
                catch (Exception exc) { exception = exc; }

                // The callback gets a result even on failure. root is then null and exception
                // holds the cause, which WebDavEnumResult throws on the first GetNextFile call.
                if (callback != null)
                    callback(new WebDavEnumResult(parent, remoteFolder, root, exception, ar.AsyncState));
            }, state);

            return new NetRequest(req);
        }
        #endregion

        #region File
        public NetRequest BeginDownload(string remotePath, NetAsyncCallback callback, object state)
        {
            HttpWebRequest req = CreateDavRequest(remotePath, false);
            req.Method = "GET";

            // A successful download passes the live response stream to the callback; it is
            // disposed as soon as the callback returns.
            req.BeginGetResponse((ar) =>
                {
                    try
                    {
                        using (WebResponse resp = req.EndGetResponse(ar))
                        using (Stream s = resp.GetResponseStream())
                            if (callback != null) callback(new NetAsyncResult(true, s, String.Empty, ar.AsyncState));
                    }
                    catch (WebException exc)
                    {
                        if (callback != null)
                            callback(new NetAsyncResult(false, null, GetWebExeptionText(exc), ar.AsyncState));
                    }
                    catch (Exception exc)
                    {
                        if (callback != null)
                            callback(new NetAsyncResult(false, null, exc.Message, ar.AsyncState));
                    }
                }, state);

            return new NetRequest(req);
        }

        /// <summary>
        /// Chains three steps: open the PUT body stream, copy the caller's stream into it in 8 KB
        /// blocks, and close it, then read the response through BeginSimpleRequest. The caller's
        /// stream is read from its current position and is not closed here.
        /// </summary>
        public NetRequest BeginUpload(Stream stream, string remotePath, NetAsyncCallback callback, object state)
        {
            return BeginGetUploadStream(remotePath, (ar) =>
                {
                    try
                    {
                        // A failed open yields Stream.Null, and that result is passed straight to
                        // the caller's callback.
                        if (ar.Stream != null && ar.Stream != Stream.Null)
                        {
                            byte[] buffer = new byte[8 * 1024];
                            int read;
                            while ((read = stream.Read(buffer, 0, buffer.Length)) > 0)
                                ar.Stream.Write(buffer, 0, read);
                            // Closing the body stream finishes the request body, and it must
                            // happen before the response is requested.
                            ar.Stream.Close();
                            // Request is set only on the success result that BeginGetUploadStream
                            // builds, so the response is read only when the body was written.
                            if (ar.Request != null)
                                BeginSimpleRequest(ar.Request, callback, state);
                        }
                        else if (callback != null)
                            callback(ar);
                    }
                    catch (Exception exc)
                    {
                        if (callback != null)
                            callback(new NetAsyncResult(false, Stream.Null, exc.Message, state));
                    }
                }, state);
        }

        /// <summary>
        /// Hands the callback the open request body stream, which is disposed when the callback
        /// returns. Writing must therefore finish inside the callback, and the request object in
        /// the result is what lets the caller fetch the response afterwards.
        /// </summary>
        public NetRequest BeginGetUploadStream(string remotePath, NetAsyncCallback callback, object state)
        {
            HttpWebRequest req = CreateDavRequest(remotePath, false);
            req.Method = "PUT";
            req.ContentType = "application/octet-stream";
            req.KeepAlive = true;
            // With buffering on, the body is collected in memory before it is sent, so its length
            // is known when the request goes out.
            req.AllowWriteStreamBuffering = true;

            req.BeginGetRequestStream((ar) =>
            {
                try
                {
                    using (Stream s = req.EndGetRequestStream(ar))
                        if (callback != null) callback(new NetAsyncResult(true, s, String.Empty, ar.AsyncState, req));
                }
                catch (Exception exc)
                {
                    if (callback != null)
                        callback(new NetAsyncResult(false, Stream.Null, exc.Message, ar.AsyncState));
                }
            }, state);

            return new NetRequest(req);
        }
        #endregion

        #region Folder/File operations
        public NetRequest BeginCreateDirectory(string remotePath, NetAsyncCallback callback, object state)
        {
            // MKCOL is sent to the folder form of the path, with a trailing slash.
            HttpWebRequest req = CreateDavRequest(remotePath, true);
            req.Method = "MKCOL";
            
            BeginSimpleRequest(req, callback, state);

            return new NetRequest(req);
        }

        public NetRequest BeginDeleteFile(string remotePath, NetAsyncCallback callback, object state)
        {
            HttpWebRequest req = CreateDavRequest(remotePath, false);
            req.Method = "DELETE";
            
            BeginSimpleRequest(req, callback, state);

            return new NetRequest(req);
        }

        public NetRequest BeginDeleteFolder(string remotePath, NetAsyncCallback callback, object state)
        {
            HttpWebRequest req = CreateDavRequest(remotePath, true);
            // The folder variant differs from BeginDeleteFile only in the trailing slash on the
            // request URL.
            req.Method = "DELETE";
            
            BeginSimpleRequest(req, callback, state);

            return new NetRequest(req);
        }

        public NetRequest BeginMoveFile(string remotePath, string newPath, bool overwrite, NetAsyncCallback callback, object state)
        {
            HttpWebRequest req = CreateDavRequest(remotePath, false);
            req.Method = "MOVE";
            // The Overwrite header allows replacing an existing destination with T and forbids it
            // with F.
            req.Headers["Overwrite"] = overwrite ? "T" : "F";
            // Destination must be a full URL, so it goes through the same prefixing and escaping
            // as request paths.
            req.Headers["Destination"] = MakeFullURL(newPath);

            BeginSimpleRequest(req, callback, state);

            return new NetRequest(req);
        }

        public NetRequest BeginRenameFile(string remotePath, string newName, bool overwrite, NetAsyncCallback callback, object state)
        {
            string newPath;
            // For a folder path with a trailing slash, the search starts before that slash. For
            // example, "/a/b.txt" renamed to "c.txt" gives "/a/c.txt", "/a/b/" renamed to "c/"
            // gives "/a/c/", and a path with no slash is replaced by newName alone.
            int lastIndex = remotePath.EndsWith("/") ? remotePath.LastIndexOf('/', remotePath.Length - 2) : remotePath.LastIndexOf('/');
            if (lastIndex >= 0) 
                newPath = remotePath.Substring(0, lastIndex + 1) + newName;
            else 
                newPath = newName;

            return BeginMoveFile(remotePath, newPath, overwrite, callback, state);
        }

        /// <summary>
        /// Shared completion for requests whose only output is success plus a message. Exactly one
        /// callback call reports the status together with the reply text or the error text.
        /// </summary>
        private void BeginSimpleRequest(HttpWebRequest req, NetAsyncCallback callback, object state)
        {
            req.BeginGetResponse((ar) =>
            {
                string s = null;
                try
                {
                    using (WebResponse resp = req.EndGetResponse(ar))
                    {
                        long l = resp.ContentLength;
                        // An unknown or empty length falls back to an 8 KB buffer. A single Read
                        // fills it, so only the first block the stream returns becomes the
                        // message.
                        if (l <= 0) l = 8 * 1024;

                        using (Stream stream = resp.GetResponseStream())
                        {
                            byte[] buffer = new byte[l];
                            int read;
                            if ((read = stream.Read(buffer, 0, buffer.Length)) >= 0)
                            {
                                s = read > 0 ? Encoding.UTF8.GetString(buffer, 0, read) : String.Empty;
                                // 207 Multi-Status reports members that a DELETE or MOVE of a folder failed on.
                                int status = (int)((HttpWebResponse)resp).StatusCode;
                                // Other 2xx statuses count as success. Non-2xx statuses normally
                                // arrive as a WebException in the catch below rather than here.
                                bool ok = status >= 200 && status < 300 && status != 207;
                                if (callback != null)
                                    callback(new NetAsyncResult(ok, null, s, ar.AsyncState));
                                return;
                            }
                        }
                    }
                }
                catch (WebException webExc)
                {
                    s = GetWebExeptionText(webExc);
                }
                catch (Exception exc)
                {
                    s = exc.Message;
                }
                if (callback != null)
                    callback(new NetAsyncResult(false, null, s, ar.AsyncState));
            }, state);
        }

        /// <summary>
        /// Builds a readable error message. Without a response it is just the status name. A reply
        /// body longer than 8 characters is taken as the message; otherwise the status and the
        /// response headers are reported.
        /// </summary>
        private string GetWebExeptionText(WebException we)
        {
            if (we.Response == null)
                return we.Status.ToString();
            try
            {
                using (Stream s = we.Response.GetResponseStream())
                {
                    StreamReader sr = new StreamReader(s);
                    string text = sr.ReadToEnd();
                    if (text.Length > 8)
                        return text;
                }
            }
            catch { } // we don't want an exception handler throw an exception...
            return we.Status.ToString() + "\r\n\r\nHeaders:\r\n" + we.Response.Headers.ToString();
        }
        #endregion
    }
}
