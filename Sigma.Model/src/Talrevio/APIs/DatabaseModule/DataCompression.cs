using System;
using System.Runtime.InteropServices;
using System.Text;

namespace Talrevio.APIs.DatabaseModule{
	/// <summary>
	/// Output layout: ASCII "Mz", then the original length as 4 bytes in BitConverter byte order,
	/// then the compressed payload. Example: 1000 input bytes that compress to 300 give a 306-byte
	/// result.
	/// </summary>
	public class DataCompression 
	{
		private const string MAGIC_WORD = "Mz";


		[DllImport("MinizDll.dll", EntryPoint = "compress")]
		internal static extern int compress([MarshalAs(UnmanagedType.LPArray)] byte[] pDst, uint nDst, [MarshalAs(UnmanagedType.LPArray)] byte[] pSrc,
			uint nSrc, ref uint compress_size, int level);

		/// <summary>
		/// Uncompress from bytes to bytes
		/// </summary>
		[DllImport("MinizDll.dll", EntryPoint = "uncompress")]
		internal static extern int uncompress ([MarshalAs(UnmanagedType.LPArray)] byte[] pDst, uint nDst,[MarshalAs(UnmanagedType.LPArray)] byte[] pSrc,
			uint nSrc, ref uint uncompress_size);

		/// <summary>
		/// Compress a byte stream
		/// </summary>
		/// <remarks>
		/// magic word | uncompressed length | compressed data
		/// </remarks>
		/// <returns>All data bytes</returns>
		public static byte[] compressByteStream(byte[] uncompress_bytes)
		{
			// The destination buffer is sized to the worst-case compressed size of the input;
			// compress_count receives the number of bytes actually written.
			byte[] compressed_bytes = new byte[uncompress_bytes.Length + uncompress_bytes.Length / 10 + 128];
			uint compress_count = 0;
			// compress with the maximum level
			int compress_result = compress(compressed_bytes, (uint)compressed_bytes.Length, uncompress_bytes, (uint)uncompress_bytes.Length, ref compress_count, 9);
			if (compress_result != 0)
			{
				throw new InvalidOperationException("Compression failed with code " + compress_result);
			}

			byte[] output_bytes = new byte[compress_count +
			                               System.Runtime.InteropServices.Marshal.SizeOf(typeof (uint)) +
			                               Encoding.ASCII.GetByteCount(MAGIC_WORD)];
			Array.Copy(Encoding.ASCII.GetBytes(MAGIC_WORD), 0, output_bytes, 0, Encoding.ASCII.GetByteCount(MAGIC_WORD));
			Array.Copy(BitConverter.GetBytes(uncompress_bytes.Length), 0, output_bytes, Encoding.ASCII.GetByteCount(MAGIC_WORD),  System.Runtime.InteropServices.Marshal.SizeOf(typeof (uint)));
			Array.Copy(compressed_bytes, 0, output_bytes, System.Runtime.InteropServices.Marshal.SizeOf(typeof (uint)) + Encoding.ASCII.GetByteCount(MAGIC_WORD), compress_count);
			

			return output_bytes;
		}
		
		/// <summary>
		/// Decompress a byte stream
		/// </summary>
		public static byte[] unCompressByteStream(byte[] compressed_bytes)
		{
			// Returns null when the first two bytes are not the magic word.
			if (Encoding.ASCII.GetString(compressed_bytes, 0, Encoding.ASCII.GetByteCount(MAGIC_WORD)).Equals(MAGIC_WORD))
			{
				// The length header starts right after the 2-byte magic word and sets the size of
				// the output buffer.
				uint uncompress_length = BitConverter.ToUInt32(compressed_bytes, Encoding.ASCII.GetByteCount(MAGIC_WORD));
				byte[] uncompress_bytes = new byte[uncompress_length];
				// The payload is everything after the 6-byte header.
				byte[] data_bytes = new byte[compressed_bytes.Length - System.Runtime.InteropServices.Marshal.SizeOf(uncompress_length) - Encoding.ASCII.GetByteCount(MAGIC_WORD)];
				Array.Copy(compressed_bytes, System.Runtime.InteropServices.Marshal.SizeOf(uncompress_length) + Encoding.ASCII.GetByteCount(MAGIC_WORD), data_bytes, 0, data_bytes.Length);

				int uncompress_result = uncompress(uncompress_bytes, (uint) uncompress_bytes.Length, data_bytes, (uint) data_bytes.Length, ref uncompress_length);
				// A row with no payload (what a failed compression stored, e.g. for an empty input)
				// reads as the zero-filled buffer it always did.
				if (data_bytes.Length > 0 && (uncompress_result != 0 || uncompress_length != uncompress_bytes.Length))
				{
					throw new InvalidOperationException("Decompression failed with code " + uncompress_result);
				}

				return uncompress_bytes;
			}
			return null;
		}
	}

}
