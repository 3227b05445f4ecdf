/*
 * Downloads a remote folder tree into a local directory, one request at a time. Each enumerated
 * folder puts its files in one queue and its subfolders, paired with their local target, in
 * another. Files are drained before the next folder is taken, so folders go breadth-first. Each
 * file reports a partial result, and a final result ends a run that was not stopped.
 */
using System;
using System.Collections.Generic;
using System.IO;

namespace Renvaren.Net
{
	public class RecursiveDownloadRequest : NetRequest
	{
		NetAsyncCallback	_AsyncCallback;
		object				_AsyncState;
		/// <summary>
		/// Set by Abort or by a caller clearing Continue; each step then quits, and no final result
		/// is sent.
		/// </summary>
		bool				_Aborted;

		/// <summary>
		/// Files of the folder just enumerated; all land in the same localPath before any folder is
		/// dequeued.
		/// </summary>
		Queue<NetFile>					_Files = new Queue<NetFile>();
		Queue<DownloadPair>				_Folders = new Queue<DownloadPair>();

		internal RecursiveDownloadRequest(NetFile netFile, string localPath, NetAsyncCallback asyncCallback, object asyncState) : base(null)
		{
			_Aborted = false;
			_AsyncCallback = asyncCallback;
			_AsyncState = asyncState;
			BeginDownload(netFile, localPath);
		}

		public override void Abort()
		{
			_Aborted = true;
			base.Abort();
		}

		void BeginDownload(NetFile folder, string localPath)
		{
			if (_Aborted)
				return;

			DebugTrace.WriteLine("RecursiveDownloadRequest.BeginDownload: " + folder.FullPath + "->" + localPath);
			if (!LocalFile.DirectoryExists(localPath))
				LocalFile.CreateDirectory(localPath);


			NetRequest nr = folder.StartEnum(delegate(NetEnumResult er)
			{
				this.WebRequest = null;
				if (_Aborted)
					return;

				DebugTrace.WriteLine("RecursiveDownloadRequest.BeginDownload - enum ready:" + (er.Exception != null? er.Exception.ToString():""));
				try {
					// Enumeration errors and bad names thrown from DownloadPair end the run with a
					// failure result.
					if (er.Exception != null)
						throw er.Exception;
					NetFile subFile;
					while ((subFile = er.GetNextFile()) != null)
					{
						if (subFile.IsDirectory)
							_Folders.Enqueue(new DownloadPair(subFile, localPath));
						else
							_Files.Enqueue(subFile);
					}
					DownloadNext(localPath);
				} catch (Exception ex)
				{
					if (_AsyncCallback != null)
						_AsyncCallback.Invoke(new NetAsyncResult(false, null, ex.Message, _AsyncState, null, null));
				}
			}, null);

			// Exposes the pending request so base.Abort can cancel it.
			base.WebRequest = nr.WebRequest;
		}

		void DownloadNext(string localPath)
		{
			if (_Aborted)
				return;

			try {
				if (_Files.Count > 0)
				{
					NetFile subFile = _Files.Dequeue();
					string filePath = CombineLocal(localPath, subFile.Name);
					DebugTrace.WriteLine("RecursiveDownloadRequest.DownloadNext: " + subFile.FullPath + "->" + filePath);
					NetRequest nr = subFile.Download(filePath, delegate(NetAsyncResult ar)
						{
							this.WebRequest = null;
							bool cont = ar.Succeeded;

							DebugTrace.WriteLine("RecursiveDownloadRequest.DownloadNext callback: " + cont);
							if (_AsyncCallback != null)
							{
								PartialNetAsyncResult pr = new PartialNetAsyncResult(ar, subFile, filePath);
								_AsyncCallback.Invoke(pr);
								// Continue starts as ar.Succeeded, so a failed file stops the run
								// unless the caller sets it true.
								cont = pr.Continue;
							}

							if (!cont)
								_Aborted = true;

							if (!_Aborted)
								DownloadNext(localPath);
						}, 
						_AsyncState);

					base.WebRequest = nr.WebRequest;
				} else
					if (_Folders.Count > 0)
				{
					DownloadPair dp = _Folders.Dequeue();
					BeginDownload(dp.Folder, dp.TargetPath);
				}
					else 
						if (_AsyncCallback != null)
						_AsyncCallback.Invoke(new NetAsyncResult(true, null, string.Empty, _AsyncState, null, null));
			} catch (Exception ex)
			{
				if (_AsyncCallback != null)
					_AsyncCallback.Invoke(new NetAsyncResult(false, null, ex.Message, _AsyncState, null, null));
			}
		}

		private static string CombineLocal(string localPath, string name)
		{
			// Keeps files inside localPath: "a/b", ".." or a rooted name throws ArgumentException,
			// which the callers' catch blocks report as a failure.
			if (name == null || name == ".." || name.IndexOf('\\') >= 0 || name.IndexOf('/') >= 0 || Path.IsPathRooted(name))
				throw new ArgumentException("Invalid file name: " + name);
			return Path.Combine(localPath, name);
		}

		private class DownloadPair
		{
			public NetFile Folder;
			public string TargetPath;

			public DownloadPair(NetFile folder, string localPath)
			{
				this.Folder = folder;
				this.TargetPath = CombineLocal(localPath, folder.Name);
			}
		}
	}
}
