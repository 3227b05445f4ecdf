/*
 * Abstract base for a remote file or folder entry. It holds metadata that subclasses fill through
 * protected setters, and it builds FullPath by walking ParentDirectory. Network operations are
 * abstract and return a NetRequest whose result arrives through a callback. On top of them, the
 * path-based Download and Upload move data between a local file and the stream-based operations,
 * and they hand directories to the recursive request classes. The static overloads only forward to
 * the instance on the given object.
 */
using System;
using System.IO;

namespace Renvaren.Net
{
    public abstract class NetFile
    {
        #region Properties
        /// <summary>
        /// Null marks a root entry; FullPath stops climbing there.
        /// </summary>
        NetFile _ParentDirectory;
        /// <summary>Gets the parent directory object.</summary>
        public NetFile ParentDirectory { get { return _ParentDirectory; } protected set { _ParentDirectory = value; } }

        string _Name;
        /// <summary>Gets the name of the object.</summary>
        public string Name { get { return _Name; } protected set { _Name = value; } }

        bool _IsDirectory;
        /// <summary>Gets a boolean value whether this object is a directory object.</summary>
        public bool IsDirectory { get { return _IsDirectory; } protected set { _IsDirectory = value; } }

        /// <summary>
        /// Only meaningful for files; SizeText shows nothing for directories.
        /// </summary>
        int _Size;
        /// <summary>Gets the size of the object.</summary>
        public int Size { get { return _Size; } protected set { _Size = value; } }
      
        DateTime _FileTime;
        /// <summary>Gets the last modification time. Use the DateTime.Year = 1 as a special value for unknown time.</summary>
        public DateTime FileTime { get { return _FileTime; } protected set { _FileTime = value; } }

        DateTime _CreationTime;
        /// <summary>Gets the creation time. Use the DateTime.Year = 1 as a special value for unknown time.</summary>
        public DateTime CreationTime { get { return _CreationTime; } protected set { _CreationTime = value; } }

        /// <summary>Gets the string representation of the object size.</summary>
        public string SizeText
        {
            get
            {
                return IsDirectory ? "" : Size.ToString();
            }
        }

        /// <summary>Gets the string representation of the last modification time.</summary>
        public string TimeText
        {
            get
            {
                return FileTime.Year == 1 ? "" : FileTime.ToString();  // DateTime.Year = 1 is a special value for unknown time.
            }
        }

        /// <summary>Gets the full path of the object including the file name.</summary>
        public string FullPath 
        {
            get
            {
                string parentPath = ParentDirectory == null ? "" : ParentDirectory.FullPath;
                if (parentPath.Length == 1) parentPath = ""; // ignore "/" - it is added by Name

                string objectName = Name; // NOTE: the name for root object can be empty
                // An empty name adds no segment, so a root "" with child "docs" and file "a.txt"
                // gives "/docs/a.txt", and the root itself gives "".
                return String.IsNullOrEmpty(objectName) ? parentPath : parentPath + "/" + objectName;
            }
        }
        #endregion

        #region Download
        /// <summary>
        /// The entry passed in must be non-null, since the call goes straight to its instance
        /// method.
        /// </summary>
        public static NetRequest Download(NetFile file, NetAsyncCallback asyncCallback, object asyncState)
        {
            return file.Download(asyncCallback, asyncState);
        }

        /// <summary>
        /// The local-path overload reads content from the callback result's Stream on success, so
        /// implementations must supply it there.
        /// </summary>
        public abstract NetRequest Download(NetAsyncCallback asyncCallback, object asyncState);

