/*
 * Uploads a local directory tree into a remote folder, one request at a time. For each local
 * folder a remote folder of the same name is made, then its file names and subfolders are queued.
 * Files are uploaded before the next subfolder is taken. Each file reports a partial result the
 * caller can use to stop, and a final result ends a run that was not stopped.
 */
using System;
using System.Collections.Generic;
using System.IO;

namespace Renvaren.Net
{
	public class RecursiveUploadRequest : NetRequest
	{
		NetAsyncCallback	_AsyncCallback;
		object				_AsyncState;
		/// <summary>
		/// Set by Abort or by a caller clearing Continue; once set, no further upload and no final
		/// result follow.
		/// </summary>
		bool				_Aborted;

		/// <summary>
		/// Bare names of the current local folder's files, joined to localPath only when uploaded.
		/// </summary>
		Queue<string>					_Files = new Queue<string>();
		Queue<UploadPair>				_Folders = new Queue<UploadPair>();

		internal RecursiveUploadRequest(NetFile netFile, string localPath, NetAsyncCallback asyncCallback, object asyncState) : base(null)
		{
			_Aborted = false;
			_AsyncCallback = asyncCallback;
			_AsyncState = asyncState;

			this.MakeFolderAndBeginUpload(netFile, localPath);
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
				// try to make the sub folder
				string folderName = Path.GetFileName(localPath);
				// A one-character path such as "/" gives an empty name, so its contents go
				// straight into folder without making a directory.
				if (folderName == string.Empty && localPath.Length == 1) // drive!
				{
					// skip root, cannot create
					BeginUpload(folder, localPath);
				} else
				{
					NetRequest nr = folder.MakeDirectory(folderName, delegate(NetAsyncResult ar)
					{
						WebRequest = null;
						// If MakeDirectory fails or returns no File, an entry from
						// CreateFileOffline is used and the upload goes on.
						if (ar.Succeeded && ar.File != null)
							BeginUpload(ar.File, localPath);
						else
						{
							// create offline
							NetFile subFolder = folder.CreateFileOffline(folderName, true);
							BeginUpload(subFolder, localPath);
						}
					}
						, null);
					base.WebRequest = nr.WebRequest;
				}
			} catch (Exception ex)
			{
				if (_AsyncCallback != null)
					_AsyncCallback.Invoke(new NetAsyncResult(false, null, ex.Message, _AsyncState, null, null));
			}
		}

		void BeginUpload(NetFile subFolder, string localPath)
		{
			if (_Aborted)
				return;

			// analyze folder
			string[] files = LocalFile.GetFileNames(localPath, "*");
			foreach (string f in files)
				_Files.Enqueue(f);

			string[] folders = LocalFile.GetDirectoryNames(localPath, "*");
			foreach (string f in folders)
				_Folders.Enqueue(new UploadPair(Path.Combine(localPath, f), subFolder));

			// upload it
			UploadNext(subFolder, localPath);
		}

		void UploadNext(NetFile folder, string localPath)
		{
			if (_Aborted)
				return;

			try {
				if (_Files.Count > 0)
				{
					string file = Path.Combine(localPath, _Files.Dequeue());

					NetRequest nr = folder.Upload(file, delegate(NetAsyncResult ar)
							{
								WebRequest = null;
								bool cont = ar.Succeeded;

								if (_AsyncCallback != null)
								{
									// File is the remote target folder and LocalPath the uploaded
									// file; Continue starts as ar.Succeeded.
									PartialNetAsyncResult pr = new PartialNetAsyncResult(ar, folder, file);
									_AsyncCallback.Invoke(pr);
									cont = pr.Continue;
								}

								if (!cont)
									_Aborted = true;

								if (!_Aborted)
									UploadNext(folder, localPath);
							},
						null);
					// Exposes the pending request so base.Abort can cancel it.
					base.WebRequest = nr.WebRequest;
				} else
					if (_Folders.Count > 0)
				{
					UploadPair up = _Folders.Dequeue();
					MakeFolderAndBeginUpload(up.Folder, up.LocalPath);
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

		private class UploadPair
		{
			public string LocalPath;
			public NetFile Folder;

			public UploadPair(string file, NetFile folder)
			{
				this.LocalPath = file;
				this.Folder = folder;
			}
		}
	}
}
