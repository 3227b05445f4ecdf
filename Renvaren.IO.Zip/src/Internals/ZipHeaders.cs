// Stand-in: the zip record layouts (PKWARE APPNOTE) that ZipArchive.cs reads and writes,
// all little-endian.
using System;
using System.IO;

namespace Renvaren.IO.Zip.Internals
{
	/// <summary>
	/// Little-endian field helpers shared by the header records.
	/// </summary>
	internal static class HeaderIO
	{
		/// <summary>
		/// Loops because Stream.Read may return fewer bytes than asked. It stops early only at the
		/// end of the stream and returns the count actually read, so a result below count means the
		/// data ran short.
		/// </summary>
		internal static int ReadFully(Stream stream, byte[] buffer, int count)
		{
			int total = 0;
			while (total < count)
			{
				int n = stream.Read(buffer, total, count - total);
				if (n <= 0)
					break;
				total += n;
			}
			return total;
		}

		internal static ushort U16(byte[] b, int pos)
		{
			// Little-endian: the first byte is the low one, so bytes 0x50 0x4B read as 0x4B50.
			return (ushort)(b[pos] | (b[pos + 1] << 8));
		}

		internal static uint U32(byte[] b, int pos)
		{
			// Built in int and cast to uint, so a top byte of 0x80 or more still yields the right
			// unsigned value.
			return (uint)(b[pos] | (b[pos + 1] << 8) | (b[pos + 2] << 16) | (b[pos + 3] << 24));
		}

		internal static void Put16(byte[] b, int pos, int value)
		{
			// Only the low 16 bits of value are kept.
			b[pos] = (byte)value;
			b[pos + 1] = (byte)(value >> 8);
		}

		internal static void Put32(byte[] b, int pos, uint value)
		{
			b[pos] = (byte)value;
			b[pos + 1] = (byte)(value >> 8);
			b[pos + 2] = (byte)(value >> 16);
			b[pos + 3] = (byte)(value >> 24);
		}
	}

	/// <summary>
	/// Local file header: the fixed 30-byte part in front of each entry's data.
	/// </summary>
	internal class LocalFileHeader
	{
		/// <summary>
		/// The signature and version are defaults for writing; Read overwrites them with whatever
		/// it finds, signature included, without checking it.
		/// </summary>
		internal uint m_sig = 0x04034b50;
		internal ushort m_version = 20;
		internal ushort m_flags;
		internal ushort m_compMethod;
		/// <summary>
		/// Record bytes 10 to 13: the DOS time in the low word, the DOS date in the high word.
		/// </summary>
		internal uint m_modDate;
		internal uint m_crc32;
		internal uint m_compSize;
		internal uint m_size;
		/// <summary>
		/// Lengths of the name and extra field that follow the 30 bytes; neither is read or written
		/// here.
		/// </summary>
		internal ushort m_nameLength;
		internal ushort m_extraLength;

		/// <summary>
		/// Returns the number of bytes read; below 30 the fields keep their previous values, so the
		/// result must be checked first.
		/// </summary>
		internal int Read(Stream stream)
		{
			byte[] b = new byte[30];
			int read = HeaderIO.ReadFully(stream, b, 30);
			if (read != 30)
				return read;
			m_sig = HeaderIO.U32(b, 0);
			m_version = HeaderIO.U16(b, 4);
			m_flags = HeaderIO.U16(b, 6);
			m_compMethod = HeaderIO.U16(b, 8);
			m_modDate = HeaderIO.U32(b, 10);
			m_crc32 = HeaderIO.U32(b, 14);
			m_compSize = HeaderIO.U32(b, 18);
			m_size = HeaderIO.U32(b, 22);
			m_nameLength = HeaderIO.U16(b, 26);
			m_extraLength = HeaderIO.U16(b, 28);
			return read;
		}