        public NetRequest Download(string localPath, NetAsyncCallback asyncCallback, object asyncState)
        {
            // Directories return a RecursiveDownloadRequest in place of a single transfer.
            if (IsDirectory) return new RecursiveDownloadRequest(this, localPath, asyncCallback, asyncState);
            return Download((ar) =>
            {
                string exceptionText = "";
                // A failed result or a missing stream is reported with the server's Response text
                // as the message.
                if (ar.Succeeded && ar.Stream != null)
                {
                    try
                    { 
                        // FileMode.Create replaces any existing local file, and FileShare.None
                        // locks it against other access until the copy ends.
                        using (FileStream fileStream = LocalFile.OpenFile(localPath, FileMode.Create, FileAccess.Write, FileShare.None))
                        {
                            // Copies in 8192-byte chunks until Read returns 0, so 20000 bytes
                            // arrive as 8192, 8192 and 3616.
                            byte[] buffer = new byte[8 * 1024];
                            int read;
                            while ((read = ar.Stream.Read(buffer, 0, buffer.Length)) > 0)
                                fileStream.Write(buffer, 0, read);
                        }
                        // On success the original result is passed on, tagged with this entry as
                        // its File.
                        ar.File = this;
                        if (asyncCallback != null) asyncCallback(ar);
                        return;
                    }
                    catch (Exception exc)
                    {
                        // A local I/O error, such as a path that cannot be created, becomes the
                        // message of a failed result.
                        exceptionText = exc.Message;
                    }
                }
                else
                    exceptionText = ar.Response;
                // Failures get a fresh result carrying the caller's state, but its File is not
                // set.
                if (asyncCallback != null)
                    asyncCallback(new NetAsyncResult(false, ar.Stream, exceptionText, asyncState));
            }, asyncState);
        }

        public static NetRequest Download(NetFile file, string localPath, NetAsyncCallback asyncCallback, object asyncState)
        {
            return file.Download(localPath, asyncCallback, asyncState);
        }
        #endregion

        #region Upload
        public static NetRequest Upload(NetFile remoteDir, Stream stream, string name, NetAsyncCallback asyncCallback, object asyncState)
        {
            return remoteDir.Upload(stream, name, asyncCallback, asyncState);
        }

        public abstract NetRequest Upload(Stream stream, string name, NetAsyncCallback asyncCallback, object asyncState);

        public NetRequest Upload(string localFile, NetAsyncCallback asyncCallback, object asyncState)
        {
            // The check runs before the local path is touched, because uploads target a folder
            // entry.
            if (!IsDirectory) throw new NotSupportedException("It is only possible to upload files to the folder object.");
            
            // An existing file is sent as one upload, an existing folder is sent recursively, and
            // any other path throws FileNotFoundException.
            if (LocalFile.FileExists(localFile))
            {
                NetAsyncCallback closeFileCallback = null;
                FileStream stream = LocalFile.OpenFile(localFile, FileMode.Open, FileAccess.Read, FileShare.Read);
                try
                { 
                    // The local file stays open during the async upload and is closed only when
                    // the upload's callback fires, just before the caller's callback runs.
                    closeFileCallback = (ar) =>
                    {
                        stream.Close();
                        if (asyncCallback != null) asyncCallback(ar);
                    };
                    // The remote name is the last segment of the local path, so
                    // "C:\data\report.txt" uploads as "report.txt".
                    return Upload(stream, Path.GetFileName(localFile), closeFileCallback, asyncState);
                }
                catch (Exception exc)
                {
                    // A synchronous throw means the callback will never run, so the stream is
                    // closed here before the exception goes on.
                    if (stream != null)
                        stream.Close();
                    throw exc;
                }
            }
            else if (LocalFile.DirectoryExists(localFile))
            {
                return new RecursiveUploadRequest(this, localFile, asyncCallback, asyncState);
            }
            else throw new FileNotFoundException();
        }
        
        public static NetRequest Upload(NetFile remoteDir, string localFile, NetAsyncCallback asyncCallback, object asyncState)
        {
            return remoteDir.Upload(localFile, asyncCallback, asyncState);
        }
        #endregion

        #region File/Folder operations
        public abstract NetRequest StartEnum(NetEnumCallback asyncCallback, object asyncState);

        public abstract NetRequest Delete(NetAsyncCallback asyncCallback, object asyncState);

        public abstract NetRequest Rename(string newName, bool overwrite, NetAsyncCallback asyncCallback, object asyncState);

        public abstract NetRequest MakeDirectory(string name, NetAsyncCallback asyncCallback, object asyncState);

        /// <summary>
        /// Being internal abstract, this member means only types in this assembly can derive from
        /// NetFile.
        /// </summary>
        internal abstract NetFile CreateFileOffline(string name, bool isDirectory);
        #endregion
    }
}
