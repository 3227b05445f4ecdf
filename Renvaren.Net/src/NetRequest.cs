/*
 * Wraps the request behind an asynchronous operation so it can be aborted, and drives recursive
 * folder transfers as a chain of single-file steps. RecursiveDownloadRequest enumerates a remote
 * folder, queues its files and subfolders, downloads the files one at a time, then moves on to the
 * next queued folder. RecursiveUploadRequest works the same way from a local folder, creating each
 * remote folder before filling it. Each step starts inside the previous step's callback,
 * WebRequest points at the request in flight so Abort can cancel it, and an _Aborted flag keeps
 * further steps from starting. The user callback receives a PartialNetAsyncResult per file and one
 * final result for the whole transfer.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.IO;

namespace Renvaren.Net
{
	/// <summary>
	/// Used to abort any active operation (enum remote folder, transfer files, etc.).
	/// </summary>
	public class NetRequest
	{
		/// <summary>
		/// Original FTP or HTTP request.
		/// </summary>
		public WebRequest WebRequest { get; protected set; }

		internal NetRequest(WebRequest request)
		{
			WebRequest = request;
		}

		/// <summary>
		/// Aborts the operation by using the <see cref="WebRequest"/> or its surrogate.
		/// </summary>
		public virtual void Abort()
		{
			if (WebRequest != null)
			{
				WebRequest.Abort();
			}
		}
	}


	/// <summary>
	/// The object returned from the <see cref="NetFile.Download(NetFile, string, NetAsyncCallback, object)"/> or
	/// <see cref="NetFile.Download(string, NetAsyncCallback, object)"/> methods where
	/// source file object is a folder.
	/// </summary>
	public class RecursiveDownloadRequest : NetRequest
	{
		NetAsyncCallback _AsyncCallback;
		object _AsyncState;
		Queue<NetFile> _Files = new Queue<NetFile>();
		Queue<DownloadPair> _Folders = new Queue<DownloadPair>();
		bool _Aborted;

		internal RecursiveDownloadRequest(NetFile netFile, string localPath, NetAsyncCallback asyncCallback, object asyncState)
			: base(null)
		{
			_Aborted = false;
			_AsyncCallback = asyncCallback;
			_AsyncState = asyncState;
			// The first step starts inside the constructor, so the enumeration is already running
			// by the time the caller holds this object.
			BeginDownload(netFile, localPath);
		}

		public override void Abort()
		{
			// The flag is set before aborting, so the aborted request's callback and any later
			// step see it and stop.
			_Aborted = true;
			base.Abort();
		}

		void BeginDownload(NetFile folder, string localPath)
		{
			if (_Aborted) return;

			DebugTrace.WriteLine("RecursiveDownloadRequest.BeginDownload: " + folder.FullPath + "->" + localPath);

			// create the target folder
			if (!LocalFile.DirectoryExists(localPath))
			{
				LocalFile.CreateDirectory(localPath);
			}

			// enum the folder
			var req = folder.StartEnum
			(
				er =>
				{
					// The enumeration has finished; clearing the reference keeps Abort from
					// touching a spent request.
					WebRequest = null;
					if (_Aborted) return;
					DebugTrace.WriteLine("RecursiveDownloadRequest.BeginDownload - enum ready:" + (er.Exception != null ? er.Exception.ToString() : ""));

					try
					{
						if (er.Exception != null) throw er.Exception;
						NetFile nf;
						while ((nf = er.GetNextFile()) != null)
						{
							if (nf.IsDirectory)
							{
								_Folders.Enqueue(new DownloadPair(nf, localPath));
							}
							else
							{
								_Files.Enqueue(nf);
							}
						}

						// Files are always drained before the next folder is dequeued, so every
						// queued file belongs to the folder whose localPath is passed here.
						DownloadNext(localPath);

					}
					catch (Exception e)
					{
						if (_AsyncCallback != null)
						{
							_AsyncCallback(new NetAsyncResult(false, null, e.Message, _AsyncState, null, null));
						}

					}
				}, null
			);

			WebRequest = req.WebRequest;
		}

		private void DownloadNext(string localPath)
		{
			if (_Aborted) return;

			try
			{
				if (_Files.Count > 0)
				{
					NetFile subFile = _Files.Dequeue();
					string filePath = CombineLocalPath(localPath, subFile.Name);
					DebugTrace.WriteLine("RecursiveDownloadRequest.DownloadNext: " + subFile.FullPath + "->" + filePath);

					var req = subFile.Download
					(
						filePath,
						ar =>
						{
							WebRequest = null;

							bool contin = ar.Succeeded;
							DebugTrace.WriteLine("RecursiveDownloadRequest.DownloadNext callback: " + contin);
							if (_AsyncCallback != null)
							{
								var patr = new PartialNetAsyncResult(ar, subFile, filePath);
								_AsyncCallback(patr);
								// The callback can set Continue to go on after a failed file or to
								// stop after a good one; without a callback, any failure stops the
								// transfer.
								contin = patr.Continue;
							}
							if (!contin)
							{
								_Aborted = true;
							}

							if (!_Aborted)
							{
								// The next file starts only from this completion callback, so
								// files transfer strictly one after another.
								DownloadNext(localPath);
							}
						},
						_AsyncState
					);
					WebRequest = req.WebRequest;

				}
				else if (_Folders.Count > 0)
				{
					DownloadPair folderPair = _Folders.Dequeue();

					// Enumerating the next folder appends its contents to the queues, which gives
					// breadth-first order across the tree.
					BeginDownload(folderPair.Folder, folderPair.TargetPath);

				}
				else if (_AsyncCallback != null)
				{
					// Both queues are empty: one final success result covers the whole transfer.
					_AsyncCallback(new NetAsyncResult(true, null, String.Empty, _AsyncState, null, null));
				}
			}
			catch (Exception e)
			{
				if (_AsyncCallback != null)
				{
					_AsyncCallback(new NetAsyncResult(false, null, e.Message, _AsyncState, null, null));
				}
			}
		}

		private static string CombineLocalPath(string localPath, string name)
		{
			string n = (name ?? String.Empty).TrimEnd('/', '\\');
			// Trailing slashes, which WebDAV folder names can carry, are trimmed before checking;
			// rooted names, names containing / or \ or :, and . or .. are refused, so every item
			// lands directly inside localPath. Example: sub/ passes, while ../x and C:x throw.
			if (Path.IsPathRooted(n) || n.IndexOfAny(new[] { '/', '\\', ':' }) >= 0 || n == "." || n == "..")
			{
				throw new IOException("Invalid file name: " + name);
			}
			return Path.Combine(localPath, name ?? String.Empty);
		}

		class DownloadPair
		{
			public NetFile Folder;
			public string TargetPath;

			public DownloadPair(NetFile folder, string localPath)
			{
				Folder = folder;
				// An unusable remote folder name throws here, inside the enumeration callback,
				// which ends the whole download with a failure result.
				TargetPath = CombineLocalPath(localPath, folder.Name);
			}
		}
	}


	/// <summary>
	/// The object returned from the <see cref="NetFile.Upload(string, NetAsyncCallback, object)"/> method
	/// where the local source is a folder.
	/// </summary>
	public class RecursiveUploadRequest : NetRequest
	{
		NetAsyncCallback _AsyncCallback;
		object _AsyncState;
		Queue<string> _Files = new Queue<string>();
		Queue<UploadPair> _Folders = new Queue<UploadPair>();
		bool _Aborted;

		internal RecursiveUploadRequest(NetFile netFile, string localPath, NetAsyncCallback asyncCallback, object asyncState)
			: base(null)
		{
			_Aborted = false;
			_AsyncCallback = asyncCallback;
			_AsyncState = asyncState;
			MakeFolderAndBeginUpload(netFile, localPath);
		}

		public override void Abort()
		{
			_Aborted = true;
			base.Abort();
		}

		void MakeFolderAndBeginUpload(NetFile folder, string localPath)
		{
			try
			{

				string folderName = Path.GetFileName(localPath);
				// A one-character path such as / has no file name, so its contents go straight
				// into folder without creating a remote subfolder.
				if (folderName == string.Empty && localPath.Length == 1)
				{
					//PATH IS ROOT
					BeginUpload(folder, localPath);
					return;
				}

				// create the target folder
				var req = folder.MakeDirectory(Path.GetFileName(localPath),
					ar =>
					{
						WebRequest = null;
						if (ar.Succeeded && ar.File != null)
						{
							BeginUpload(ar.File, localPath);
						}
						else
						{
							// If MakeDirectory fails or returns no file, the upload still goes
							// ahead into a locally built object for the same name.
							var target = folder.CreateFileOffline(folderName, true);
							BeginUpload(target, localPath);
						}
					}, 
					null
				);

				WebRequest = req.WebRequest;



			}
			catch (Exception e)
			{
				if (_AsyncCallback != null)
				{
					_AsyncCallback(new NetAsyncResult(false, null, e.Message, _AsyncState, null, null));
				}
			}
		}

		void BeginUpload(NetFile subFolder, string localPath)
		{
			if (_Aborted) return;

			// enum all files
			string[] files = LocalFile.GetFileNames(localPath, "*");
			foreach (string file in files)
			{
				_Files.Enqueue(file);
			}

			// enum all folder
			string[] folders = LocalFile.GetDirectoryNames(localPath, "*");
			foreach (string folder in folders)
			{
				// Each pair keeps the remote parent; the remote subfolder is created only when the
				// pair is dequeued.
				_Folders.Enqueue(new UploadPair(Path.Combine(localPath, folder), subFolder));
			}

			// All contents of this folder are queued before its first upload begins.
			UploadNext(subFolder, localPath);
		}

		void UploadNext(NetFile folder, string localPath)
		{
			if (_Aborted) return;

			try
			{
				if (_Files.Count > 0)
				{
					string file = Path.Combine(localPath, _Files.Dequeue());
					var req = folder.Upload
					(
						file,
						ar =>
						{
							WebRequest = null;

							bool contin = ar.Succeeded;
							if (_AsyncCallback != null)
							{
								// The partial result names the remote target folder as File and
								// the local source path as LocalPath.
								var patr = new PartialNetAsyncResult(ar, folder, file);
								_AsyncCallback(patr);
								contin = patr.Continue;
							}
							if (!contin)
							{
								_Aborted = true;
							}

							if (!_Aborted)
							{
								UploadNext(folder, localPath);
							}
						},
						null
					);

					WebRequest = req.WebRequest;

				}
				else if (_Folders.Count > 0)
				{
					UploadPair folderPair = _Folders.Dequeue();



					// Creating the remote folder comes first; its contents are queued only in
					// MakeDirectory's callback.
					MakeFolderAndBeginUpload(folderPair.Folder, folderPair.LocalPath);
				}
				else if (_AsyncCallback != null)
				{
					// Reached only once every queued file and folder has been handled without an
					// abort.
					_AsyncCallback(new NetAsyncResult(true, null, String.Empty, _AsyncState, null, null));
				}
			}
			catch (Exception e)
			{
				if (_AsyncCallback != null)
				{
					_AsyncCallback(new NetAsyncResult(false, null, e.Message, _AsyncState, null, null));
				}
			}
		}

		class UploadPair
		{
			public string LocalPath;
			public NetFile Folder;

			public UploadPair(string file, NetFile folder)
			{
				LocalPath = file;
				Folder = folder;
			}
		}
	}
}
