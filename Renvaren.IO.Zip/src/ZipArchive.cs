using System;
using System.IO;
using System.Text;
using System.Collections;
using Renvaren.IO.Zip.Internals;

namespace Renvaren.IO.Zip
{
	/// <summary>
	/// Represents a Zip archive.
	/// </summary>
	public class ZipArchive
	{
		private const PlatformID SYMBIAN_OS = (PlatformID)192;
		private static Encoding m_Encoding = Encoding.ASCII;
		private static int BLOCK_SIZE = 16 * 1024;

		/// <summary>
		/// PasswordRequired event handling method.
		/// </summary>
		public event PasswordRequiredHandler PasswordRequired;	
		/// <summary>
		/// Updating event handling method.
		/// </summary>
		public event System.EventHandler Updating;
		/// <summary>
		/// Updated event handling method.
		/// </summary>
		public event System.EventHandler Updated;
		
		/// <summary>
		/// Initialize a new <see cref="ZipArchive"/> instance
		/// </summary>
		/// <param name="path">The path to archive file to wrap.</param>
		/// <param name="mode">Opening mode of the archive.</param>
		/// <param name="share">The sharing mode of the archive file.</param>
		public ZipArchive(String path, ZipArchiveMode mode, FileShare share)
		{
			System.IO.Stream baseStream = null;
			try
			{
				m_Name = path;
				m_Mode = mode;
				FileMode fmode;

				switch (mode)
				{
					case ZipArchiveMode.OpenOrCreate:
						fmode = FileMode.OpenOrCreate;
						break;
					case ZipArchiveMode.Create:
						fmode = FileMode.Create;
						break;
					case ZipArchiveMode.Open:
						fmode = FileMode.Open;
						break;
					default:
						fmode = FileMode.CreateNew;
						break;
				}

				baseStream = new FileStream(path, fmode, FileAccess.ReadWrite, share);
				Initialize(baseStream);
			}
			catch (Exception e)
			{
				if(baseStream != null)
					baseStream.Close();
				baseStream = null;
				throw e;
			}
		}
		
		/// <summary>
		/// Initialize a new <see cref="ZipArchive"/> instance.
		/// </summary>
		/// <param name="stream">A stream of archive to wrap.</param>
		public ZipArchive(Stream stream)
		{	
			m_Name = stream.ToString();
			m_Mode = ZipArchiveMode.Open;
			Initialize(stream);
		}

