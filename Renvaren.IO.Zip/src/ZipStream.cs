// Stand-in: the data stream of one zip entry, written from its callers (ZipArchive.cs and
// Sigma.Model RescoDataCompression). Compressed data is raw deflate (System.IO.Compression), as a
// zip entry of method 8 holds it; with UseHeader off the data is stored as it is (method 0).
// A password turns on the traditional PKWARE encryption with its 12-byte header.
using System;
using System.IO;
using System.IO.Compression;
using Renvaren.IO.Zip.Internals;

namespace Renvaren.IO.Zip
{
	/// <summary>
	/// Reads or writes the data of a single zip entry over a base stream.
	/// </summary>
	public class ZipStream : Stream
	{
		/// <summary>Compression level used when none is given.</summary>
		public const int DefaultCompression = -1;
		/// <summary>Highest compression level.</summary>
		public const int BestCompression = 9;

		/// <summary>Raised once when the stream is closed.</summary>
		public event EventHandler Closed;

		private Stream m_baseStream;
		private string m_name;
		private ZipStreamMode m_mode;
		private int m_level;
		private string m_password;
		private int m_passHelper;
		private bool m_useHeader = true;

		private bool m_started;
		private bool m_closed;
		private bool m_anyWritten;
		private RawStream m_raw;
		private Stream m_data;
		private long m_position;
		private long m_length = -1;
		private uint m_crc;

		public ZipStream(Stream baseStream, string name, ZipStreamMode mode)
			: this(baseStream, name, mode, DefaultCompression, null, 0)
		{
		}

		public ZipStream(Stream baseStream, string name, ZipStreamMode mode, int level)
			: this(baseStream, name, mode, level, null, 0)
		{
		}

		public ZipStream(Stream baseStream, string name, ZipStreamMode mode, string password, int passHelper)
			: this(baseStream, name, mode, DefaultCompression, password, passHelper)
		{
		}

		/// <param name="passHelper">Its highest byte is the check byte of the encryption header.</param>
		public ZipStream(Stream baseStream, string name, ZipStreamMode mode, int level, string password, int passHelper)
		{
			if (baseStream == null)
				throw new ArgumentNullException("baseStream");
			m_baseStream = baseStream;
			m_name = name;
			m_mode = mode;
			m_level = level;
			m_password = password;
			m_passHelper = passHelper;
		}

		/// <summary>
		/// Whether the data is compressed (true, the default) or stored. Set before the first
		/// Read or Write.
		/// </summary>
		public bool UseHeader
		{
			get { return m_useHeader; }
			set { m_useHeader = value; }
		}

		/// <summary>CRC-32 of the uncompressed data read or written so far.</summary>
		public int Crc
		{
			get { return (int)m_crc; }
		}

		/// <summary>The stream the entry's data is read from or written to.</summary>
		public Stream BaseStream
		{
			get { return m_baseStream; }
		}

		internal ZipStreamMode Mode
		{
			get { return m_mode; }
		}

		/// <summary>Bytes written to the base stream, encryption header included.</summary>
		internal long CompressedLength
		{
			get { return m_raw == null ? 0 : m_raw.Count; }
		}

		public override bool CanRead
		{
			get { return m_mode == ZipStreamMode.Read && !m_closed; }
		}

		public override bool CanWrite
		{
			get { return m_mode == ZipStreamMode.Write && !m_closed; }
		}

		public override bool CanSeek
		{
			get { return false; }
		}

		/// <summary>
		/// Uncompressed length: the bytes written so far, or in read mode the length given by
		/// SetLength (-1 when unknown: reading then runs to the end of the data).
		/// </summary>
		public override long Length
		{
			get { return m_mode == ZipStreamMode.Write ? m_position : m_length; }
		}

		/// <summary>Uncompressed bytes read or written so far.</summary>
		public override long Position
		{
			get { return m_position; }
			set { throw new NotSupportedException(); }
		}

		public override void SetLength(long value)
		{
			m_length = value;
		}

		public override long Seek(long offset, SeekOrigin origin)
		{
			throw new NotSupportedException();
		}

		private void Start()
		{
			if (m_started)
				return;
			m_started = true;
			m_raw = new RawStream(m_baseStream);
			if (!string.IsNullOrEmpty(m_password))
			{
				m_raw.InitKeys(m_password);
				byte check = (byte)((uint)m_passHelper >> 24);
				byte[] header = new byte[12];
				if (m_mode == ZipStreamMode.Write)
				{
					new Random().NextBytes(header);
					header[11] = check;
					m_raw.Write(header, 0, 12);
				}
				else
				{
					if (HeaderIO.ReadFully(m_raw, header, 12) != 12 || header[11] != check)
						throw new IOException("Invalid password.");
				}
			}

			if (!m_useHeader)
				m_data = m_raw;
			else if (m_mode == ZipStreamMode.Read)
				m_data = new DeflateStream(m_raw, CompressionMode.Decompress, true);
		}

