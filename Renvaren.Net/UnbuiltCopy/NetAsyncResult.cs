using System.IO;
using System.Net;

namespace Renvaren.Net
{
	public delegate void NetAsyncCallback(NetAsyncResult ar);

	public class NetAsyncResult
	{
		// Sucess or Failure
		private bool _Succeeded;
		public bool Succeeded
		{
			get { return _Succeeded; }
			private set { _Succeeded = value; }
		}

		// Response stream with content
		// caution: response can be null even if this.Succeeded is true for some requests, as 'rename'
		private Stream _Stream;
		public Stream Stream
		{
			get { return _Stream; }
			private set { _Stream = value; }
		}

		// Text response from the server
		private string _Response;
		public string Response
		{
			get { return _Response; }
			private set { _Response = value; }
		}

		// File downloaded, valid for file-related requests
		private NetFile _File;
		public NetFile File
		{
			get { return _File; }
			internal set { _File = value; }
		}

		// User state from the request
		private object _State;
		public object State
		{
			get { return _State; }
			private set { _State = value; }
		}

		// Request object
		private HttpWebRequest _Request;
		public HttpWebRequest Request
		{
			get { return _Request; }
			private set { _Request = value; }
		}

		/// <summary>
		/// Stream, Response, State, Request and File are stored as given; any of them can be null.
		/// </summary>
		internal NetAsyncResult(bool succeeded, Stream stream, string response, object state, HttpWebRequest request, NetFile file)
		{
			this.Succeeded = succeeded;
			this.Stream = stream;
			this.Response = response;
			this.State = state;
			this.Request = request;
			this.File = file;
		}

		/// <summary>
		/// Makes a shallow copy: the Stream and Request objects are shared with ar, not duplicated.
		/// </summary>
		internal NetAsyncResult(NetAsyncResult ar)
		{
			this.Succeeded = ar.Succeeded;
			this.Stream = ar.Stream;
			this.Response = ar.Response;
			this.State = ar.State;
			this.Request = ar.Request;
			this.File = ar.File;
		}

	}

	/// <summary>
	/// Sent once for each file during a recursive transfer; clearing Continue in the callback stops
	/// the remaining files.
	/// </summary>
	public class PartialNetAsyncResult : NetAsyncResult
	{
		// Local path we are sending files to
		private string _LocalPath;
		public string LocalPath
		{
			get { return _LocalPath; }
			protected set { _LocalPath = value; }
		}

		// Use this to abort further operations
		private bool _Continue;
		public bool Continue
		{
			get { return _Continue; }
			set { _Continue = value; }
		}

		/// <summary>
		/// File is replaced by the item this result is about: the downloaded remote file, or the
		/// remote target folder for an upload.
		/// </summary>
		internal PartialNetAsyncResult(NetAsyncResult ar, NetFile file, string localPath) : base(ar)
		{
			this.File = file;
			this.LocalPath = localPath;
			// Continue starts equal to Succeeded, so a failed file stops the transfer unless the
			// callback sets Continue to true.
			this.Continue = ar.Succeeded;
		}
	}
}