		#region Public methods
		/// <summary>
		/// Initialize a new <see cref="ZipArchive"/> instance.
		/// </summary>
		/// <param name="stream">The stream of archive to wrap.</param>
		/// <exception cref="ArchiveCorruptedException">Throws wnen central directory structure is corrupted.</exception>
		protected virtual void Initialize(Stream stream)
		{
			m_zipEntries = new ArrayList();
			// The temp folder is joined by plain concatenation, so it must end in a backslash.
			if (!m_Temp.EndsWith(@"\")) //add backslash to the end of the path
				m_Temp = m_Temp + @"\";

			m_parentStream = stream;
			// OpenOrCreate on an empty stream also counts as a new archive, so a missing end
			// record there is written fresh and not reported as corruption.
			bool createNew = (m_Mode == ZipArchiveMode.Create ||
							  m_Mode == ZipArchiveMode.CreateNew ||
							 (m_Mode == ZipArchiveMode.OpenOrCreate && !(stream.Length > 0)));
			Renvaren.IO.Zip.Internals.EndDirectoryHeader ecdir = new Renvaren.IO.Zip.Internals.EndDirectoryHeader();
			ZipArchiveError ret;
			ret = _ReadEndCentralDir(ecdir);
			// Only a new archive may lack an end record. An empty default record is written at
			// rec.m_offset.
			if (ret == ZipArchiveError.InvalidSignature && createNew == true)
				_WriteEndCentralDir(ecdir);
			else if (ret != ZipArchiveError.OK)
				throw new ArchiveCorruptedException(ret.ToString());
			
			if ((ret = _GetZipFileList(ecdir)) != ZipArchiveError.OK)
				throw new System.IO.IOException(ret.ToString()); 
			// Entries are kept in local header order; Update depends on this to move blocks toward
			// the start.
			m_zipEntries.Sort(new ZipFileEntryLocalHeaderComparer());
			m_Comment = ecdir.m_comment;
		}
		
		/// <summary>
		/// Creates a new archive in a specific path.
		/// </summary>
		public static ZipArchive Create(String path, bool overwrite)
		{
			return new ZipArchive(path, overwrite ? ZipArchiveMode.Create : ZipArchiveMode.CreateNew, FileShare.None);
		}
		/// <summary>
		/// Opens an existing archive. 
		/// </summary>
		public static ZipArchive Open(String path)
		{
			return new ZipArchive(path, ZipArchiveMode.Open, FileShare.None);
		}
		
		/// <summary>
		/// Opens or creates a stream for the given archive entry.
		/// </summary>
		public ZipStream OpenFile(string fileName, ZipFileMode mode)
		{
			return OpenFile(fileName, mode, "", -1);
		}
		
		/// <summary>
		/// Opens or creates a stream for the given archive entry.
		/// </summary>
		public ZipStream OpenFile(string fileName, ZipFileMode mode, string password)
		{
			return OpenFile(fileName, mode, password, -1);
		}
		
		/// <summary>
		/// Opens or creates a stream for the given archive entry.
		/// </summary>
		public ZipStream OpenFile(string fileName, ZipFileMode mode, int compLevel)
		{
			return OpenFile(fileName, mode, "", compLevel);
		}
		
		/// <summary>
		/// Opens or creates a stream for the given archive entry.
		/// </summary>
		/// <param name="fileName">Path to entry. You can use / or \ as directory separator. </param>
		/// <param name="mode">The opening mode of a stream</param>
		/// <param name="password">The encyption password.</param>
		/// <param name="compLevel">Level of compression to use.</param>
		/// <returns>A new instance of <see cref="ZipStream"/></returns>
		public ZipStream OpenFile(String fileName, ZipFileMode mode, string password, int compLevel)
		{
			ZipStream stream = null;
			ZipFileEntry entry = null;
			entry = _GetZipFileEntry(fileName.Replace("/", @"\"));

			bool isDir = false;
			if (entry != null)
			{
				isDir = ((entry.m_flags & ZipFileFlags.ZipEntry_Directory) != 0);
				if(isDir)
					return null;
			}

			if (mode == ZipFileMode.Extract)
			{ 
				if (entry == null)
					throw new System.IO.FileNotFoundException(fileName);

				Renvaren.IO.Zip.Internals.LocalFileHeader lfhead = new Renvaren.IO.Zip.Internals.LocalFileHeader();
				m_parentStream.Seek(entry.m_offsetToLocalHeader, SeekOrigin.Begin);
				lfhead.Read(m_parentStream);
				// The data starts after the 30-byte fixed local header plus the name and extra
				// field lengths taken from the local header, which can differ from the central
				// directory copies.
				m_parentStream.Seek(entry.m_offsetToLocalHeader + 30 + lfhead.m_nameLength + lfhead.m_extraLength, SeekOrigin.Begin);

				// With bit 3 set, the local header may hold zeros for sizes and CRC, so the
				// central directory values are used in their place.
				if ((lfhead.m_flags & 8) != 0) //use data from central directory if bit 3 is set - before data decompression
				{
					lfhead.m_compSize = entry.m_compSize;
					lfhead.m_crc32 = entry.m_crc;
					lfhead.m_size = entry.m_size;
				}

				//ask for password if neccessary
				bool isEncd = (entry.m_flags & ZipFileFlags.ZipEntry_Encrypted) != 0;
				// A handler, when one is attached, replaces the password that was passed in, even
				// one that is not empty.
				if(isEncd && PasswordRequired != null)
				{
					PasswordEventArgs e = new PasswordEventArgs(entry.m_fileName);
					PasswordRequired(this, e);
					password = e.Password;
				}

				//use modified date for entries followed by a data descriptor, otherwise crc32
				uint passHelper = (entry.m_flags & ZipFileFlags.ZipEntry_Extended) != 0 ? _DatetimeToMSDosTime(entry.m_modDate) << 16 : lfhead.m_crc32;
				stream = new ZipStream(m_parentStream, entry.m_fileName, ZipStreamMode.Read, password, (int)passHelper);
				// The stream length is the uncompressed size; stored data (method 0) is read
				// without the compression header.
				stream.SetLength(lfhead.m_size);

				if (lfhead.m_compMethod == 0)
					stream.UseHeader = false;
			}
			else
			{
				//resolve path
				fileName = _ParsePath(fileName,false);
				if(fileName.StartsWith(@"\"))
				{
					fileName = fileName.Remove(0,1);
				}

				ZipFileMode newMode = mode;
				switch(mode)
				{
					case ZipFileMode.Add:
						if(entry != null)
							throw new System.IO.IOException("File already exist: " + fileName);
						break;
					case ZipFileMode.Replace:
						if(entry == null)
							throw new System.IO.FileNotFoundException("File not found: " + fileName);
						break;
					case ZipFileMode.AddReplace:
						if(entry == null)
						{
							newMode = ZipFileMode.Add;
						}
						else
						{
							newMode = ZipFileMode.Replace;
						}
						break;
				}

				// Replace is done as delete followed by add, so the old entry is marked removed
				// and the new one goes through the Add path.
				if(newMode == ZipFileMode.Replace)
				{
					Delete(fileName);
					newMode = ZipFileMode.Add;
				}

				if(newMode != ZipFileMode.Add)
					throw new System.NotSupportedException("Unknown status");
	
				entry = _CreateZipFileEntry(fileName, false);

				entry.m_tempFile = _GetTempFileName();
				// Compression level 0 means stored; any other level, -1 included, sets deflate.
				entry.m_flags |= compLevel == 0 ? 0 : ZipFileFlags.ZipEntry_Deflated;
				// An encrypted entry also gets the data descriptor flag so that sizes and CRC are
				// written after the data.
				entry.m_flags |= password == "" ||  password == null ? 0 : ZipFileFlags.ZipEntry_Encrypted | ZipFileFlags.ZipEntry_Extended;
				
				// New data goes to a temp file; Update copies it into the archive and then deletes
				// it.
				System.IO.FileStream fs = new System.IO.FileStream(entry.m_tempFile, System.IO.FileMode.Create, System.IO.FileAccess.Write, System.IO.FileShare.None);
				try
				{
					stream = new ZipStream(fs, entry.m_fileName ,ZipStreamMode.Write, compLevel, password, (int)_DatetimeToMSDosTime(entry.m_modDate) << 16);
				}
				catch (Exception e)
				{
					if(fs != null)
						fs.Close();
					fs = null;
					throw e;
				}

				if (compLevel == 0)
				{
					stream.UseHeader = false;
				}

				m_zipEntries.Add(entry);
				m_zipEntries.Sort(new ZipFileEntryLocalHeaderComparer());
			}

			// The entry is told when its stream closes, and Delete refuses while it is open.
			stream.Closed += new EventHandler(entry.OnClose);
			entry.OnOpen(stream);
			return stream;
		}
		
		/// <summary>
		/// Closes archive.
		/// </summary>
		public void Close()
		{
			// Open entry streams are closed first so that their temp data is finished before
			// Update copies it in.
			ArrayList tempFiles = new ArrayList();
			foreach (ZipFileEntry entry in m_zipEntries)
			{
				if(entry.m_stream != null)
					entry.m_stream.Close();
				if(entry.m_tempFile != null && entry.m_tempFile != "")
					tempFiles.Add(entry.m_tempFile);
			}
				
			Update();

			m_parentStream.Close();
			m_zipEntries.Clear();
			m_zipEntries = null;

			// Deletes only the temp files of this archive's entries that are still left.
			foreach (string tempFile in tempFiles)
				if (System.IO.File.Exists(tempFile))
					System.IO.File.Delete(tempFile);
		}
		
		/// <summary>
		/// Gets the name of entry in path.
		/// </summary>
		public string GetEntryName(string path)
		{
			if (path.EndsWith(@"\"))
				path = path.Remove(path.Length-1,1);
			return System.IO.Path.GetFileName(path);
		}
		
		/// <summary>
		/// Gets the name of entry in path.
		/// </summary>
		public String GetEntryParent(string path)
		{
			// The root and empty paths have no parent and give null.
			if (path == null || path == "" || path == @"\")
				return null;

			if (path.EndsWith(@"\"))
				path = path.Remove(path.Length - 1, 1);

			if (path != "" && path != null)
				path = System.IO.Path.GetDirectoryName(path)?.Replace('/', '\\'); // Mono with MONO_IOMAP gives '/'

			// The result always ends in a backslash; a top-level name gives "\".
			if (path == null || path == "" || !path.EndsWith(@"\"))
				path = path + @"\";

			return path;
		}
		
		/// <summary>
		/// Gets the names of files in the archive.
		/// </summary>
		public String[] GetFiles(String path)
		{
			return GetFiles(path, "*");
		}

		/// <summary>
		/// Gets the names of files (regardless of case) in the specified path in the archive that match a search-pattern.
		/// Supported wildcards: 
		///		* - matches any character sequence
		///		? - matches any singel character
		/// </summary>
		public String[] GetFiles(String path, string searchPattern)
		{
			return _GetEntries(path, searchPattern, false, true);
		}
		
		/// <summary>
		/// Gets the names of subdirectories in the archive.
		/// </summary>
		public String[] GetDirectories(String path)
		{
			return GetDirectories(path, "*");
		}

		/// <summary>
		/// Gets the names of subdirectories (regardless of case) in the specified path in archive that match a search criteria.
		/// </summary>
		public String[] GetDirectories(String path, string searchPattern)
		{
			return _GetEntries(path, searchPattern, true, false);
		}

		/// <summary>
		/// Gets the names of all files and subdirectories in a directory.
		/// </summary>
		public String[] GetFileSystemEntries(String path)
		{
			return GetFileSystemEntries(path, "*");
		}
		
		/// <summary>
		/// Gets the names of all files and subdirectories that match the specified search pattern.
		/// </summary>
		public String[] GetFileSystemEntries(String path, string searchPattern)
		{
			return _GetEntries(path, searchPattern, true, true);
		}
		
		/// <summary>
		/// Gets the names of all entries in the archive.
		/// </summary>
		public String[] GetAllEntries()
		{
			ZipFileEntry entry = null;
			ArrayList al = new ArrayList();
			for (int i = 0; i < m_zipEntries.Count; i++)
			{
				entry = (ZipFileEntry)m_zipEntries[i];
				if (!entry.IsRemoved())
					al.Add(entry.GetName(true));
			}
			return (string[])al.ToArray(typeof(String));
		}
		
		/// <summary>
		/// Returns the root portion of the archive.
		/// </summary>
		public String GetDirectoryRoot()
		{
			return @"\";
		}		

		/// <summary>
		/// Clean the temporary folder.
		/// </summary>
		public void CleanTemp()
		{
			String[] entries;
			entries = System.IO.Directory.GetFiles(m_Temp, "_rzl*.tmp");
			foreach (String path in entries)
			{
				System.IO.File.Delete(path); 
			}
		}

		/// <summary>
		/// Gets the <see cref="ZipFileAttributes"/> of file on specified path.
		/// </summary>
		public ZipFileAttributes GetAttributes(String fileName)
		{
			ZipFileAttributes attrib = null;
			fileName = _ParsePath(fileName, false);

			if (fileName == @"\")
			{
				attrib = new ZipFileAttributes();
				attrib.SetAttributes(FileAttributes.Directory);
				attrib.SetCompressedSize(0);
				attrib.SetCrc(0);
				attrib.SetModificationDate(DateTime.Now);
				attrib.SetSize(0);
			}
			else
			{
				ZipFileEntry entry = _GetZipFileEntry(fileName);
				if (entry == null)
					throw new System.IO.FileNotFoundException(fileName);

				attrib = new ZipFileAttributes();
				System.IO.FileAttributes attrsys = 0;
				if ((entry.m_flags & ZipFileFlags.ZipEntry_Directory) != 0)
					attrsys |= System.IO.FileAttributes.Directory;
				if ((entry.m_flags & ZipFileFlags.ZipEntry_Encrypted) != 0)
					attrsys |= System.IO.FileAttributes.Encrypted;
				if ((entry.m_flags & ZipFileFlags.ZipEntry_Stored) != 0)
					attrsys |= System.IO.FileAttributes.Archive;
				if ((entry.m_flags & ZipFileFlags.ZipEntry_Deflated) != 0)
					attrsys |= System.IO.FileAttributes.Compressed;

				attrib.SetAttributes(attrsys);
				attrib.SetCompressedSize(entry.m_compSize);
				attrib.SetCrc((int)entry.m_crc);
				attrib.SetModificationDate(entry.m_modDate);
				attrib.SetSize(entry.m_size);
			}
			return attrib;
		}

		/// <summary>
		/// Gets the CRC32 value of file on specified path.
		/// </summary>
		public int GetCrc(String fileName)
		{
			ZipFileEntry entry = _GetZipFileEntry(fileName);
			if (entry == null)
				throw new System.IO.FileNotFoundException(fileName);
			return (int)entry.m_crc;
		}

		/// <summary>
		/// Gets the modification date&amp;time of file on specified path.
		/// </summary>
		public DateTime GetModificationTime(String fileName)
		{
			ZipFileEntry entry = _GetZipFileEntry(fileName);
			if (entry == null)
				throw new System.IO.FileNotFoundException(fileName);
			return entry.m_modDate;
		}
		
		/// <summary>
		/// Creates a new directory.
		/// </summary>
		public void CreateDirectory(String path)
		{
			//resolve path
			path = _ParsePath(path, false);
			if(path.StartsWith(@"\"))
			{
				path = path.Remove(0,1);
			}
			if(!path.EndsWith(@"\"))
				path = path + @"\";
	
			// Parents are made first, outermost first, through recursion.
			String parent = GetEntryParent(path);
			if(parent != @"\" && parent != null)
			{
				CreateDirectory(parent);
			}

			if(Exist(path))
				return;
			else
			{
				ZipFileEntry entry = _CreateZipFileEntry(path, true);
				m_zipEntries.Add(entry);
				m_zipEntries.Sort(new ZipFileEntryLocalHeaderComparer());
				if(AutoUpdate)
					Update();
			}
		}

		/// <summary>
		/// Checks a file/directory with specified path.
		/// </summary>
		/// <returns>True if file/directory exists, otherwise false;</returns>
		public bool Exist(String path)
		{
			// The root and empty paths always exist.
			if (path == "" || path == @"\")
				path = null;

			if (path != null && _GetZipFileEntry(path) == null)
				return false;

			return true;
		}
		
		/// <summary>
		/// Deletes a file/directory in the archive.
		/// </summary>
		/// <exception cref="FileNotFoundException">Thrown when try to delete non-existent file.</exception>
		/// <exception cref="IOException">Thrown when directory is not empty or file is opened.</exception>
		private void _DeleteRecursive(string path)
		{
			// Children go first, because Delete refuses a folder that is not empty.
			string[] entries = GetDirectories(path);
			foreach (string entry in entries)
			{
				_DeleteRecursive(entry);
				Delete(entry);
			}

			entries = GetFiles(path);
			foreach (string entry in entries)
				Delete(entry);
		}

		/// <summary>
		/// Deletes file or directory on specified path. If directory, the all files in directory will be removed.
		/// </summary>
		/// <exception cref="FileNotFoundException">Thrown when try to delete non-existent file.</exception>
		/// <exception cref="IOException">Thrown when directory is not empty or file is opened.</exception>
		public void Delete(String path, bool recursive)
		{
			// AutoUpdate is switched off so the recursive deletes do not rewrite the archive once
			// per entry; it is put back and a single Update runs at the end. An exception leaves
			// it switched off.
			bool autoUpdate = AutoUpdate;
			AutoUpdate = false;

			if (recursive)
			{
				path = _ParsePath(path, false);
				ZipFileEntry entry = _GetZipFileEntry(path);
				if (entry == null)
					throw new System.IO.DirectoryNotFoundException(path);
				if (entry.IsDirectory())
					_DeleteRecursive(path);
			}

			Delete(path);

			AutoUpdate = autoUpdate;
			if (AutoUpdate)
				Update();
		}

		/// <summary>
		/// Deletes file or empty directory on specified path.
		/// </summary>
		/// <exception cref="FileNotFoundException">Thrown when try to delete non-existent file.</exception>
		/// <exception cref="IOException">Thrown when directory is not empty or file is opened.</exception>
		public void Delete(String path)
		{
			path = _ParsePath(path, false);

			ZipFileEntry entry = _GetZipFileEntry(path);
			if (entry == null)
				throw new System.IO.FileNotFoundException(path);
			// Removal only marks the entry; Update later drops its bytes.
			if (entry.IsDirectory() && GetFileSystemEntries(path).Length > 0)		
				throw new System.IO.IOException("Directory is not empty.");
			if (entry.IsOpened())		
				throw new System.IO.IOException("File is opened.");
	
			entry.Remove();

			if(AutoUpdate)
				Update();
		}

		/// <summary>
		/// Renames or moves a file or directory to a new location in archive.
		/// </summary>		
		public void Move(String sourceDirName, String destDirName)
		{
			String source = _ParsePath(sourceDirName,false);
			String dest = _ParsePath(destDirName,false);
			if(source.EndsWith(@"\"))
			{
				source=source.Remove(source.Length-1,1);
			}
			 
			if(dest.EndsWith(@"\"))
			{
				dest=dest.Remove(dest.Length-1,1);
			}

			if(source.StartsWith(@"\"))
			{
				source = source.Remove(0,1);
			}
			if(dest.StartsWith(@"\"))
			{
				dest = dest.Remove(0,1);
			}
			if (source == "" || dest == "")
				throw new System.ArgumentException();

			// The destination keeps its case for the new names, while the lowered copies are used
			// for matching only.
			String origDest = dest;
			if(m_caseSensitive == false)
			{
				source = source.ToLower();
				dest = dest.ToLower();
			}

			ZipFileEntry entry = _GetZipFileEntry(source);
			if(entry == null)
				throw new System.IO.FileNotFoundException(source);

			if(source == dest)
				return;

			if(entry.IsDirectory())
			{
				string[] srcParts = source.Split(new char[]{'\\'});
				string[] dstParts = dest.Split(new char[]{'\\'});
				// A folder may not move to a deeper path than its own.
				if(dstParts.Length > srcParts.Length)
					throw new ArgumentException("Invalid directory: " + origDest);

				// Renames the source folder and every entry inside it; parent folders and siblings
				// keep their names.
				foreach(ZipFileEntry entr in m_zipEntries)
				{
					string entrName = entr.GetName(m_caseSensitive);
					if(entrName == source || entrName.StartsWith(source + @"\"))
					{
						entr.Rename(origDest + entr.GetName(true).Remove(0,source.Length));
					}
				}
			}
			else
			{
				// The destination folder of a file must already exist; a top-level destination
				// needs no folder.
				String parentOfDest = GetEntryParent(dest);
				if(parentOfDest.StartsWith(@"\"))
					parentOfDest = parentOfDest.Remove(0,1);
				if(parentOfDest.EndsWith(@"\"))
					parentOfDest = parentOfDest.Remove(parentOfDest.Length-1,1);
				if(parentOfDest != "" && _GetZipFileEntry(parentOfDest) == null)
				{
					throw new System.IO.DirectoryNotFoundException(parentOfDest);
				}
				entry.Rename(origDest);
			}

			if(AutoUpdate)
				Update();
		}

		/// <summary>
		/// Updates the archive.
		/// </summary>
		public void Update()
		{
			// m_bDirty can already be set by a change to the comment; otherwise any dirty entry
			// that is actually written forces a rewrite.
			foreach (ZipFileEntry entry in m_zipEntries)
				if (entry.bDirty && entry.m_ignore == false )
				{
					m_bDirty = true;
					break;
				}
			if (!m_bDirty)
				return;
			
			if (Updating != null)
			{
				Updating(this, new EventArgs());
			}

			m_zipEntries.Sort(new ZipFileEntryLocalHeaderComparer());
			
			Renvaren.IO.Zip.Internals.EndDirectoryHeader ecdir = new Renvaren.IO.Zip.Internals.EndDirectoryHeader();
			// Finds the old end record again so that fields not set below are carried into the
			// rewritten record.
			ZipArchiveError ret = _ReadEndCentralDir(ecdir);
			if (ret != ZipArchiveError.OK)
				throw new System.IO.IOException(ret.ToString());
			ecdir.m_comment = m_Comment; 
			int offsetDelta = 0;
			int offsetShift = 0;
			m_parentStream.Seek(0, SeekOrigin.Begin);

			// Entries are in local header order, so each kept block is copied at or before its old
			// place; _CopyBlock(from, to, count) refuses moves toward the end. New entries are
			// written from their temp files at the current position, which assumes they sort after
			// every existing entry.
			for (int i = 0; i < m_zipEntries.Count; i++)
			{
				ZipFileEntry entry = (ZipFileEntry)m_zipEntries[i];
				if(entry.m_ignore == false)
				{
					// A new entry that was removed before any write is dropped from the list, and
					// i is stepped back to keep the loop on the next element.
					if (entry.m_new)
					{
						if (entry.IsRemoved())
						{
							m_zipEntries.RemoveAt(i);
							i--;
							continue;
						}

						_WriteLocalHeader(entry);
						_CopyBlock(entry);
						if((entry.m_flags & ZipFileFlags.ZipEntry_Extended) !=0)
							_WriteExtentedHeader(entry);
					}
					else
					{
						// Earlier entries whose local header grew pushed this entry's data further
						// along the stream, so its stored offset is moved by the same amount
						// before it is read.
						entry.m_offsetToLocalHeader += offsetShift;
	
						m_parentStream.Seek(entry.m_offsetToLocalHeader, SeekOrigin.Begin); 

						Renvaren.IO.Zip.Internals.LocalFileHeader lfhead = new Renvaren.IO.Zip.Internals.LocalFileHeader();
						if (lfhead.Read(m_parentStream) != 30)
							throw new System.IO.IOException(ZipArchiveError.Read.ToString());

						m_parentStream.Seek(entry.m_offsetToLocalHeader, SeekOrigin.Begin); 

						if (entry.IsRemoved())
						{
							// Steps back over the bytes already freed so the next kept entry is
							// written directly after the last one kept. offsetDelta grows by the
							// whole local block of this removed entry: 30 bytes of fixed header,
							// the name, the extra field and the compressed data.
							m_parentStream.Seek(-offsetDelta, SeekOrigin.Current);
							offsetDelta += 30 + (int)lfhead.m_nameLength + (int)lfhead.m_extraLength + (int)lfhead.m_compSize;
							m_zipEntries.RemoveAt(i);
							i--;
						}
						else
						{
							int oldOffset = entry.m_offsetToLocalHeader;
							int oldBlockSize = 30 + (int)lfhead.m_nameLength + (int)lfhead.m_extraLength + (int)entry.m_compSize;
							
							entry.m_offsetToLocalHeader -= offsetDelta;
							m_parentStream.Seek(entry.m_offsetToLocalHeader, SeekOrigin.Begin); 

							if (entry.bDirty)
							{
								int newBlockSize = _GetEntryHeaderSize(entry);
								int oldHeaderSize = 30 + (int)lfhead.m_nameLength + (int)lfhead.m_extraLength;
								// A dirty entry gets a header rebuilt from its current name. If
								// the freed gap before it cannot hold the new header and the
								// header is larger, the rest of the file is shifted forward and
								// offsetShift records it for later entries. If the header is
								// smaller, the difference joins the gap and the old header size is
								// kept.
								if (offsetDelta < newBlockSize) //there's no space for new local header
								{
									int curr = (int)m_parentStream.Position;
									if (newBlockSize > oldHeaderSize) // new local file header is bigger than original, the following data are shifted
									{
										_CopyBlock(oldOffset + oldHeaderSize, oldOffset + newBlockSize);
										m_parentStream.Seek(curr, SeekOrigin.Begin);
										offsetShift += newBlockSize - oldHeaderSize;
									}
									else //original block is bigger than new header
									{
										offsetDelta += oldHeaderSize - newBlockSize;
										newBlockSize = oldHeaderSize;
									}
								}
								else
									newBlockSize = oldHeaderSize;
								
								// After the header is rewritten, only the compressed data is left
								// to copy, so the source skips the header and the count drops to
								// the compressed size.
								oldOffset += newBlockSize;
								oldBlockSize = (int)entry.m_compSize;

								_WriteLocalHeader(entry);
							}

							int curr2 = (int)m_parentStream.Position;

							ret = _CopyBlock(oldOffset, curr2, oldBlockSize);
							if (ret != ZipArchiveError.OK)
								throw new System.IO.IOException(ret.ToString());
						}
					}
				}
			}

			// The central directory is rewritten right after the last local block. Entries marked
			// m_ignore, the folders made up only to fill the tree, are never written.
			int centralDirStart = (int)m_parentStream.Position;
			int numEntries = 0;
			foreach(ZipFileEntry entry in m_zipEntries)
			{
				if(!entry.m_ignore)
				{
					_WriteZipFileEntry(entry);
					numEntries++;
				}
			}
			int pos = (int)m_parentStream.Position;

			int sizeCentralDir = pos - centralDirStart;
			// The counts are cast to ushort, so more than 65535 entries would wrap.
			ecdir.m_numEntries = (ushort)numEntries;
			ecdir.m_totalNumEntries = (ushort)numEntries;
			ecdir.m_size = sizeCentralDir;
			ecdir.m_offsetToStart = centralDirStart;
			ecdir.m_offset = (int)m_parentStream.Position;
			_WriteEndCentralDir(ecdir);

			// Cuts off whatever the old, longer layout left behind the new end of central
			// directory record.
			m_parentStream.SetLength(m_parentStream.Position);
			m_bDirty = false;

			if (Updated != null)
				Updated(this, new System.EventArgs());
		}

		/// <summary>
		/// Extracts a single archive entry into the destination folder.
		/// </summary>
		private void _Extract(string sourcePath, string destPath, string password, ProgressDelegate progress)
		{
			ZipStream zipStream = null;
			System.IO.FileStream fileStream = null;
			try
			{
				zipStream = OpenFile(sourcePath, ZipFileMode.Extract, password);
				string destDir = _ParsePath(destPath + @"\" + GetEntryParent(sourcePath), true);
				System.IO.Directory.CreateDirectory(destDir);
				string destFile = _ParsePath(destPath + @"\" + sourcePath, true);
				fileStream = new System.IO.FileStream(destFile, System.IO.FileMode.Create, System.IO.FileAccess.Write);

				// total is at least 1 so the percentage never divides by zero on empty entries.
				long total = zipStream.Length > 0 ? zipStream.Length : 1;
				int read;
				while (zipStream.Length > 0)
				{
					read = zipStream.Read(BLOCK, 0, BLOCK_SIZE);
					fileStream.Write(BLOCK, 0, read);
					if (progress != null)
						progress(this, sourcePath, (int)(zipStream.Position * 100 / total));
					// A short read is taken as the end of the entry's data.
					if (read < BLOCK_SIZE)
						break;
				}

				int crc = zipStream.Crc;
				// The CRC of the extracted data must equal the CRC the central directory holds for
				// the entry.
				if (crc != GetCrc(sourcePath))
					throw new ArchiveCorruptedException("Invalid CRC.");
			}
			finally
			{
				if (zipStream != null)
					zipStream.Close();
				if (fileStream != null)
					fileStream.Close();
			}
		}

		/// <summary>
		/// Extracts all entries of an archive directory into the destination folder.
		/// </summary>
		private void _ExtractEnumeration(string sourcePath, string destPath, string password, ProgressDelegate progress)
		{
			string[] entries = GetDirectories(sourcePath);
			foreach (string entry in entries)
			{
				string dir = _ParsePath(destPath + @"\" + entry, true);
				System.IO.Directory.CreateDirectory(dir);
				_ExtractEnumeration(entry, destPath, password, progress);
			}

			entries = GetFiles(sourcePath);
			foreach (string entry in entries)
				_Extract(entry, destPath, password, progress);
		}

		/// <summary>
		/// Extracts a file or directory from the archive into the destination folder.
		/// </summary>
		public void Extract(string sourcePath, string destPath, ProgressDelegate progress)
		{
			Extract(sourcePath, destPath, "", progress);
		}

		/// <summary>
		/// Extracts a file or directory from the archive into the destination folder.
		/// </summary>
		/// <param name="sourcePath">Path to the entry in the archive.</param>
		/// <param name="destPath">Destination folder.</param>
		/// <param name="password">The decryption password.</param>
		/// <param name="progress">Progress callback, can be null.</param>
		public void Extract(string sourcePath, string destPath, string password, ProgressDelegate progress)
		{
			sourcePath = _ParsePath(sourcePath, false);
			bool isDir = false;
			if (sourcePath == @"\")
				isDir = true;
			else
			{
				ZipFileAttributes attrib = GetAttributes(sourcePath);
				isDir = (attrib.Attributes & FileAttributes.Directory) != 0;
			}

			if (!isDir)
				_Extract(sourcePath, destPath, password, progress);
			else
				_ExtractEnumeration(sourcePath, destPath, password, progress);

			if (AutoUpdate)
				Update();
		}

		/// <summary>
		/// Adds a single file into the archive directory.
		/// </summary>
		private void _Add(string sourcePath, string destPath, string password, bool replace, ProgressDelegate progress, int compLevel)
		{
			CreateDirectory(destPath);
			System.IO.FileStream fileStream = null;
			ZipStream zipStream = null;
			try
			{
				fileStream = new System.IO.FileStream(sourcePath, System.IO.FileMode.Open, System.IO.FileAccess.Read);
				string entryName = _ParsePath(destPath + @"\" + System.IO.Path.GetFileName(sourcePath), false);
				zipStream = OpenFile(entryName, replace ? ZipFileMode.Replace : ZipFileMode.Add, password, compLevel);

				long total = fileStream.Length > 0 ? fileStream.Length : 1;
				int read;
				do
				{
					read = fileStream.Read(BLOCK, 0, BLOCK_SIZE);
					zipStream.Write(BLOCK, 0, read);
					if (progress != null)
						progress(this, entryName, (int)(fileStream.Position * 100 / total));
				} while (read >= BLOCK_SIZE);
			}
			finally
			{
				if (fileStream != null)
					fileStream.Close();
				if (zipStream != null)
				{
					zipStream.Close();
					// The temp file under the zip stream is closed separately here.
					zipStream.BaseStream.Close();
				}
			}
		}

		/// <summary>
		/// Adds a whole folder into the archive directory.
		/// </summary>
		private void _AddEnumeration(string sourcePath, string destPath, string password, bool replace, ProgressDelegate progress, int compLevel)
		{
			CreateDirectory(destPath);
			string[] entries = System.IO.Directory.GetDirectories(sourcePath);
			foreach (string entry in entries)
				_AddEnumeration(entry, destPath + @"\" + GetEntryName(entry), password, replace, progress, compLevel);

			entries = System.IO.Directory.GetFiles(sourcePath);
			foreach (string entry in entries)
				_Add(entry, destPath, password, replace, progress, compLevel);
		}

		/// <summary>
		/// Adds a file or folder into the archive.
		/// </summary>
		public void Add(string sourcePath, string destPath, bool replace, ProgressDelegate progress)
		{
			Add(sourcePath, destPath, "", replace, progress);
		}

		/// <summary>
		/// Adds a file or folder into the archive.
		/// </summary>
		public void Add(string sourcePath, string destPath, bool replace, int compLevel, ProgressDelegate progress)
		{
			Add(sourcePath, destPath, "", replace, compLevel, progress);
		}

		/// <summary>
		/// Adds a file or folder into the archive. Uses a compression level setted to <see cref="ZipStream.DefaultCompression"/>
		/// </summary>
		public void Add(string sourcePath, string destPath, string password, bool replace, ProgressDelegate progress)
		{
			Add(sourcePath, destPath, password, replace, ZipStream.DefaultCompression, progress);
		}

		/// <summary>
		/// Adds a file or folder into the archive.
		/// </summary>
		/// <param name="sourcePath">Path to the file or folder on the file system.</param>
		/// <param name="destPath">Destination directory in the archive.</param>
		/// <param name="password">The encryption password.</param>
		/// <param name="replace">Whether existing entries are replaced.</param>
		/// <param name="compLevel">Level of compression to use.</param>
		/// <param name="progress">Progress callback, can be null.</param>
		public void Add(string sourcePath, string destPath, string password, bool replace, int compLevel, ProgressDelegate progress)
		{
			bool autoUpdate = AutoUpdate;
			AutoUpdate = false;

			destPath = _ParsePath(destPath, false);
			// A trailing backslash is removed so Directory.Exists and GetFileName see the plain
			// name.
			if (sourcePath != @"\" && sourcePath.EndsWith(@"\"))
				sourcePath = sourcePath.Remove(sourcePath.Length - 1, 1);

			bool isDir = System.IO.Directory.Exists(sourcePath);
			if (!isDir)
				_Add(sourcePath, destPath, password, replace, progress, compLevel);
			else
				_AddEnumeration(sourcePath, destPath, password, replace, progress, compLevel);

			AutoUpdate = autoUpdate;
			if (AutoUpdate)
				Update();
		}

		#endregion // Public methods
		

		#region Public properties
		
		
		/// <summary>
		/// Gets or sets a value indicating whether the archive is updated immediately after each actions that change the archive structure (e.g., <see cref="CreateDirectory"/>).
		/// </summary>
		public bool AutoUpdate
		{
			set
			{
				if (m_autoUpdate != value)
					m_autoUpdate = value;
			}
			get {return m_autoUpdate;}
		}
		
		/// <summary>
		/// Gets or sets the archive comment.
		/// </summary>
		public String Comment
		{					
			set 
			{
				// Setting a different comment marks the archive dirty even when no entry changed.
				if (m_Comment != value)
				{
					m_Comment = value;
					m_bDirty = true;
				}
			}
			get {return m_Comment;}
		}

		/// <summary>
		/// Gets or sets the current temporary folder.
		/// </summary>
		public string Temp
		{
			set { m_Temp = value; }
			get { return m_Temp; }
		}

		/// <summary>
		/// Gets the filename and path of this archive.
		/// </summary>
		public string Name
		{
			set
			{ 
				m_Name = value; 
			}
			get
			{
				return m_Name;
			}
		}
		
		/// <summary>
		/// Gets or sets a System.Text.Encoding, which defines the preffered encoding to travel strings with.
		/// </summary>
		public static Encoding Encoding
		{
			// The encoding is static and shared by every archive, for names and comments alike.
			set
			{
				m_Encoding = value;
			}
			get 
			{
				return m_Encoding;
			}
		}
		#endregion //Public properties


		#region Private methods
		
		/// <summary>
		/// Copy block of bytes.
		/// </summary>
		private ZipArchiveError _CopyBlock(int from, int to, int count)
		{		

			// Only moves data toward the start of the stream; the copy runs front to back in
			// blocks, so overlapping regions stay correct when the destination lies before the
			// source.
			if (to > from)
				return ZipArchiveError.Corrupt; //data can only be moved towards the start

			if (from == to)
			{
				m_parentStream.Seek(to+count, SeekOrigin.Begin);
				return ZipArchiveError.OK;
			}

			int blockSize;
			do
			{
				blockSize = BLOCK_SIZE;
				if (count < BLOCK_SIZE)
					blockSize = count;
				//read block
				m_parentStream.Seek(from, SeekOrigin.Begin);
				m_parentStream.Read(BLOCK, 0, blockSize);
				//write block
				m_parentStream.Seek(to, SeekOrigin.Begin);
				m_parentStream.Write(BLOCK, 0, blockSize);

				from += blockSize;
				to += blockSize;
				count -= blockSize;
		
			} while (count > 0);

			return ZipArchiveError.OK;
		}
		/// <summary>
		/// Copies stream from starting position. The length of stream to copy is calculated.
		/// </summary>
		/// <returns></returns>
		private ZipArchiveError _CopyBlock(int from, int to)
		{		
			// Only moves data toward the end of the stream; the backward copy order below depends
			// on it.
			if (to < from)
				return ZipArchiveError.Corrupt; //data can only be moved towards the end

			if (from == to)
				return ZipArchiveError.OK;

			// Moves everything from 'from' to the end of the stream toward the end, copying back
			// to front so an overlapping tail is not overwritten before it is read. Example:
			// length 100, from 40, to 50 gives count 60, the stream grows to 110 and the last
			// block is copied first.
			int count = (int)m_parentStream.Length - from;
			if (m_parentStream.Length < to + count)
				m_parentStream.SetLength(to + count);
			from += count;
			to += count;

			int blockSize;
			do
			{
				blockSize = BLOCK_SIZE;
				if (count < BLOCK_SIZE)
					blockSize = count;
				//read block
				m_parentStream.Seek(from-blockSize, SeekOrigin.Begin);
				m_parentStream.Read(BLOCK, 0, blockSize);
				//write block
				m_parentStream.Seek(to-blockSize, SeekOrigin.Begin);
				m_parentStream.Write(BLOCK, 0, blockSize);

				from -= blockSize;
				to -= blockSize;
				count -= blockSize;
		
			} while (count > 0);

			return ZipArchiveError.OK;
		}
		/// <summary>
		/// Copies the temporary file of the entry to the current position of the archive.
		/// </summary>
		private ZipArchiveError _CopyBlock(ZipFileEntry entry)
		{
			if (entry.m_tempFile == "" || entry.m_tempFile == null)
				return ZipArchiveError.OK;

			System.IO.FileStream tmpStream = null;
			try
			{
				tmpStream = new System.IO.FileStream(entry.m_tempFile, System.IO.FileMode.Open, System.IO.FileAccess.Read, System.IO.FileShare.None);
				int blockSize = BLOCK_SIZE;
				
				// A read shorter than a full block ends the copy.
				while (blockSize == BLOCK_SIZE)
				{
					blockSize = tmpStream.Read(BLOCK, 0, BLOCK_SIZE);
					m_parentStream.Write(BLOCK, 0, blockSize);
				}
			}
			finally
			{
				if (tmpStream != null)
					tmpStream.Close();
			}

			// The temp file is deleted once its data is in the archive.
			System.IO.File.Delete(entry.m_tempFile);

			return ZipArchiveError.OK;
		}

		/// <summary>
		/// Get all file names from "central directory" into array "m_zipEntries".
		/// </summary>
		private ZipArchiveError _GetZipFileList(Renvaren.IO.Zip.Internals.EndDirectoryHeader ecdir)
		{
			//we don't support multi-part arcs
			if (ecdir.m_centralDirectoryStartDiskNumber != 0 || ecdir.m_diskNumber != 0)
				return ZipArchiveError.NoMultiPart;

			int i;
			int numEntries = ecdir.m_numEntries;
			int oldOffset;
							
			// Calculate start of "central directory" in file
			oldOffset = ecdir.m_offset - ecdir.m_size;
			
			// A computed start that lies before the recorded offset means the sizes contradict
			// each other and the archive is rejected.
			if (oldOffset >= ecdir.m_offsetToStart)
				ecdir.m_offsetToStart = oldOffset;
			else
				return ZipArchiveError.Corrupt;

			m_parentStream.Seek(ecdir.m_offsetToStart, SeekOrigin.Begin);
			// Read "central directory"
			for (i = 0; i < numEntries; i++)
			{
				Renvaren.IO.Zip.Internals.CentralDirectoryHeader cdirHeader = new Renvaren.IO.Zip.Internals.CentralDirectoryHeader();
				ZipFileEntry entry = new ZipFileEntry();
				entry.Update += new System.EventHandler(this._OnEntryUpdate);					
				ZipArchiveError ret = _ReadZipFileEntry(i, cdirHeader, entry);
				if (ret != ZipArchiveError.OK)
					return ret;

				m_zipEntries.Add(entry);
			}		
	
			//create "dummy folders"
			ArrayList zipEntries = (ArrayList)m_zipEntries.Clone();
			for (int i2 = 0; i2 < zipEntries.Count; i2++)
			{
				Renvaren.IO.Zip.Internals.ZipFileEntry entry = (ZipFileEntry)zipEntries[i2];
				_AddDummyFolder(entry.m_fileName);
			}
			return ZipArchiveError.OK;
		}

		/// <summary>
		/// Makes a parent folder entry for each path whose folders were never stored, so searches
		/// and Exist can walk the tree. These entries are marked m_ignore and are never written
		/// back. The recursion stops at the root.
		/// </summary>
		private bool _AddDummyFolder(string fileName)
		{
			string parent = GetEntryParent(fileName);
			parent = _ParsePath(parent, false);
			ZipFileEntry entry = _GetZipFileEntry(parent);
			if(!parent.EndsWith(@"\"))
				parent += @"\";	
		
			if(entry == null)
			{
				if(parent != @"\")
				{
					_AddDummyFolder(parent);
				}
				ZipFileEntry entr = _CreateZipFileEntry(parent, true);
				entr.m_ignore = true;
				m_zipEntries.Add(entr);
			}
			return true;
		}

		/// <summary>
		/// Reads ZipFileEntry from "Central directory" at current position in m_parentStream.
		/// </summary>
		private ZipArchiveError _ReadZipFileEntry(int index, Renvaren.IO.Zip.Internals.CentralDirectoryHeader cdir, ZipFileEntry entry)
		{		
			int startPos = (int)m_parentStream.Position;


			//read central directory header
			ZipArchiveError ret = _ReadCentralDirEntry(cdir);
			if (ret != ZipArchiveError.OK)
				return ret;		
			
			entry.m_offsetToCentralDir = startPos;
			entry.m_offsetToLocalHeader = cdir.m_offsetToLocalHeader;
			entry.m_modDate = _MSDosTimeToDatetime(cdir.m_modDate);
			entry.m_size = cdir.m_size;
			entry.m_compSize = cdir.m_compSize;
			entry.m_crc = cdir.m_crc32;
			entry.m_flags = (ZipFileFlags)0;

			// Bit 0x10 of the external attributes is the DOS directory flag.
			bool isDir = ((cdir.m_externalAttr & 0x10) == 0x10);
			if (isDir)
				entry.m_flags |= ZipFileFlags.ZipEntry_Directory;
			// General purpose bit 0 marks encryption and bit 3 marks a data descriptor that
			// follows the data.
			if ((cdir.m_flags & 1) != 0)
				entry.m_flags |= ZipFileFlags.ZipEntry_Encrypted;
			if ((cdir.m_flags & 8) != 0)
				entry.m_flags |= ZipFileFlags.ZipEntry_Extended;
			// Method 8 means deflate; every other method is treated as stored.
			if (cdir.m_compMethod == 8) //defate
				entry.m_flags |= ZipFileFlags.ZipEntry_Deflated;
			else					  //store
				entry.m_flags |= ZipFileFlags.ZipEntry_Stored;
				
			if (cdir.m_nameLength > 0)
			{
				byte[] aa = new byte[cdir.m_nameLength];					
				if (m_parentStream.Read(aa, 0, cdir.m_nameLength) != cdir.m_nameLength)
				{
					aa = null;
					return ZipArchiveError.Read;
				}
				entry.m_fileName = Encoding.GetString(aa, 0, cdir.m_nameLength);

				//use backslash as directory separator
				entry.m_fileName = entry.m_fileName.Replace("/", @"\");
				if(entry.m_fileName.StartsWith(@"\"))
					entry.m_fileName = entry.m_fileName.Remove(0,1);

				if(isDir && entry.m_fileName.EndsWith(@"\"))
					entry.m_fileName = entry.m_fileName.Remove(entry.m_fileName.Length-1,1);

				entry.m_level = _PathToLevel(entry.m_fileName);
			}
			else
			{
				// An entry with no name gets a placeholder built from its index so it can still be
				// found.
				entry.m_fileName = String.Format("Stdin{0}", index);
				entry.m_level = 0;
			}

			// Name, extra field and comment are each counted in 16-bit fields; a combined length
			// above ushort.MaxValue is treated as corrupt.
			int extraSize = cdir.m_extraLength + cdir.m_commentLength;
			if (extraSize + cdir.m_nameLength > ushort.MaxValue)
				return ZipArchiveError.Corrupt;

			if (cdir.m_extraLength > 0)
			{
				entry.m_extraBytes = new byte[cdir.m_extraLength];
				if (m_parentStream.Read(entry.m_extraBytes, 0, cdir.m_extraLength) != cdir.m_extraLength)
				{
					entry.m_extraBytes = null;
					return ZipArchiveError.Read;
				}
			}

			if (cdir.m_commentLength > 0)
			{
				byte[] comment = new byte[cdir.m_commentLength];
				if (m_parentStream.Read(comment, 0, cdir.m_commentLength) != cdir.m_commentLength)
				{
					entry.m_comment = "";
					return ZipArchiveError.Read;
				}
				entry.m_comment = Encoding.GetString(comment, 0, cdir.m_commentLength);
			}

			return ZipArchiveError.OK;
		}
		/// <summary>
		/// Writes central directory structure at actual position in m_parentStream.
		/// </summary>
		private ZipArchiveError _WriteZipFileEntry(ZipFileEntry entry)
		{
			Renvaren.IO.Zip.Internals.CentralDirectoryHeader cdir = new Renvaren.IO.Zip.Internals.CentralDirectoryHeader();
			
			cdir.m_offsetToLocalHeader = entry.m_offsetToLocalHeader;
			cdir.m_modDate = _DatetimeToMSDosTime(entry.m_modDate);
			cdir.m_size = entry.m_size;
			cdir.m_compSize = entry.m_compSize;
			cdir.m_crc32 = entry.m_crc;
			cdir.m_flags = 0;
			cdir.m_externalAttr = 0;
			if ((entry.m_flags & ZipFileFlags.ZipEntry_Directory) != 0) //dir
				cdir.m_externalAttr |= 0x10;
			if ((entry.m_flags & ZipFileFlags.ZipEntry_Encrypted) != 0) //encrypted
				cdir.m_flags |= 1;
			if ((entry.m_flags & ZipFileFlags.ZipEntry_Extended) != 0) //local header followed by a data descriptor
				cdir.m_flags |= 8;
			if ((entry.m_flags & ZipFileFlags.ZipEntry_Deflated) !=0)
				cdir.m_compMethod = 8; //deflate
			else
				cdir.m_compMethod = 0;

			byte[] fileName = string.IsNullOrEmpty(entry.m_fileName) ? null : Encoding.GetBytes(entry.m_fileName);
			if (fileName == null)
				cdir.m_nameLength = 0;
			else
				cdir.m_nameLength = (ushort)fileName.Length;

			if (entry.m_extraBytes == null)
				cdir.m_extraLength = 0;
			else
				cdir.m_extraLength = (ushort)entry.m_extraBytes.Length;

			byte[] comment = string.IsNullOrEmpty(entry.m_comment) ? null : Encoding.GetBytes(entry.m_comment);
			if (comment == null)
				cdir.m_commentLength = 0;
			else
				cdir.m_commentLength = (ushort)comment.Length;

			// The central directory offset is recorded before the header is written at that
			// position.
			entry.m_offsetToCentralDir = (int)m_parentStream.Position;
			cdir.Write(m_parentStream); //write central directory header

			if (cdir.m_nameLength > 0) //write file name for this entry
				m_parentStream.Write(fileName, 0, fileName.Length);
			if (cdir.m_extraLength > 0) //write extended info for this entry
				m_parentStream.Write(entry.m_extraBytes, 0, entry.m_extraBytes.Length);
			if (cdir.m_commentLength > 0) //write file comment for this entry
				m_parentStream.Write(comment, 0, comment.Length);

			// After being written, the entry counts as existing and clean, and its temp file
			// reference is cleared.
			entry.m_new = false;
			entry.m_tempFile = "";
			entry.bDirty = false;
			return ZipArchiveError.OK;
		}		
		/// <summary>
		/// Create new ZipFileEntry with new file's name inside like "dir/subdir/file".
		/// </summary>
		private ZipFileEntry _CreateZipFileEntry(String name, bool bDir)
		{
			if(name.StartsWith(@"\"))
			{
				name = name.Remove(0,1);
			}
			if(name.EndsWith(@"\"))
			{
				name = name.Remove(name.Length-1,1);
			}

			ZipFileEntry entry = new ZipFileEntry();
			entry.Update += new System.EventHandler(this._OnEntryUpdate);
			entry.m_fileName = name;
			entry.bDirty = true;
			entry.m_new = true;

			if(bDir)
				entry.m_flags |= ZipFileFlags.ZipEntry_Directory;

			return entry;
		}
		/// <summary>
		///  Get entry by name
		/// </summary>
		private ZipFileEntry _GetZipFileEntry(String filename)
		{
			if(filename.StartsWith(@"\"))
			{
				filename = filename.Remove(0,1);
			}
			if(filename.EndsWith(@"\"))
			{
				filename = filename.Remove(filename.Length-1,1);
			}

			if(m_caseSensitive == false)
				filename = filename.ToLower();
			foreach (ZipFileEntry entry in m_zipEntries)
				if (entry.GetName(m_caseSensitive) == filename && !entry.IsRemoved())
					return entry;

			return null;
		}

		private ZipArchiveError _ReadCentralDirEntry(Renvaren.IO.Zip.Internals.CentralDirectoryHeader cdir)
		{
			if (cdir.Read(m_parentStream) != 46)
				return ZipArchiveError.Read;

			if (cdir.m_sig != 0x02014b50)
				return ZipArchiveError.InvalidSignature;

			return ZipArchiveError.OK;
		}

		/// <summary>
		/// This function Reads end central directory record into ecdir from address rec. Assume file pointer is on end of central directory record.
		/// </summary>
		private ZipArchiveError _ReadEndCentralDir(Renvaren.IO.Zip.Internals.EndDirectoryHeader rec)
		{		
			byte[] buffer = new byte[4];
			int i;

			i = 0;
			// The fixed part of the end of central directory record is 22 bytes, a 4-byte
			// signature and 18 more. The scan starts where a record with no comment would begin
			// and steps back one byte at a time.
			int startPos = (int)m_parentStream.Length - 18 - 4;
	
			if (startPos < 0)
				return ZipArchiveError.InvalidSignature;

			int maxPos;
			// At most 0x0fff + 1 positions are tried, so a record sitting behind a longer archive
			// comment is not found and InvalidSignature is returned.
			if (0x0fff < startPos)
				maxPos = 0x0fff;
			else
				maxPos = startPos;

			for (int j = 0; j <= maxPos; j++)
			{
				i = (int)m_parentStream.Seek(startPos - j, SeekOrigin.Begin);
				long test = m_parentStream.Read(buffer, 0, 4);
				if (test != 4)
					return ZipArchiveError.Read;

				// Signature bytes are put together little-endian, the byte order of zip headers.
				int val = (buffer[3] << 24)
							| (buffer[2] << 16)
							| (buffer[1] << 8)
							| buffer[0];
				if (val == 0x06054b50)
				{
					if (rec.Read(m_parentStream) != 18)
						return ZipArchiveError.Read;

					// rec.m_offset keeps the position of the signature; _GetZipFileList later
					// subtracts the central directory size from it.
					rec.m_offset = i;
					return ZipArchiveError.OK;				
				}
			}
			return ZipArchiveError.InvalidSignature;
		}

		/// <summary>
		/// This function writes the EndCentralDir record into file.
		/// </summary>
		private ZipArchiveError _WriteEndCentralDir(Renvaren.IO.Zip.Internals.EndDirectoryHeader rec)
		{
			m_parentStream.Seek(rec.m_offset, SeekOrigin.Begin);
			rec.Write(m_parentStream);

			return ZipArchiveError.OK;
		}

		/// <summary>
		///  Writes local header into m_parentStream at actual position.
		/// </summary>
		private ZipArchiveError _WriteLocalHeader(ZipFileEntry entry)
		{
			// The local header offset becomes the position where the header is about to be
			// written.
			entry.m_offsetToLocalHeader = (int)m_parentStream.Position;

			Renvaren.IO.Zip.Internals.LocalFileHeader lfhead = new Renvaren.IO.Zip.Internals.LocalFileHeader();
	
			lfhead.m_modDate = _DatetimeToMSDosTime(entry.m_modDate);
			lfhead.m_size = entry.m_size;
			lfhead.m_compSize = entry.m_compSize;
			lfhead.m_crc32 = entry.m_crc;
			lfhead.m_flags = 0;
			if ((entry.m_flags & ZipFileFlags.ZipEntry_Encrypted) != 0) //encrypted
				lfhead.m_flags |= 1;
			if ((entry.m_flags & ZipFileFlags.ZipEntry_Extended) != 0) //local header followed by a data descriptor
				lfhead.m_flags |= 8;
			if ((entry.m_flags & ZipFileFlags.ZipEntry_Deflated) !=0)
					lfhead.m_compMethod = 8; //deflate
				else
					lfhead.m_compMethod = 0;

			byte[] fileName = string.IsNullOrEmpty(entry.m_fileName) ? null : Encoding.GetBytes(entry.m_fileName); 
			if (fileName == null)
				lfhead.m_nameLength = 0;
			else
				lfhead.m_nameLength = (ushort)fileName.Length;

			if (entry.m_extraBytes == null)
				lfhead.m_extraLength = 0;
			else
				lfhead.m_extraLength = (ushort)entry.m_extraBytes.Length;

			//local header size is constant size 30 for zip file format
			lfhead.Write(m_parentStream);
			if (lfhead.m_nameLength > 0) //write file name for this entry
				m_parentStream.Write(fileName, 0, fileName.Length);
			if (lfhead.m_extraLength > 0) //write extended info for this entry
				m_parentStream.Write(entry.m_extraBytes, 0, entry.m_extraBytes.Length);
			return ZipArchiveError.OK;
		}

		/// <summary>
		///  Writes extended header into m_parentStream at actual position.
		/// </summary>
		private ZipArchiveError _WriteExtentedHeader(ZipFileEntry entry)
		{
			Renvaren.IO.Zip.Internals.ExtendedFileHeader efhead = new Renvaren.IO.Zip.Internals.ExtendedFileHeader();
		
			efhead.m_crc32 = entry.m_crc;
			efhead.m_size = entry.m_size;
			efhead.m_compSize = entry.m_compSize;
						
			efhead.Write(m_parentStream);

			return ZipArchiveError.OK;
		}
		
		/// <summary>
		/// Gets size of the header entry.
		/// </summary>
		private int _GetEntryHeaderSize(ZipFileEntry entry)
		{
			// Counts name characters, not encoded bytes; these match only for single-byte
			// encodings.
			int bytes = 30;
			if(entry.m_fileName != null)
				bytes += entry.m_fileName.Length; 
			if (entry.m_extraBytes != null)
				bytes += entry.m_extraBytes.Length;
			return bytes;
		}
		
		/// <summary>
		/// Determines level by path.
		/// </summary>
		private byte _PathToLevel(string path)
		{
			byte level = 0;
			int i = 0;

			// Counts '/' separators that are not the last character. Names read from the archive
			// already use '\' at this point.
			while ((i = path.IndexOf('/', i + 1)) >= 0)
			{
				if (i != path.Length -1)
					level++;
			}
			return level;
		}

		/// <summary>
		/// Gets the entries in current path.
		/// Supported wildcards: 
		///		* - matches any character sequence
		///		? - matches any singel character
		/// </summary>
		private string[] _GetEntries(String path, string searchPattern, bool bIncludeDirs, bool bIncludeFiles)
		{
			ZipFileEntry entry = null;

			if (path == null || path == "")
				path = @"\";

			if (searchPattern == null)
				searchPattern = "*";

			if (path != @"\" && path.EndsWith(@"\"))
				path = path.Remove(path.Length-1,1);
			if (path != @"\" && path.StartsWith(@"\"))
				path = path.Remove(0,1);

			// A folder that is not the root has to exist as an entry, dummy folders included.
			if (path != @"\" && _GetZipFileEntry(path) == null)
				throw new System.IO.DirectoryNotFoundException(path);

			if(m_caseSensitive == false)
			{							
				path = path.ToLower();
				searchPattern = searchPattern.ToLower();
			}

			ArrayList al = new ArrayList();
			for (int i = 0; i < m_zipEntries.Count; i++)
			{
				entry = (ZipFileEntry)m_zipEntries[i];
				String fileName = entry.GetName(m_caseSensitive);
				if(bIncludeDirs == false && entry.IsDirectory())
					continue;
				if(bIncludeFiles == false && entry.IsDirectory() != true)
					continue;

				String parent = GetEntryParent(fileName);
				if(parent == null)
					continue;
				if(parent != @"\" && parent.EndsWith(@"\"))
				parent = parent.Remove(parent.Length - 1, 1);

				if (entry.IsRemoved())
					continue;
				// Only direct children of path are listed; names are compared in lower case unless
				// m_caseSensitive is set.
				if (parent == path)
					if(_Filter(GetEntryName(fileName), searchPattern))
						al.Add(entry.GetName(true));
			}
			return (string[])al.ToArray(typeof(String));
		}

		/// <summary>
		/// Converts MS-DOS date and time to <see cref="DateTime"/>.
		/// </summary>
		private DateTime _MSDosTimeToDatetime(uint dosDateTime)
		{
			if (dosDateTime == 0)
				return new DateTime();

			// DOS layout: bits 25-31 hold years since 1980, 21-24 the month, 16-20 the day, 11-15
			// the hour, 5-10 the minute and 0-4 the seconds divided by 2. A value of 0 gives
			// DateTime's default.
			return new DateTime((int)(((dosDateTime >> 25) & 0x7f) + 1980),
				(int)((dosDateTime >> 21) & 0xf),
				(int)((dosDateTime >> 16) & 0x1f),
				(int)((dosDateTime >> 11) & 0x1f),	
				(int)((dosDateTime >> 5) & 0x3f),
				(int)((dosDateTime & 0x1f) * 2));
		}

		/// <summary>
		/// Converts <see cref="DateTime"/> to MS-DOS date and time.
		/// </summary>
		private uint _DatetimeToMSDosTime(DateTime datetime)
		{
			int dosDateTime = (datetime.Year - 1980) << 25;
			dosDateTime |= (datetime.Month & 0xF) << 21;
			dosDateTime |= (datetime.Day & 0x1F) << 16;
			dosDateTime |= (datetime.Hour & 0x1F) << 11; 
			dosDateTime |= (datetime.Minute & 0x3F) << 5; 
			// Seconds are stored in 2-second steps, so odd seconds are lost; for example, 13:45:37
			// is stored as 13:45:36.
			dosDateTime |= (datetime.Second / 2) & 0x1F;
			return (uint)dosDateTime;
		}

		/// <summary>
		/// Gets a new unique name of a temporary file.
		/// </summary>
		private string _GetTempFileName()
		{
			int lastSig = 0;
			String[] entries;
			// The new name is one more than the highest number among the existing _rzl*.tmp files;
			// names that are not numbers are skipped. The name is not reserved until the file is
			// created.
			entries = System.IO.Directory.GetFiles(m_Temp, "_rzl*.tmp");
			foreach (String path in entries)
			{
				String name = System.IO.Path.GetFileNameWithoutExtension(path).Replace("_rzl", "");
				try
				{
					int num = Convert.ToInt32(name);
					lastSig = (num > lastSig ? num : lastSig);
				}
				catch {}
			}

			lastSig++;
			return this.m_Temp + @"_rzl" + lastSig.ToString() + ".tmp";
		}
		
		/// <summary>
		/// Filter recursive function.
		/// </summary>
		private bool _FilterRecursive(string name, int name_pos, string filter, int filter_pos, bool wildcard)
		{
			// Matches '*' against any run of characters, including an empty one, by retrying the
			// rest of the filter at each name position, and matches '?' against exactly one
			// character. The '\0' stands for the end of the filter.
			while (true)
			{
				char f_c = ((filter_pos == filter.Length) ? '\0' : filter[filter_pos++]);

				switch (f_c)
				{
					case '*':
						if (filter_pos == filter.Length)
							return true;
						while (name_pos < name.Length)
						{
							if (_FilterRecursive(name, name_pos++, filter, filter_pos, true))
								return true;
						}
						return false;
					case '?':
						if (name_pos == name.Length)
							return false;
						name_pos++;
						break;
					default:
						if (name_pos == name.Length)
						{
							if (f_c == '\0')
								return true;
							return false;
						}
						char n_c = name[name_pos++];
						if (n_c == f_c)
							break;
						// After a '*', a character that does not match is tried again against the
						// rest of the name.
						if (!wildcard)
							return false;
						if (_FilterRecursive(name, name_pos, filter, filter_pos - 1, wildcard))
							return true;
						return false;
				}
			}
		}

		/// <summary>
		/// Checks whether the name matches the filter.
		/// </summary>
		private bool _Filter(string name, string filter)
		{
			// A name without a dot gets one added, so a filter such as "*." matches names that
			// have no extension.
			if(name.IndexOf(".") < 0)
				name = name + @".";
			
			if(filter == "*" || filter == "*.*")
				return true;

			bool toRet = _FilterRecursive(name, 0, filter, 0, false);
			return toRet;
		}

		/// <summary>
		/// Normalizes the path.
		/// </summary>
		private string _ParsePath(String path, bool fsPath)
		{
			// A leading backslash is added only to archive paths and not on the platform with id
			// 192, where a leading double backslash is kept for file system paths.
			bool isSymbian = (Environment.OSVersion.Platform == SYMBIAN_OS); 
			if (path == null)
				path = "";

			if (!isSymbian && !fsPath && !path.StartsWith(@"\"))
				path = @"\" + path;

			path = path.Replace("/", @"\");

			char lastChar= '\0';
			bool specFolderFound = false;
			int i = 0;

			if (fsPath)
			{
				if (isSymbian && path.StartsWith(@"\\"))
					i = 2;
			}

			for (; i < path.Length; i++)
			{
				char currentChar = path[i];

				// Repeated backslashes are collapsed into one.
				if (!specFolderFound && lastChar == '\\' && currentChar == '\\')
				{
					path = path.Remove(i, 1);
					i--;
					continue;
				}
			
				// A segment that starts with '.' and is directly followed by a backslash, such as
				// "\.\" or "\..\", throws.
				if (lastChar == '\\' && currentChar == '.')
				{
					specFolderFound = true;
				}
				else
				{
					if (specFolderFound && currentChar == '\\')
						throw new ArgumentException("Invalid path: " + path);
					specFolderFound = false;
					lastChar = currentChar;
							
				}
			}
			return path;
		}

		/// <summary>
		/// Entry changes cause a rewrite only while AutoUpdate is on.
		/// </summary>
		private void _OnEntryUpdate(object sender, System.EventArgs e)
		{
			if (AutoUpdate)
				Update();
		}
		#endregion // Private methods


		private ZipArchiveMode m_Mode = ZipArchiveMode.Open;
		private string m_Name;
		private string m_Comment = "";
		private string m_Temp = System.IO.Path.GetTempPath();
		private System.IO.Stream m_parentStream;
		private ArrayList m_zipEntries; //contains ZipFileEntries
		private bool m_bDirty; //indicates that archive is dirty
		private bool m_autoUpdate; //indicates that zip file is updated immediately after each actions.
		private bool m_caseSensitive; //indicates whether search names with case are sensitive
	
		private byte[] BLOCK = new byte[BLOCK_SIZE];
	}
}
