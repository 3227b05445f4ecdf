/*
 * Defines the common remote file or folder object for FTP and WebDAV back ends. Subclasses supply
 * enumeration, delete, rename, folder creation, stream download and stream upload as asynchronous
 * requests, and this base class builds local-path transfers on top of them. A file download pipes
 * the returned stream into a local file. A folder download or upload is handed to
 * RecursiveDownloadRequest or RecursiveUploadRequest, which call back into these same methods for
 * every entry. Each operation returns a NetRequest so the caller can abort it, and results arrive
 * only through the callback.
 */
using System;
using System.Net;
using System.IO;

namespace Renvaren.Net
{
	/// <summary>
	/// Base class for working with files in FTP and WebDAV repositories.
	/// You mainly need this class to enum remote folders in the <see cref="NetFile.StartEnum"/> method.
	/// </summary>
	public abstract class NetFile
	{
		/// <summary>
		/// The folder containing the file or folder.
		/// </summary>
		public NetFile ParentDirectory { get; protected set; }

		/// <summary>
		/// The file or folder name.
		/// </summary>
		public string Name { get; protected set; }

		/// <summary>
		/// Gets a value that determines if the object is a folder.
		/// </summary>
		public bool IsDirectory { get; protected set; }

		/// <summary>
		/// File length in bytes. Not set for folders.
		/// </summary>
		public int Size { get; protected set; }

		/// <summary>
		/// The last file modified time. Not set for folders.
		/// </summary>
		public DateTime FileTime { get; protected set; }

		/// <summary>
		/// The file creation time. Not set for folders.
		/// </summary>
		public DateTime CreationTime { get; protected set; }

		/// <summary>
		/// Textual representation of <see cref="Size"/> property.
		/// </summary>
		public string SizeText
		{
			get
			{
				// Folders always give an empty string, whatever Size holds.
				return IsDirectory ? String.Empty : Size.ToString();
			}
		}

		/// <summary>
		/// Textual representation of <see cref="FileTime"/> property.
		/// </summary>
		public string TimeText
		{
			get
			{
				// Year 1 means FileTime still holds default(DateTime), so an unset time shows as
				// an empty string.
				return (FileTime.Year == 1) ? String.Empty : FileTime.ToString();
			}
		}

		/// <summary>
		/// The full path containing folder path and object <see cref="Name"/>.
		/// </summary>
		public string FullPath
		{
			get
			{
				// A missing parent, or a parent whose path is a single character, contributes
				// nothing, so the separator below is never doubled at the top.
				string p = (ParentDirectory == null || ParentDirectory.FullPath.Length == 1) ? "" : ParentDirectory.FullPath;
				string n = Name;
				// Example: a top folder with empty Name yields an empty path, its child docs
				// yields /docs, and a grandchild a.txt yields /docs/a.txt; an empty Name returns
				// the parent path unchanged.
				return (String.IsNullOrEmpty(n)) ? p : (p + "/" + n);
			}
		}

		/// <summary>
		/// Enumerates children of the current folder object.
		/// </summary>
		/// <param name="asyncCallback">The callback delegate to be called upon result.</param>
		/// <param name="asyncState">The calllback state to be provided as the paramter of the <seealso cref="asyncCallback"/> delegate.</param>
		/// <returns>The object wrapping <seealso cref="WebRequest"/>.</returns>
		public abstract NetRequest StartEnum(NetEnumCallback asyncCallback, object asyncState);

		/// <summary>
		/// Deletes the current file or folder object.
		/// </summary>
		/// <param name="asyncCallback">The callback delegate to be called upon result.</param>
		/// <param name="asyncState">The calllback state to be provided as the paramter of the <seealso cref="asyncCallback"/> delegate.</param>
		/// <returns>The object wrapping <seealso cref="WebRequest"/>.</returns>
		public abstract NetRequest Delete(NetAsyncCallback asyncCallback, object asyncState);

		/// <summary>
		/// Renames the current file or folder object.
		/// </summary>
		/// <param name="newName">The new name.</param>
		/// <param name="overwrite">If true overwrites any file having the <paramref name="newName"/>.</param>
		/// <param name="asyncCallback">The callback delegate to be called upon result.</param>
		/// <param name="asyncState">The calllback state to be provided as the paramter of the <paramref name="asyncCallback"/> delegate.</param>
		/// <returns>The object wrapping <seealso cref="WebRequest"/>.</returns>
		public abstract NetRequest Rename(string newName, bool overwrite, NetAsyncCallback asyncCallback, object asyncState);

