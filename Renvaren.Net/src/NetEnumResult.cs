/*
 * Abstract cursor over a folder listing; callers pull entries with GetNextFile until it returns
 * null.
 */
using System;

namespace Renvaren.Net
{
	public abstract class NetEnumResult
	{
		public string Folder { get; protected set; }
		public Exception Exception { get; protected set; }
		public object State { get; protected set; }

		public NetEnumResult(string path, Exception e, object state)
		{
			Folder = path;
			Exception = e;
			State = state;

			Reset();
		}

		public abstract NetFile GetNextFile();
		public abstract void Reset();
	}
}
