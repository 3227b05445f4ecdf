/*
 * Turns the result of an asynchronous WebDAV folder listing into a pull-style enumerator, and
 * represents the listed entries as file objects that start further remote operations. A directory
 * WebDavFile starts a listing through its client. The client later builds a WebDavEnumResult that
 * holds the parsed response, that folder as parent and any failure, and the caller then calls
 * GetNextFile until it returns null. Every WebDavFile made from a listing takes its parent's
 * client, so all operations on one tree go to the same server with the same credentials. Delete,
 * rename, download, upload and directory creation forward to the client with paths built from
 * FullPath.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Xml.Serialization;

namespace Renvaren.Net
{
    #region margins
    #region NetEnumResult
    /// <summary>
    /// Holds the listed folder path, the failure (if any) and the caller's state object, and leaves
    /// cursor handling to subclasses through GetNextFile and Reset.
    /// </summary>
    public abstract class NetEnumResult
    {
        private string _Folder;

        /// <summary>Gets the enumerated folder path.</summary>
        public string Folder
        {
            get
            {
                return _Folder;
            }
            protected set
            {
                _Folder = value;
            }
        }

        private Exception _Exception;

        /// <summary>Gets the exception object  when the enumeration fails, otherwise returns null.</summary>
        public Exception Exception
        {
            get
            {
                return _Exception;
            }
            protected set
            {
                _Exception = value;
            }
        }

        private object _State;
        public object State
        {
            get
            {
                return _State;
            }
            protected set
            {
                _State = value;
            }
        }
        
        public NetEnumResult(string path, Exception e, object state) 
        {
            Folder = path;
            Exception = e;
            State = state;
            // Reset is abstract and runs here, before the derived constructor body, so an override
            // must cope with its own fields still unset; WebDavEnumResult calls Reset again once
            // its fields are assigned.
            Reset();
        }

        /// <summary>Gets a NetFile object that represents the next file in the enumeration.</summary>
        /// <returns>Return value.</returns>
        public abstract NetFile GetNextFile();

        /// <summary>Resets the enumerator.</summary>
        public abstract void Reset();
    }
    #endregion

    #region WebDavEnumResult
    public class WebDavEnumResult : NetEnumResult
    {
        private int _EnumPos;
        private WebDavFile _Parent;
        private EnumFolderRoot _EnumRoot;

        /// <summary>Gets the enumerated object path.</summary>
        public string Object
        {
            get
            {
                // Relies on the first response of the listing being the folder itself, the same
                // entry Reset skips. It throws if EnumRoot is null or Responses is empty, so it is
                // only usable after a successful listing.
                return EnumRoot.Responses[0].href;
            }
        }

        /// <summary>Gets the parent folder object object.</summary>
        public WebDavFile Parent
        {
            get
            {
                return _Parent;
            }
            private set
            {
                _Parent = value;
            }
        }

        /// <summary>Gets the root object of the folder enumeration result.</summary>
        public EnumFolderRoot EnumRoot
        {
            get 
            { 
                return _EnumRoot;
            }
            private set
            {
                _EnumRoot = value;
            }
        }

        /// <summary>
        /// root is null when the request or the XML parsing failed, and e then carries the cause;
        /// GetNextFile reports it.
        /// </summary>
        internal WebDavEnumResult(WebDavFile folder, string path, EnumFolderRoot root, Exception e, object state) : base(path, e, state)
        {
            Parent = folder;
            EnumRoot = root;
            Reset();
        }

        /// <summary>Gets a NetFile object that represents the next file in the enumeration.</summary>
        /// <returns>Return value.</returns>
        public override NetFile GetNextFile()
        {
            // A failed listing surfaces at the first GetNextFile call: the stored exception is
            // thrown, or a generic one if none was kept.
            if (EnumRoot == null)
                throw Exception != null ? Exception : new Exception("Enumeration failed");

            List<EnumFolderResponse> resp = EnumRoot.Responses;
            while (true)
            {
                // Returning null is the end signal. The cursor then stays past the end, so later
                // calls keep returning null until Reset.
                if (resp == null || _EnumPos >= resp.Count) 
                    return null;
                // The cursor advances before the entry is checked, so skipped entries are never
                // revisited.
                EnumFolderResponse res = resp[_EnumPos++];
                string name = res.href;
                string enumObject = Object;
                if (name.StartsWith(enumObject))
                    name = name.Substring(enumObject.Length);
                else
                    name = name.Substring(name.LastIndexOf("/") + 1);
                name = Uri.UnescapeDataString(name);
                // Unescaping can expose separators. "a%2Fb" becomes "a/b", and such names, along
                // with "." and "..", are skipped rather than returned, so every returned name is a
                // single path segment.
                if (!IsSingleSegmentName(name))
                    continue;
                // The name keeps any trailing slash, so the WebDavFile constructor can mark
                // subfolders such as "sub/" as directories.
                return new WebDavFile(name, res.propstat.prop, Parent);
            }
        }

        private static bool IsSingleSegmentName(string name)
        {
            // The trailing slash is removed before the check so that a folder entry like "sub/"
            // still counts as one segment.
            string n = name.EndsWith("/") ? name.Substring(0, name.Length - 1) : name;
            return n != "." && n != ".." && n.IndexOfAny(new char[] { '/', '\\' }) < 0;
        }

         /// <summary>Resets the enumerator.</summary>
        public override void Reset()
        {
            _EnumPos = 1; // skip the folder itself
        }
    }
    #endregion

    #region WebDavFile
    /// <summary>
    /// One remote file or folder, tied to the WebDavClient that performs its operations and to the
    /// parent it was listed from.
    /// </summary>
    public class WebDavFile : NetFile
    {
        WebDavClient _Client;
        bool _IsExecutable;
        string _ContentType;

        /// <summary>Gets the inner client object.</summary>
        public WebDavClient Client
        {
            get
            {
                return _Client;
            }
            private set
            {
                _Client = value;
            }
        }

        /// <summary>Gets whether the file is executable. (Works for WebDAV only)</summary>
        public bool IsExecutable 
        {
            get 
            {
                return _IsExecutable;
            }
            set 
            {
                _IsExecutable = value;
            }
        }

        /// <summary>Gets the content type of the file. (Works for WebDAV only)</summary>
        public string ContentType 
        {
            get 
            {
                return _ContentType;
            }
            private set
            {
                _ContentType = value;
            }
        }

        /// <summary>Gets the URL of the file.</summary>
        public string URL
        {
            get
            {
                return Client.MakeFullURL(FullPath);
            }
        }

        /// <summary>
        /// prop is null for entries made locally (the root, a new directory, offline entries),
        /// which leaves size and times at their defaults.
        /// </summary>
        internal WebDavFile(string name, EnumFolderProp prop, WebDavFile parent) 
        {
            ParentDirectory = parent;
            Client = parent != null ? parent.Client : null;
            // The assignment inside the condition sets IsDirectory from the trailing slash, and
            // the slash is then removed from Name.
            if (IsDirectory = name.EndsWith("/")) 
                Name = name.Substring(0, name.Length - 1);
            else
                Name = name;
            if (prop != null)
            {
                try
                {
                    // An empty length gives 0. Text that Convert.ToInt32 cannot read, such as a
                    // value above Int32.MaxValue, is caught and also gives 0.
                    Size = String.IsNullOrEmpty(prop.getcontentlength) ? 0 : Convert.ToInt32(prop.getcontentlength);
                }
                catch { Size = 0; }
                FileTime = ParseOrCreateFolderDateTime(prop.getlastmodified);
                CreationTime = ParseOrCreateFolderDateTime(prop.creationdate);
                IsExecutable = prop.executable;
                ContentType = prop.getcontenttype;
            }
        }

        /// <summary>
        /// Builds the root of a tree. The name "/" makes it a directory with an empty Name. It has
        /// no parent to take a client from, so the initializer assigns the new client after the
        /// constructor.
        /// </summary>
        public static WebDavFile Create(string url, string login, string password)
        {
            WebDavClient c = new WebDavClient(url, login, password);
            return new WebDavFile("/", null, null) { Client = c };
        }

        /// <summary>
        /// Turns a WebDAV date property into a DateTime and tries progressively looser parses.
        /// Empty input, or input no parse accepts, yields the current local time, so a missing or
        /// odd date never throws.
        /// </summary>
        private DateTime ParseOrCreateFolderDateTime(string folderDateTime)
        {
            if (!String.IsNullOrEmpty(folderDateTime))
            {
                // Matches the HTTP date shape: abbreviated day name, comma, day, month
                // abbreviation, year, time, the literal GMT, and an optional zone via K. The
                // invariant culture keeps English day and month names readable whatever the
                // current culture is.
                string format = "ddd',' dd MMM yyyy HH:mm:ss 'GMT'K";
                try
                {
                    return DateTime.ParseExact(folderDateTime, format, System.Globalization.CultureInfo.InvariantCulture, System.Globalization.DateTimeStyles.AssumeUniversal);
                }
                catch (Exception)
                {
                    string trimmed = folderDateTime;
                    // The fallbacks cut the text at "GMT". Anything after it, such as an offset,
                    // is first glued back onto the part before it and parsed as a whole.
                    int gmtIndex = trimmed.IndexOf("GMT");
                    if (gmtIndex >= 0)
                    {
                        trimmed = trimmed.Substring(0, gmtIndex);
                        if (folderDateTime.Length > gmtIndex + 3)
                            try
                            {
                                return DateTime.Parse(trimmed + folderDateTime.Substring(gmtIndex + 3), System.Globalization.CultureInfo.CurrentCulture, System.Globalization.DateTimeStyles.AssumeUniversal);
                            }
                            catch (Exception)
                            {
                            }
                    }
                    try
                    {
                        // The last try parses only the text before GMT, or the whole text when GMT
                        // is absent. It assumes UTC only when GMT was present.
                        return DateTime.Parse(trimmed, System.Globalization.CultureInfo.CurrentCulture, gmtIndex >= 0 ? System.Globalization.DateTimeStyles.AssumeUniversal : System.Globalization.DateTimeStyles.None);
                    }
                    catch (Exception)
                    {
                    }
                }
            }
            return DateTime.Now;
        }
        #endregion

        #region Folder
        /// <summary>
        /// The listing result is delivered to asyncCallback as a WebDavEnumResult whose Parent is
        /// this folder, so the files it yields share this object's client.
        /// </summary>
        public override NetRequest StartEnum(NetEnumCallback asyncCallback, object asyncState)
        {
            if (!IsDirectory) throw new NotSupportedException("It is only possible to enumerate the directory object.");
            return Client.BeginEnumFolder(this, asyncCallback, asyncState);
        }

        #endregion

        #region File/Folder operations
        public override NetRequest Delete(NetAsyncCallback asyncCallback, object asyncState)
        {
            // Folders go through the folder variant, which gives the request URL a trailing slash.
            if (IsDirectory)
                return Client.BeginDeleteFolder(FullPath, asyncCallback, asyncState);
            else
                return Client.BeginDeleteFile(FullPath, asyncCallback, asyncState);
        }

        public override NetRequest Rename(string newName, bool overwrite, NetAsyncCallback asyncCallback, object asyncState)
        {
            // Both names get a trailing slash so that BeginRenameFile skips it when finding the
            // parent path. For example, "/a/b" renamed to "c" sends "/a/b/" and gives the
            // destination "/a/c/".
            if (IsDirectory)
                return Client.BeginRenameFile(FullPath + "/", newName + "/", overwrite, asyncCallback, asyncState);
            else
                return Client.BeginRenameFile(FullPath, newName, overwrite, asyncCallback, asyncState);
        }

        public override NetRequest MakeDirectory(string name, NetAsyncCallback asyncCallback, object asyncState)
        {
            if (!IsDirectory) throw new NotSupportedException("It is only possible to make a sub-directory in a directory object.");

            // The client callback is wrapped so that a successful result carries a WebDavFile for
            // the new folder. When asyncCallback is null, nothing is built or reported.
            return Client.BeginCreateDirectory(FullPath + "/" + name, (ar) =>
            {
                if (asyncCallback != null)
                {
                    if (ar.Succeeded)
                        ar.File = new WebDavFile(name, null, this) { IsDirectory = true, CreationTime = DateTime.Now, FileTime = DateTime.Now };
                    asyncCallback(ar);
                }
            }, asyncState);
        }
        #endregion

        #region Upload/Download
        public override NetRequest Download(NetAsyncCallback asyncCallback, object asyncState)
        {
            if (IsDirectory) 
                throw new FileNotFoundException("Cannot get a stream for directory objects");
            // The stream handed to the callback is only readable inside that callback, because the
            // client disposes it when the callback returns.
            return Client.BeginDownload(FullPath, asyncCallback, asyncState);
        }

        public override NetRequest Upload(Stream stream, string name, NetAsyncCallback asyncCallback, object asyncState)
        {
            if (!IsDirectory) throw new NotSupportedException("It is only possible to upload to a directory object.");
            // The uploaded name is appended to this folder's path with a single slash.
            return Client.BeginUpload(stream, FullPath + "/" + name, asyncCallback, asyncState);
        }
        #endregion

        internal override NetFile CreateFileOffline(string name, bool isDirectory)
        {
            // A trailing slash is added so that the constructor marks the entry as a directory.
            if (isDirectory && !name.EndsWith("/"))
                name += "/";
            return new WebDavFile(name, null, this);
        }
    }
    #endregion
}