		/// <summary>
		/// Creates the subfolder in the current folder object.
		/// </summary>
		/// <param name="name">Subfolder name to create.</param>
		/// <param name="asyncCallback">The callback delegate to be called upon result.</param>
		/// <param name="asyncState">The calllback state to be provided as the paramter of the <seealso cref="asyncCallback"/> delegate.</param>
		/// <returns>The object wrapping <seealso cref="WebRequest"/>.</returns>
		public abstract NetRequest MakeDirectory(string name, NetAsyncCallback asyncCallback, object asyncState);

		/// <summary>
		/// Downloads the current file object into the provided stream.
		/// </summary>
		/// <param name="asyncCallback">The callback delegate is called with the <see cref="NetAsyncResult"/> object containing the response result and stream.</param>
		/// <param name="asyncState">The callback state to be provided as the paramter of the <seealso cref="asyncCallback"/> delegate.</param>
		/// <returns>The object wrapping <seealso cref="WebRequest"/>.</returns>
		public abstract NetRequest Download(NetAsyncCallback asyncCallback, object asyncState);

		/// <summary>
		/// Downloads the specified file object into the provided stream.
		/// </summary>
		/// <param name="file">The remote file or folder object.</param>
		/// <param name="asyncCallback">The callback delegate is called with the <see cref="NetAsyncResult"/> object containing the response result and stream.</param>
		/// <param name="asyncState">The callback state to be provided as the paramter of the <paramref name="asyncCallback"/> delegate.</param>
		/// <returns>The object wrapping <seealso cref="WebRequest"/>.</returns>
		public static NetRequest Download(NetFile file, NetAsyncCallback asyncCallback, object asyncState)
		{
			return file.Download(asyncCallback, asyncState);
		}

		/// <summary>
		/// Downloads the current file object into the local path.
		/// If the current file object is a folder, all files and subfolders are downloaded recursivelly.
		/// </summary>
		/// <param name="localPath">Local target path.</param>
		/// <param name="asyncCallback">The callback delegate is called with the <see cref="NetAsyncResult"/> object containing the response result and stream.</param>
		/// <param name="asyncState">The callback state to be provided as the paramter of the <paramref name="asyncCallback"/> delegate.</param>
		/// <returns>The object wrapping <seealso cref="WebRequest"/>.</returns>
		public NetRequest Download(string localPath, NetAsyncCallback asyncCallback, object asyncState)
		{
			// Folders go through the recursive request, which walks the remote tree and calls this
			// method again for every file it finds.
			if (IsDirectory)
			{
				return new RecursiveDownloadRequest(this, localPath, asyncCallback, asyncState);
			}
			else
			{
				// The subclass downloads to a stream; this wrapper callback copies that stream to
				// disk before the caller is told anything.
				return Download
				(
					ar =>
					{
						string errMsg = String.Empty;
						if (ar.Succeeded && ar.Stream != null)
						{
							try
							{
								// FileMode.Create replaces any existing local file, and
								// FileShare.None blocks other access to it until the copy ends.
								using (FileStream f = LocalFile.OpenFile(localPath, FileMode.Create, FileAccess.Write, FileShare.None))
								{
									// Copies in 8 KB chunks until Read returns 0, so the whole
									// body is never held in memory at once.
									byte[] buffer = new byte[8 * 1024];
									int i;
									while ((i = ar.Stream.Read(buffer, 0, buffer.Length)) > 0)
									{
										f.Write(buffer, 0, i);
									}
								}

								// On success the caller gets the subclass's own result object,
								// with File pointing at this remote file.
								ar.File = this;
								if (asyncCallback != null)
								{
									asyncCallback(ar);
								}
								// Returning here keeps the failure callback below from also firing
								// after a successful copy.
								return;
							}
							catch (Exception e)
							{
								errMsg = e.Message;
							}
						}
						else
						{
							// Without success or a stream, the server's response text becomes the
							// error message.
							errMsg = ar.Response;
						}

						if (asyncCallback != null)
						{
							// Failures get a new result with Succeeded false, the error text and
							// the original state, but no request and no file.
							asyncCallback(new NetAsyncResult(false, ar.Stream, errMsg, asyncState, null, null));
						}
					},
					asyncState
				);
			}
		}

		/// <summary>
		/// Downloades the current file object into the specified stream.
		/// </summary>
		/// <param name="file">The remote file or folder object.</param>
		/// <param name="localPath">Local target path.</param>
		/// <param name="asyncCallback">The callback delegate is called with the <see cref="NetAsyncResult"/> object containing the response result and stream.</param>
		/// <param name="asyncState">The callback state to be provided as the paramter of the <paramref name="asyncCallback"/> delegate.</param>
		/// <returns>The object wrapping <seealso cref="WebRequest"/>.</returns>
		public static NetRequest Download(NetFile file, string localPath, NetAsyncCallback asyncCallback, object asyncState)
		{
			// The static overloads only forward to the instance method on the given object, so a
			// null object throws before any request starts.
			return file.Download(localPath, asyncCallback, asyncState);
		}

