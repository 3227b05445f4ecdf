// Stand-in: the archive's in-memory entry record and its helpers, written from ZipArchive.cs.
using System;
using System.Collections;

namespace Renvaren.IO.Zip.Internals
{
	/// <summary>
	/// State flags of an archive entry.
	/// </summary>
	[Flags]
	internal enum ZipFileFlags
	{
		ZipEntry_Directory = 0x01,
		ZipEntry_Encrypted = 0x02,
		ZipEntry_Extended = 0x04,
		ZipEntry_Deflated = 0x08,
		ZipEntry_Stored = 0x10
	}

	/// <summary>
	/// One entry of the archive as read from the central directory or made new.
	/// </summary>
	internal class ZipFileEntry
	{
		/// <summary>Raised when the entry's data changed (its write stream closed).</summary>
		internal event EventHandler Update;

		internal string m_fileName;
		internal string m_comment;
		internal byte[] m_extraBytes;
		internal ZipFileFlags m_flags;
		// A new entry has no place in the archive yet, so it sorts after every stored one.
		internal int m_offsetToLocalHeader = int.MaxValue;
		internal int m_offsetToCentralDir;
		internal uint m_size;
		internal uint m_compSize;
		internal uint m_crc;
		internal DateTime m_modDate = DateTime.Now;
		internal byte m_level;
		internal string m_tempFile = "";
		internal ZipStream m_stream;
		internal bool m_new;
		internal bool m_ignore;
		internal bool bDirty;
		private bool m_removed;

		internal string GetName(bool caseSensitive)
		{
			return caseSensitive ? m_fileName : m_fileName.ToLower();
		}

		internal bool IsDirectory()
		{
			return (m_flags & ZipFileFlags.ZipEntry_Directory) != 0;
		}

		internal bool IsRemoved()
		{
			return m_removed;
		}

		internal void Remove()
		{
			m_removed = true;
			bDirty = true;
		}

		internal void Rename(string name)
		{
			m_fileName = name;
			bDirty = true;
		}

		internal bool IsOpened()
		{
			return m_stream != null;
		}

		internal void OnOpen(ZipStream stream)
		{
			m_stream = stream;
		}

		/// <summary>
		/// A closed write stream has finished the entry's temp data: sizes and CRC are taken
		/// from it and the temp file is closed so Update can copy it in.
		/// </summary>
		internal void OnClose(object sender, EventArgs e)
		{
			ZipStream stream = (ZipStream)sender;
			m_stream = null;
			if (stream.Mode != ZipStreamMode.Write)
				return;

			m_size = (uint)stream.Length;
			m_compSize = (uint)stream.CompressedLength;
			m_crc = (uint)stream.Crc;
			stream.BaseStream.Close();
			bDirty = true;
			if (Update != null)
				Update(this, EventArgs.Empty);
		}
	}

	/// <summary>
	/// Orders entries by the position of their local header.
	/// </summary>
	internal class ZipFileEntryLocalHeaderComparer : IComparer
	{
		public int Compare(object x, object y)
		{
			return ((ZipFileEntry)x).m_offsetToLocalHeader.CompareTo(((ZipFileEntry)y).m_offsetToLocalHeader);
		}
	}

	/// <summary>
	/// CRC-32 (polynomial 0xEDB88320) as zip uses it.
	/// </summary>
	internal static class Crc32
	{
		private static readonly uint[] s_table = MakeTable();

		private static uint[] MakeTable()
		{
			uint[] table = new uint[256];
			for (uint n = 0; n < 256; n++)
			{
				uint c = n;
				for (int k = 0; k < 8; k++)
					c = (c & 1) != 0 ? 0xEDB88320 ^ (c >> 1) : c >> 1;
				table[n] = c;
			}
			return table;
		}

		/// <summary>One raw step, without the pre- and post-inversion.</summary>
		internal static uint Step(uint crc, byte b)
		{
			return s_table[(crc ^ b) & 0xff] ^ (crc >> 8);
		}

		/// <summary>Continues a finished CRC value over more bytes.</summary>
		internal static uint Update(uint crc, byte[] buffer, int offset, int count)
		{
			uint c = crc ^ 0xFFFFFFFF;
			for (int i = 0; i < count; i++)
				c = s_table[(c ^ buffer[offset + i]) & 0xff] ^ (c >> 8);
			return c ^ 0xFFFFFFFF;
		}
	}
}