		private Stream Deflater()
		{
			if (m_data == null)
			{
				CompressionLevel level = CompressionLevel.Optimal;
				if (m_level == 0)
					level = CompressionLevel.NoCompression;
				else if (m_level > 0 && m_level < 4)
					level = CompressionLevel.Fastest;
				m_data = new DeflateStream(m_raw, level, true);
			}
			return m_data;
		}

		public override int Read(byte[] buffer, int offset, int count)
		{
			if (m_mode != ZipStreamMode.Read || m_closed)
				throw new NotSupportedException();
			Start();
			if (m_length >= 0 && count > m_length - m_position)
				count = (int)(m_length - m_position);
			int total = 0;
			while (total < count)
			{
				int n = m_data.Read(buffer, offset + total, count - total);
				if (n <= 0)
					break;
				total += n;
			}
			m_crc = Crc32.Update(m_crc, buffer, offset, total);
			m_position += total;
			return total;
		}

		public override void Write(byte[] buffer, int offset, int count)
		{
			if (m_mode != ZipStreamMode.Write || m_closed)
				throw new NotSupportedException();
			Start();
			if (count <= 0)
				return;
			if (m_useHeader)
				Deflater().Write(buffer, offset, count);
			else
				m_raw.Write(buffer, offset, count);
			m_anyWritten = true;
			m_crc = Crc32.Update(m_crc, buffer, offset, count);
			m_position += count;
		}

		public override void Flush()
		{
			if (m_data != null && m_mode == ZipStreamMode.Write)
				m_data.Flush();
			m_baseStream.Flush();
		}

		/// <summary>
		/// Finishes the compressed data (its last block) in write mode. The base stream stays
		/// open; it belongs to the caller.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			if (disposing && !m_closed)
			{
				if (m_mode == ZipStreamMode.Write)
				{
					Start();
					if (m_useHeader && !m_anyWritten)
						m_raw.Write(new byte[] { 0x03, 0x00 }, 0, 2); // an empty final deflate block
					else if (m_useHeader)
						m_data.Close();
					m_baseStream.Flush();
				}
				else if (m_data != null && m_data != m_raw)
					m_data.Close();
				m_closed = true;
				if (Closed != null)
					Closed(this, EventArgs.Empty);
			}
			base.Dispose(disposing);
		}

		/// <summary>
		/// The base stream as the compressed side sees it: counts written bytes and applies the
		/// PKWARE stream cipher when keys are set.
		/// </summary>
		private class RawStream : Stream
		{
			private Stream m_base;
			private bool m_encrypted;
			private uint m_key0, m_key1, m_key2;
			internal long Count;

			internal RawStream(Stream baseStream)
			{
				m_base = baseStream;
			}

			internal void InitKeys(string password)
			{
				m_encrypted = true;
				m_key0 = 0x12345678;
				m_key1 = 0x23456789;
				m_key2 = 0x34567890;
				foreach (byte b in ZipArchive.Encoding.GetBytes(password))
					UpdateKeys(b);
			}

			private void UpdateKeys(byte b)
			{
				m_key0 = Crc32.Step(m_key0, b);
				m_key1 = (m_key1 + (m_key0 & 0xff)) * 134775813 + 1;
				m_key2 = Crc32.Step(m_key2, (byte)(m_key1 >> 24));
			}

			private byte KeyByte()
			{
				uint temp = (m_key2 | 2) & 0xffff;
				return (byte)((temp * (temp ^ 1)) >> 8);
			}

			public override int Read(byte[] buffer, int offset, int count)
			{
				int n = m_base.Read(buffer, offset, count);
				if (m_encrypted)
					for (int i = offset; i < offset + n; i++)
					{
						buffer[i] = (byte)(buffer[i] ^ KeyByte());
						UpdateKeys(buffer[i]);
					}
				return n;
			}

			public override void Write(byte[] buffer, int offset, int count)
			{
				byte[] data = buffer;
				if (m_encrypted)
				{
					data = new byte[count];
					for (int i = 0; i < count; i++)
					{
						byte plain = buffer[offset + i];
						data[i] = (byte)(plain ^ KeyByte());
						UpdateKeys(plain);
					}
					offset = 0;
				}
				m_base.Write(data, offset, count);
				Count += count;
			}

			public override bool CanRead { get { return m_base.CanRead; } }
			public override bool CanWrite { get { return m_base.CanWrite; } }
			public override bool CanSeek { get { return false; } }
			public override long Length { get { throw new NotSupportedException(); } }
			public override long Position
			{
				get { throw new NotSupportedException(); }
				set { throw new NotSupportedException(); }
			}
			public override void Flush() { m_base.Flush(); }
			public override long Seek(long offset, SeekOrigin origin) { throw new NotSupportedException(); }
			public override void SetLength(long value) { throw new NotSupportedException(); }
		}
	}
}
