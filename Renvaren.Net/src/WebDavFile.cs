/*
 * Represents a WebDav resource as a NetFile, either a file or a directory. Each node takes its
 * WebDavClient from its parent, so one client made by Create is shared by the whole tree. The
 * constructor fills size, times, executable flag and MIME type from enumeration properties when
 * they are given. Each operation checks whether the node is a directory, then hands the full path
 * to a matching asynchronous client call and returns its NetRequest.
 */
#region Using directives

using System;
using System.Globalization;
using System.IO;

#endregion

namespace Renvaren.Net
{
    /// <summary>
    /// File object implementation for WebDav.
    /// </summary>
    public class WebDavFile : NetFile
    {
        /// <summary>
        /// Gets the WebDav client used to manipulate this file.
        /// </summary>
        public WebDavClient Client { get; private set; }
        /// <summary>
        /// Gets or sets the value indicating whether the file is executable.
        /// </summary>
        public bool IsExecutable { get; set; }
        /// <summary>
        /// Gets the MIME type of this file.
        /// </summary>
        public string ContentType { get; private set; }
        /// <summary>
        /// Gets the full URL of this file.
        /// </summary>
        public string URL
        {
            get { return Client.MakeFullURL(base.FullPath); }
        }

        internal WebDavFile(string name, EnumFolderProp prop, WebDavFile parent)
        {
            this.ParentDirectory = parent;
            // The root is built with a null parent, so Client starts as null here and Create
            // assigns it right after construction.
            this.Client = parent != null ? parent.Client : null;
            // A trailing slash marks a directory and is removed from the name; "docs/" becomes
            // Name "docs" with IsDirectory true, and the root "/" gets an empty Name.
            if (this.IsDirectory = name.EndsWith("/"))
                this.Name = name.Substring(0, name.Length - 1);
            else
                this.Name = name;
            if (prop != null)
            {
                try
                {
                    // A missing or empty length gives 0; text that does not parse or overflows
                    // Int32 is caught below and also gives 0.
                    this.Size = string.IsNullOrEmpty(prop.getcontentlength) ? 0 : Convert.ToInt32(prop.getcontentlength);
                }
                catch
                {
                    this.Size = 0;
                }
                // Missing or unparseable timestamps fall back to the current local time in the
                // helper.
                this.FileTime = this.ParseOrCreateFolderDateTime(prop.getlastmodified);
                this.CreationTime = this.ParseOrCreateFolderDateTime(prop.creationdate);
                this.IsExecutable = prop.executable;
                this.ContentType = prop.getcontenttype;
            }
        }

        /// <summary>
        /// Creates the root <see cref="WebDavFile"/> object with the given URL and login credentials.
        /// </summary>
        /// <param name="url">The URL for the WebDav service base.</param>
        /// <param name="login">The login name to use.</param>
        /// <param name="password">The password to use.</param>
        public static WebDavFile Create(string url, string login, string password)
        {
            WebDavClient client = new WebDavClient(url, login, password);
            // The name "/" makes the root a directory whose Name is empty.
            return new WebDavFile("/", null, null) { Client = client };
        }

