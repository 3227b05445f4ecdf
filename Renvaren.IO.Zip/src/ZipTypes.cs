// Stand-in: the enums, delegates and small classes of Renvaren.IO.Zip that ZipArchive.cs names,
// written from its callers.
using System;
using System.IO;

namespace Renvaren.IO.Zip
{
	/// <summary>
	/// Opening mode of an archive.
	/// </summary>
	public enum ZipArchiveMode
	{
		Open,
		OpenOrCreate,
		Create,
		CreateNew
	}

	/// <summary>
	/// Opening mode of an archive entry.
	/// </summary>
	public enum ZipFileMode
	{
		Extract,
		Add,
		Replace,
		AddReplace
	}

	/// <summary>
	/// Direction of a <see cref="ZipStream"/>.
	/// </summary>
	public enum ZipStreamMode
	{
		Read,
		Write
	}

	/// <summary>
	/// Result codes of the archive's internal operations.
	/// </summary>
	public enum ZipArchiveError
	{
		OK,
		Read,
		InvalidSignature,
		Corrupt,
		NoMultiPart
	}

	/// <summary>
	/// Progress callback of Add and Extract.
	/// </summary>
	public delegate void ProgressDelegate(object sender, string fileName, int percent);

	/// <summary>
	/// Asks for the password of an encrypted entry.
	/// </summary>
	public delegate void PasswordRequiredHandler(object sender, PasswordEventArgs e);

	/// <summary>
	/// Arguments of the PasswordRequired event.
	/// </summary>
	public class PasswordEventArgs : EventArgs
	{
		private string m_fileName;
		private string m_password = "";

		public PasswordEventArgs(string fileName)
		{
			m_fileName = fileName;
		}

		public string FileName
		{
			get { return m_fileName; }
		}

		public string Password
		{
			get { return m_password; }
			set { m_password = value; }
		}
	}

	/// <summary>
	/// Thrown when the archive structure is damaged.
	/// </summary>
	public class ArchiveCorruptedException : IOException
	{
		public ArchiveCorruptedException(string message) : base(message)
		{
		}
	}

	/// <summary>
	/// Attributes of an archive entry.
	/// </summary>
	public class ZipFileAttributes
	{
		private FileAttributes m_attributes;
		private long m_compressedSize;
		private int m_crc;
		private DateTime m_modificationDate;
		private long m_size;

		public FileAttributes Attributes { get { return m_attributes; } }
		public long CompressedSize { get { return m_compressedSize; } }
		public int Crc { get { return m_crc; } }
		public DateTime ModificationDate { get { return m_modificationDate; } }
		public long Size { get { return m_size; } }

		internal void SetAttributes(FileAttributes attributes) { m_attributes = attributes; }
		internal void SetCompressedSize(long size) { m_compressedSize = size; }
		internal void SetCrc(int crc) { m_crc = crc; }
		internal void SetModificationDate(DateTime date) { m_modificationDate = date; }
		internal void SetSize(long size) { m_size = size; }
	}
}