		/// <summary>
		/// Uploads the current file object into the FTP server.
		/// The current file object must be a folder.
		/// </summary>
		/// <param name="stream">The source data stream.</param>
		/// <param name="name">The file name.</param>
		/// <param name="asyncCallback">The callback delegate to be called upon result.</param>
		/// <param name="asyncState">The calllback state to be provided as the paramter of the <paramref name="asyncCallback"/> delegate.</param>
		/// <returns>The object wrapping <seealso cref="WebRequest"/>.</returns>
		public abstract NetRequest Upload(Stream stream, string name, NetAsyncCallback asyncCallback, object asyncState);

		/// <summary>
		/// Uploads a file or folder into the current folder.
		/// </summary>
		/// <param name="remoteDir">The target remote folder.</param>
		/// <param name="stream">The source data stream.</param>
		/// <param name="name">The file name.</param>
		/// <param name="asyncCallback">The callback delegate to be called upon result.</param>
		/// <param name="asyncState">The calllback state to be provided as the paramter of the <paramref name="asyncCallback"/> delegate.</param>
		/// <returns>The object wrapping <seealso cref="WebRequest"/>.</returns>
		public static NetRequest Upload(NetFile remoteDir, Stream stream, string name, NetAsyncCallback asyncCallback, object asyncState)
		{
			return remoteDir.Upload(stream, name, asyncCallback, asyncState);
		}

		/// <summary>
		/// Uploads the current file object into the FTP server.
		/// The current file object must be a folder. It can be a file or a folder.
		/// If you are uploading folder, it is uploaded recursivelly.
		/// </summary>
		/// <param name="localFile">The local file or folder.</param>
		/// <param name="asyncCallback">The callback delegate to be called upon result.</param>
		/// <param name="asyncState">The calllback state to be provided as the paramter of the <paramref name="asyncCallback"/> delegate.</param>
		/// <returns>The object wrapping <seealso cref="WebRequest"/>.</returns>
		public NetRequest Upload(string localFile, NetAsyncCallback asyncCallback, object asyncState)
		{
			// Calling this on a file object throws at once instead of reporting through the
			// callback.
			if (!IsDirectory)
			{
				throw new NotSupportedException("It is only possible to upload files to the folder object.");
			}

			if (LocalFile.FileExists(localFile))
			{
				// The stream stays open across the asynchronous upload and is closed in the
				// completion callback, even when asyncCallback is null.
				var f = LocalFile.OpenFile(localFile, FileMode.Open, FileAccess.Read, FileShare.Read);
				try
				{
					return Upload
					(
						f, Path.GetFileName(localFile),
						ar => { f.Close(); if (asyncCallback != null) { asyncCallback(ar); } },
						asyncState
					);
				}
				catch (Exception e)
				{
					// If the subclass throws before the upload starts, no callback will run, so
					// the stream is closed here before rethrowing.
					if (f != null)
					{
						f.Close();
					}
					throw e;
				}
			}
			else if (LocalFile.DirectoryExists(localFile))
			{
				// A local folder becomes a new subfolder of this one, filled recursively by
				// RecursiveUploadRequest.
				return new RecursiveUploadRequest(this, localFile, asyncCallback, asyncState);
			}

			// Reached when the path names neither a local file nor a local folder.
			throw new FileNotFoundException();
		}

		/// <summary>
		/// Uploads a file or folder into the remote folder.
		/// </summary>
		/// <param name="remoteDir">The target folder on the remote server.</param>
		/// <param name="localFile">The local file or folder.</param>
		/// <param name="asyncCallback">The callback delegate to be called upon result.</param>
		/// <param name="asyncState">The calllback state to be provided as the paramter of the <paramref name="asyncCallback"/> delegate.</param>
		/// <returns>The object wrapping <seealso cref="WebRequest"/>.</returns>
		public static NetRequest Upload(NetFile remoteDir, string localFile, NetAsyncCallback asyncCallback, object asyncState)
		{
			return remoteDir.Upload(localFile, asyncCallback, asyncState);
		}


		/// <summary>
		/// Builds a child object for name locally without contacting the server; the recursive
		/// upload uses it when MakeDirectory returns no usable folder.
		/// </summary>
		internal abstract NetFile CreateFileOffline(string name, bool isDirectory);
	}
}