		internal void Write(Stream stream)
		{
			byte[] b = new byte[30];
			HeaderIO.Put32(b, 0, m_sig);
			HeaderIO.Put16(b, 4, m_version);
			HeaderIO.Put16(b, 6, m_flags);
			HeaderIO.Put16(b, 8, m_compMethod);
			HeaderIO.Put32(b, 10, m_modDate);
			HeaderIO.Put32(b, 14, m_crc32);
			HeaderIO.Put32(b, 18, m_compSize);
			HeaderIO.Put32(b, 22, m_size);
			HeaderIO.Put16(b, 26, m_nameLength);
			HeaderIO.Put16(b, 28, m_extraLength);
			stream.Write(b, 0, 30);
		}
	}

	/// <summary>
	/// Data descriptor written after the data of an entry whose general purpose bit 3 is set.
	/// </summary>
	internal class ExtendedFileHeader
	{
		/// <summary>
		/// Write-only: signature, CRC and both sizes, 16 bytes in all.
		/// </summary>
		internal uint m_sig = 0x08074b50;
		internal uint m_crc32;
		internal uint m_compSize;
		internal uint m_size;

		internal void Write(Stream stream)
		{
			byte[] b = new byte[16];
			HeaderIO.Put32(b, 0, m_sig);
			HeaderIO.Put32(b, 4, m_crc32);
			HeaderIO.Put32(b, 8, m_compSize);
			HeaderIO.Put32(b, 12, m_size);
			stream.Write(b, 0, 16);
		}
	}

	/// <summary>
	/// Central directory file header: the fixed 46-byte part of each central directory record.
	/// </summary>
	internal class CentralDirectoryHeader
	{
		internal uint m_sig = 0x02014b50;
		internal ushort m_versionMadeBy = 20;
		internal ushort m_versionNeeded = 20;
		internal ushort m_flags;
		internal ushort m_compMethod;
		internal uint m_modDate;
		internal uint m_crc32;
		internal uint m_compSize;
		internal uint m_size;
		internal ushort m_nameLength;
		internal ushort m_extraLength;
		internal ushort m_commentLength;
		internal ushort m_diskNumberStart;
		internal ushort m_internalAttr;
		internal uint m_externalAttr;
		/// <summary>
		/// Held as int: an offset of 2^31 or more reads back negative, and Write turns it into the
		/// same four bytes.
		/// </summary>
		internal int m_offsetToLocalHeader;

		/// <summary>
		/// Returns the bytes read, with the fields unchanged below 46; the name, extra field and
		/// comment after the fixed part stay in the stream.
		/// </summary>
		internal int Read(Stream stream)
		{
			byte[] b = new byte[46];
			int read = HeaderIO.ReadFully(stream, b, 46);
			if (read != 46)
				return read;
			m_sig = HeaderIO.U32(b, 0);
			m_versionMadeBy = HeaderIO.U16(b, 4);
			m_versionNeeded = HeaderIO.U16(b, 6);
			m_flags = HeaderIO.U16(b, 8);
			m_compMethod = HeaderIO.U16(b, 10);
			m_modDate = HeaderIO.U32(b, 12);
			m_crc32 = HeaderIO.U32(b, 16);
			m_compSize = HeaderIO.U32(b, 20);
			m_size = HeaderIO.U32(b, 24);
			m_nameLength = HeaderIO.U16(b, 28);
			m_extraLength = HeaderIO.U16(b, 30);
			m_commentLength = HeaderIO.U16(b, 32);
			m_diskNumberStart = HeaderIO.U16(b, 34);
			m_internalAttr = HeaderIO.U16(b, 36);
			m_externalAttr = HeaderIO.U32(b, 38);
			m_offsetToLocalHeader = (int)HeaderIO.U32(b, 42);
			return read;
		}