        private DateTime ParseOrCreateFolderDateTime(string folderDateTime) {
            if (!string.IsNullOrEmpty(folderDateTime)) {
                // Expects a day-name, comma, day, month name, year, time and the literal GMT,
                // optionally followed by an offset; the result is treated as UTC.
                string fmt = "ddd',' dd MMM yyyy HH:mm:ss 'GMT'K";
                try {
                    return DateTime.ParseExact(folderDateTime, fmt, CultureInfo.InvariantCulture, DateTimeStyles.AssumeUniversal);
                }
                catch(Exception) {
                    string trimmed = folderDateTime;
                    // Fallback: the "GMT" token is cut out and any text after it, such as an
                    // offset, is joined back onto the part before it, then parsed with the current
                    // culture.
                    int gmtIndex = trimmed.IndexOf("GMT");
                    if (gmtIndex >= 0) {
                        trimmed = trimmed.Substring(0, gmtIndex);
                        if (folderDateTime.Length > gmtIndex + 3) {
                            try {
                                return DateTime.Parse(trimmed + folderDateTime.Substring(gmtIndex + 3), CultureInfo.CurrentCulture, DateTimeStyles.AssumeUniversal);
                            }
                            catch (Exception) {
                            }
                        }
                    }
                    // Last attempt parses only the text before "GMT"; it is assumed to be UTC only
                    // when that marker was present.
                    try {
                        return DateTime.Parse(trimmed, CultureInfo.CurrentCulture, gmtIndex >= 0 ? DateTimeStyles.AssumeUniversal : DateTimeStyles.None);
                    }
                    catch (Exception) {
                    }
                }
            }
            return DateTime.Now;
        }

        #region implemented abstract members of NetFile

        public override NetRequest StartEnum(NetEnumCallback asyncCallback, object asyncState)
        {
            if (!this.IsDirectory)
                throw new NotSupportedException("It is only possible to enumerate the directory object.");

            return Client.BeginEnumFolder(this, asyncCallback, asyncState);
        }
        public override NetRequest Delete(NetAsyncCallback asyncCallback, object asyncState)
        {
            if (this.IsDirectory)
                return Client.BeginDeleteFolder(base.FullPath, asyncCallback, asyncState);
            else
                return Client.BeginDeleteFile(base.FullPath, asyncCallback, asyncState);
        }
        public override NetRequest Rename(string newName, bool overwrite, NetAsyncCallback asyncCallback, object asyncState)
        {
            // Directories get a trailing slash on both the old and the new path, matching how
            // directory URLs end.
            if (this.IsDirectory)
                return Client.BeginRenameFile(base.FullPath + "/", newName + "/", overwrite, asyncCallback, asyncState);
            else
                return Client.BeginRenameFile(base.FullPath, newName, overwrite, asyncCallback, asyncState);
        }
        public override NetRequest MakeDirectory(string name, NetAsyncCallback asyncCallback, object asyncState)
        {
            if (!this.IsDirectory)
                throw new NotSupportedException("It is only possible to make a sub-directory in a directory object.");

            // The caller's callback is wrapped so that a successful creation attaches a new child
            // node to ar.File before the caller sees the result; if asyncCallback is null, the
            // wrapper does nothing.
            return Client.BeginCreateDirectory(base.FullPath + "/" + name, delegate(NetAsyncResult ar)
            {
                if (asyncCallback != null)
                {
                    if (ar.Succeeded)
                        ar.File = new WebDavFile(name, null, this) { IsDirectory = true, CreationTime = DateTime.Now, FileTime = DateTime.Now };
                    asyncCallback(ar);
                }
            }, asyncState);
        }
        public override NetRequest Download(NetAsyncCallback asyncCallback, object asyncState)
        {
            if (this.IsDirectory)
                throw new FileNotFoundException("Cannot get a stream for directory objects");

            return Client.BeginDownload(base.FullPath, asyncCallback, asyncState);
        }
        public override NetRequest Upload(Stream stream, string name, NetAsyncCallback asyncCallback, object asyncState)
        {
            if (!this.IsDirectory)
                throw new NotSupportedException("It is only possible to upload to a directory object.");

            // The target path is this directory's path joined to the given name with "/".
            return Client.BeginUpload(stream, base.FullPath + "/" + name, asyncCallback, asyncState);
        }

        #endregion

        #region Cache implementation

        internal override NetFile CreateFileOffline(string name, bool isDirectory)
        {
            // Adding the slash makes the constructor treat the name as a directory and then remove
            // the slash again.
            if (isDirectory && !name.EndsWith("/"))
                name += "/";
            return new WebDavFile(name, null, this);
        }

        #endregion
    }
}
