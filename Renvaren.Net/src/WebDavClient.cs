using System;
using System.Linq;
using System.Net;
using System.IO;
using System.Xml.Serialization;
using System.Text;

namespace Renvaren.Net
{
	class DebugTrace
	{
		public static void WriteLine(string s)
		{
		}

	}

	/// <summary>
	/// A WebDav client.
	/// </summary>
	public class WebDavClient
	{
		string _Login, _Password;
		string _RemotePathPrefix;

		static WebDavClient()
		{
			ServicePointManager.Expect100Continue = false;
		}

		/// <summary>
		/// Creates new WebDAV client using the provided full URL.
		/// </summary>
		/// <param name="url">A URL beginning with http:// or https://. For example, http://webdav.example/webdav/.</param>
		/// <param name="login">User name on the WebDAV server. You can use null if the server allows anonymous access.</param>
		/// <param name="password">Password for the user specified in <paramref name="login"/>. You can use null if the <paramref name="login"/> is null.</param>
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

		/// <summary>
		/// Protocol scheme for the WebDAV server (e.g. http://) .
		/// </summary>
		public string Scheme { get; private set; }

		/// <summary>
		/// Address of the WebDAV server.
		/// </summary>
		public string Server { get; private set; }

		private string MakeFullRemotePath(string remotePath)
		{
			string full = _RemotePathPrefix;

			if (!full.EndsWith("/") && !remotePath.StartsWith("/"))
			{
				full += "/";
			}
			else if (full.EndsWith("/") && remotePath.StartsWith("/"))
			{
				full = full.TrimEnd("/".ToCharArray());
			}
			full += remotePath;
			return full;
		}

		public string MakeFullURL(string remotePath)
		{
			string fullRemotePath = remotePath.StartsWith(_RemotePathPrefix) ? remotePath : MakeFullRemotePath(remotePath);
			return Uri.EscapeUriString(Scheme + "://" + Server + fullRemotePath).Replace("#", "%23").Replace("?", "%3F");
		}

		private HttpWebRequest CreateDavRequest(string remotePath, bool isFolder)
		{
			Uri uri;
			string fullRemotePath = MakeFullRemotePath(remotePath);

			// URIs ending with trailing slash are non-standard.
			//http://issues.apache.org/bugzilla/show_bug.cgi?id=5709
			//http://webdav.org/specs/rfc4918.html#id-consistency-and-well-formedness-constraint-compatibility-with-other-http-methods

			if (isFolder && !fullRemotePath.EndsWith("/"))
			{
				fullRemotePath += "/";
			}
			uri = new Uri(Scheme + "://" + Server + fullRemotePath.Replace("#", "%23").Replace("?", "%3F"), UriKind.Absolute);

			HttpWebRequest req = (HttpWebRequest)HttpWebRequest.Create(uri);
			req.KeepAlive = true;
			req.PreAuthenticate = true;
			req.Headers.Add("Pragma", "no-cache");

			if (_Login != null && _Password != null)
			{
				req.Credentials = new NetworkCredential(_Login, _Password);
			}
			return req;
		}


		/// <summary>
		/// Starts to enum the specified remote folder. The callback is called upon the getting reply XML from the server
		/// or when there is a problem (the enumeration can fail on the server side, it is not called <see cref="NetEnumResult.GetNextFile"/> method).
		/// </summary>
		/// <param name="remoteFolderObj">Must be either <see cref="WebDavFile"/> folder object or a full remote URL as string</param>
		/// <param name="callback">The callback to be called upon enum the XML reply.</param>
		/// <param name="state">The callback state to be provided as the <seealso cref="NetEnumResult.State"/> property</param>
		public NetRequest BeginEnumFolder(object remoteFolderObj, NetEnumCallback callback, object state)
		{
			string remoteFolder;
			WebDavFile parent = null;
			if (remoteFolderObj is WebDavFile)
			{
				parent = remoteFolderObj as WebDavFile;
				remoteFolder = parent.FullPath;
			}
			else if (remoteFolderObj is String)
			{
				remoteFolder = remoteFolderObj as String;
			}
			else
			{
				throw new ArgumentException("Invalid remoteFolderObj parameter. It must be either WebDavFile object or the full path string.");
			}

			HttpWebRequest req = CreateDavRequest(remoteFolder, true);
			req.Method = "PROPFIND";
			req.ContentType = req.Accept = "text/xml";
			req.Headers["charset"] = "utf-8";
			req.Headers["Depth"] = "1";

			req.BeginGetResponse
			(
				ar =>
				{
					EnumFolderRoot root = null;
					Exception err = null;
					try
					{
						using (var resp = req.EndGetResponse(ar))
						using (var s = resp.GetResponseStream())
						{
							XmlSerializer serializer = new XmlSerializer(typeof(EnumFolderRoot));
							root = (EnumFolderRoot)serializer.Deserialize(s);
						}
					}
					catch (Exception e)
					{
						err = e;
					}

					if (callback != null)
					{
						callback(new WebDavEnumResult(parent, remoteFolder, root, err, ar.AsyncState));
					}
				}, state
			);

			return new NetRequest(req);
		}