		internal void Write(Stream stream)
		{
			byte[] b = new byte[46];
			HeaderIO.Put32(b, 0, m_sig);
			HeaderIO.Put16(b, 4, m_versionMadeBy);
			HeaderIO.Put16(b, 6, m_versionNeeded);
			HeaderIO.Put16(b, 8, m_flags);
			HeaderIO.Put16(b, 10, m_compMethod);
			HeaderIO.Put32(b, 12, m_modDate);
			HeaderIO.Put32(b, 16, m_crc32);
			HeaderIO.Put32(b, 20, m_compSize);
			HeaderIO.Put32(b, 24, m_size);
			HeaderIO.Put16(b, 28, m_nameLength);
			HeaderIO.Put16(b, 30, m_extraLength);
			HeaderIO.Put16(b, 32, m_commentLength);
			HeaderIO.Put16(b, 34, m_diskNumberStart);
			HeaderIO.Put16(b, 36, m_internalAttr);
			HeaderIO.Put32(b, 38, m_externalAttr);
			HeaderIO.Put32(b, 42, (uint)m_offsetToLocalHeader);
			stream.Write(b, 0, 46);
		}
	}

	/// <summary>
	/// End of central directory record. Read takes the 18 bytes that follow the signature (the
	/// caller has already read it) and then the archive comment; Write puts out the signature,
	/// the 18 bytes and the comment.
	/// </summary>
	internal class EndDirectoryHeader
	{
		internal ushort m_diskNumber;
		internal ushort m_centralDirectoryStartDiskNumber;
		internal ushort m_numEntries;
		internal ushort m_totalNumEntries;
		/// <summary>
		/// m_size and m_offsetToStart are cast from uint, so values of 2^31 or more come out
		/// negative.
		/// </summary>
		internal int m_size;
		internal int m_offsetToStart;
		internal string m_comment = "";
		/// <summary>Position of the record's signature in the archive.</summary>
		internal int m_offset;

		/// <summary>
		/// Returns 18 once the fixed part is complete, even when the comment runs short; a short
		/// comment decodes only the bytes present, and a zero length leaves it empty.
		/// </summary>
		internal int Read(Stream stream)
		{
			byte[] b = new byte[18];
			int read = HeaderIO.ReadFully(stream, b, 18);
			if (read != 18)
				return read;
			m_diskNumber = HeaderIO.U16(b, 0);
			m_centralDirectoryStartDiskNumber = HeaderIO.U16(b, 2);
			m_numEntries = HeaderIO.U16(b, 4);
			m_totalNumEntries = HeaderIO.U16(b, 6);
			m_size = (int)HeaderIO.U32(b, 8);
			m_offsetToStart = (int)HeaderIO.U32(b, 12);
			int commentLength = HeaderIO.U16(b, 16);
			m_comment = "";
			if (commentLength > 0)
			{
				byte[] comment = new byte[commentLength];
				int n = HeaderIO.ReadFully(stream, comment, commentLength);
				m_comment = ZipArchive.Encoding.GetString(comment, 0, n);
			}
			return read;
		}

		internal void Write(Stream stream)
		{
			// The length field counts encoded bytes rather than characters, and Put16 keeps only
			// its low 16 bits.
			byte[] comment = string.IsNullOrEmpty(m_comment) ? new byte[0] : ZipArchive.Encoding.GetBytes(m_comment);
			// 22 bytes: the 4-byte signature that Read leaves to its caller, then the 18 bytes
			// Read takes.
			byte[] b = new byte[22];
			HeaderIO.Put32(b, 0, 0x06054b50);
			HeaderIO.Put16(b, 4, m_diskNumber);
			HeaderIO.Put16(b, 6, m_centralDirectoryStartDiskNumber);
			HeaderIO.Put16(b, 8, m_numEntries);
			HeaderIO.Put16(b, 10, m_totalNumEntries);
			HeaderIO.Put32(b, 12, (uint)m_size);
			HeaderIO.Put32(b, 16, (uint)m_offsetToStart);
			HeaderIO.Put16(b, 20, comment.Length);
			stream.Write(b, 0, 22);
			if (comment.Length > 0)
				stream.Write(comment, 0, comment.Length);
		}
	}
}
