/*
 * Carries the outcome of one asynchronous network operation to a NetAsyncCallback: success flag,
 * response stream, server or error text, caller state, request and file. PartialNetAsyncResult
 * reports one step of a recursive transfer and lets the callback stop the transfer by clearing
 * Continue.
 */
using System.IO;
using System.Net;

namespace Renvaren.Net
{
	public class NetAsyncResult
	{
		public bool Succeeded { get; private set; }
		public Stream Stream { get; private set; }
		public string Response { get; private set; }
		public NetFile File { get; internal set; }
		public object State { get; private set; }
		public HttpWebRequest Request { get; private set; }

		internal NetAsyncResult(bool succeeded, Stream stream, string response, object state, HttpWebRequest request, NetFile file)
		{
			Succeeded = succeeded;
			Stream = stream;
			Response = response;
			State = state;
			Request = request;
			File = file;
		}

		internal NetAsyncResult(NetAsyncResult ar)
		{
			Succeeded = ar.Succeeded;
			Stream = ar.Stream;
			Response = ar.Response;
			State = ar.State;
			Request = ar.Request;
			File = ar.File;
		}
	}

	public class PartialNetAsyncResult : NetAsyncResult
	{
		public string LocalPath { get; protected set; }
		public bool Continue { get; set; }

		internal PartialNetAsyncResult(NetAsyncResult ar, NetFile file, string localPath)
			: base(ar)
		{
			File = file;
			LocalPath = localPath;

			// A failed step stops the transfer unless the callback sets Continue back to true.
			Continue = ar.Succeeded;
		}
	}
}