		/// <summary>
		/// Downloads the remote file. The callback receives the response stream.
		/// </summary>
		/// <param name="remotePath">The remote file path.</param>
		/// <param name="callback">The callback to be called upon result.</param>
		/// <param name="state">The callback state.</param>
		public NetRequest BeginDownload(string remotePath, NetAsyncCallback callback, object state)
		{
			HttpWebRequest req = CreateDavRequest(remotePath, false);
			req.Method = "GET";

			req.BeginGetResponse
			(
				ar =>
				{
					try
					{
						using (var resp = req.EndGetResponse(ar))
						using (var s = resp.GetResponseStream())
						{
							if (callback != null)
							{
								callback(new NetAsyncResult(true, s, String.Empty, ar.AsyncState, null, null));
							}
						}
					}
					catch (WebException e)
					{
						if (callback != null)
						{
							callback(new NetAsyncResult(false, null, GetWebExeptionText(e), ar.AsyncState, null, null));
						}
					}
					catch (Exception e)
					{
						if (callback != null)
						{
							callback(new NetAsyncResult(false, null, e.Message, ar.AsyncState, null, null));
						}
					}
				},
				state
			);

			return new NetRequest(req);
		}

		/// <summary>
		/// Uploads the content of the stream into the remote file.
		/// </summary>
		public NetRequest BeginUpload(System.IO.Stream stream, string remotePath, NetAsyncCallback callback, object state)
		{
			return BeginGetUploadStream(remotePath, ar =>
			{
				try
				{
					if (ar.Succeeded && ar.Stream != null)
					{
						byte[] buffer = new byte[8 * 1024];
						int i;
						while ((i = stream.Read(buffer, 0, buffer.Length)) > 0)
						{
							ar.Stream.Write(buffer, 0, i);
						}
						ar.Stream.Close();
						if (ar.Request != null)
						{
							BeginSimpleRequest(ar.Request, callback, state);
						}
					}
					else if (callback != null)
					{
						callback(ar);
					}
				}
				catch (Exception e)
				{
					if (callback != null)
					{
						callback(new NetAsyncResult(false, Stream.Null, e.Message, state, null, null));
					}
				}
			}, state);
		}

		/// <summary>
		/// Opens the request stream for uploading the remote file.
		/// </summary>
		/// <param name="remotePath">The remote file path.</param>
		/// <param name="callback">Imporatnt! The <see cref="NetAsyncResult.Request"/> property is initialized and must be used
		/// for the BeginWrite responce instead of using return value from the BeginWrite method call</param>
		/// <param name="state">The callback state.</param>
		public NetRequest BeginGetUploadStream(string remotePath, NetAsyncCallback callback, object state)
		{
			HttpWebRequest req = CreateDavRequest(remotePath, false);
			req.Method = "PUT";
			req.ContentType = "application/octet-stream";
			req.KeepAlive = true;
			req.AllowWriteStreamBuffering = true;

			req.BeginGetRequestStream
			(
				ar =>
				{
					try
					{
						using (var s = req.EndGetRequestStream(ar))
						{
							if (callback != null)
							{
								callback(new NetAsyncResult(true, s, String.Empty, ar.AsyncState, req, null));
							}
						}
					}
					catch (Exception e)
					{
						if (callback != null)
						{
							callback(new NetAsyncResult(false, Stream.Null, e.Message, ar.AsyncState, null, null));
						}
					}
				},
				state
			);

			return new NetRequest(req);
		}

		/// <summary>
		/// Creates the remote folder.
		/// </summary>		
		/// <param name="remotePath">The remote folder path.</param>
		/// <param name="callback">The callback to be called upon result.</param>
		/// <param name="state">The callback state.</param>
		public NetRequest BeginCreateDirectory(string remotePath, NetAsyncCallback callback, object state)
		{
			HttpWebRequest req = CreateDavRequest(remotePath, true);
			req.Method = "MKCOL";
			BeginSimpleRequest(req, callback, state);
			return new NetRequest(req);
		}

		/// <summary>
		/// Deletes the remote file.
		/// </summary>
		/// <param name="remotePath">The remote file path.</param>
		/// <param name="callback">The callback to be called upon result.</param>
		/// <param name="state">The callback state.</param>
		public NetRequest BeginDeleteFile(string remotePath, NetAsyncCallback callback, object state)
		{
			HttpWebRequest req = CreateDavRequest(remotePath, false);
			req.Method = "DELETE";
			BeginSimpleRequest(req, callback, state);
			return new NetRequest(req);
		}

		/// <summary>
		/// Deletes the remote folder.
		/// </summary>
		/// <param name="remotePath">The remote folder path.</param>
		/// <param name="callback">The callback to be called upon result.</param>
		/// <param name="state">The callback state.</param>
		public NetRequest BeginDeleteFolder(string remotePath, NetAsyncCallback callback, object state)
		{
			HttpWebRequest req = CreateDavRequest(remotePath, true);
			req.Method = "DELETE";
			BeginSimpleRequest(req, callback, state);
			return new NetRequest(req);
		}

		public NetRequest BeginMoveFile(string remotePath, string newPath, bool overwrite, NetAsyncCallback callback, object state)
		{
			HttpWebRequest req = CreateDavRequest(remotePath, false);
			req.Method = "MOVE";
			req.Headers["Overwrite"] = overwrite ? "T" : "F";
			req.Headers["Destination"] = MakeFullURL(newPath);
			BeginSimpleRequest(req, callback, state);
			return new NetRequest(req);
		}


		public NetRequest BeginRenameFile(string remotePath, string newName, bool overwrite, NetAsyncCallback callback, object state)
		{
			string newPath;

			int slashPos = remotePath.EndsWith("/") ? remotePath.LastIndexOf('/', remotePath.Length - 2) : remotePath.LastIndexOf('/');
			if (slashPos >= 0)
			{
				newPath = remotePath.Substring(0, slashPos + 1) + newName;
			}
			else
			{
				newPath = newName;
			}

			return BeginMoveFile(remotePath, newPath, overwrite, callback, state);
		}

		private void BeginSimpleRequest(HttpWebRequest req, NetAsyncCallback callback, object state)
		{
			req.BeginGetResponse(ar =>
			{
				string msg = null;
				try
				{
					using (WebResponse resp = req.EndGetResponse(ar))
					{
						long expectedLen = resp.ContentLength;
						if (expectedLen <= 0)
						{
							expectedLen = 8 * 1024;
						}

						using (Stream s = resp.GetResponseStream())
						{
							byte[] buffer = new byte[expectedLen];
							int len = s.Read(buffer, 0, buffer.Length);
							if (len >= 0)
							{
								msg = String.Empty;
								if (len > 0)
								{
									msg = Encoding.UTF8.GetString(buffer, 0, len);
								}

								// 207 Multi-Status reports members that a DELETE or MOVE of a folder failed on.
								int status = (int)((HttpWebResponse)resp).StatusCode;
								bool succeeded = status >= 200 && status < 300 && status != 207;
								if (callback != null)
								{
									callback(new NetAsyncResult(succeeded, null, msg, ar.AsyncState, null, null));
								}
								return;
							}
						}
					}
				}
				catch (WebException we)
				{
					msg = GetWebExeptionText(we);
				}
				catch (Exception e)
				{
					msg = e.Message;
				}

				if (callback != null)
				{
					callback(new NetAsyncResult(false, null, msg, ar.AsyncState, null, null));
				}
			}, state);
		}

		private string GetWebExeptionText(WebException we)
		{
			if (we.Response == null)
			{
				return we.Status.ToString();
			}

			try
			{
				using (var exResponseStream = we.Response.GetResponseStream())
				{
					StreamReader exResponseStreamReader = new StreamReader(exResponseStream);
					string exResponseContent = exResponseStreamReader.ReadToEnd();
					if (exResponseContent.Length > 8)
					{
						return exResponseContent;
					}
				}
			}
			catch
			{
				// eat it
			}

			return we.Status.ToString() + "\r\n\r\nHeaders:\r\n" + we.Response.Headers.ToString();
		}

	}
}
