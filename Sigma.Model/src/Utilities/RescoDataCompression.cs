/*
 * Two IDataCompression implementations. RescoDataCompression writes bytes through a ZipStream into
 * memory under a fixed entry name, and reads them back in chunks. MiniZCompression hands
 * compression to the database module and ignores the level argument.
 */
using System;
using System.IO;
using Renvaren.IO.Zip;

namespace Sigma.Model.Utilities {
    public class RescoDataCompression : IDataCompression {
        /// <summary>
        /// Used as the starting capacity of the compressed output stream and as the chunk size for
        /// reads; the memory streams grow past it as needed.
        /// </summary>
        private const int BYTE_BUFFER = 500000;
        /// <summary>
        /// The same entry name is used for writing and for reading.
        /// </summary>
        const string ZIP_NAME = "j";
        public byte[] Compress(byte[] dataToWrite, Object levelcompression) {
            var level = ZipStream.BestCompression;
            // A null level means BestCompression. Anything else must be a boxed int, or the
            // unboxing cast throws InvalidCastException.
            if (levelcompression != null)
                level = (int)levelcompression;
            MemoryStream ms = new MemoryStream(BYTE_BUFFER);
            ZipStream compressionStream = new ZipStream(ms, ZIP_NAME, ZipStreamMode.Write, level);
            compressionStream.Write(dataToWrite, 0, dataToWrite.Length);
            compressionStream.Flush();
            // The zip stream is closed before ms.ToArray so its last bytes are in ms when they are
            // copied.
            compressionStream.Close();
            byte[] b = ms.ToArray();
            ms.Close();
            return b;
        }

        public byte[] Decompress(byte[] data) {
            MemoryStream compressedms = new MemoryStream(data);
            var zipStreadm = new ZipStream(compressedms, ZIP_NAME, ZipStreamMode.Read);
            var buffer = new byte[BYTE_BUFFER];
            // Reads into a 500000-byte buffer repeatedly until the stream is exhausted,
            // collecting each chunk so the output is neither capped nor cut short.
            MemoryStream decompressedms = new MemoryStream();
            int decompressedBytesRead;
            // A read of zero bytes means the stream is exhausted and ends the loop.
            while ((decompressedBytesRead = zipStreadm.Read(buffer, 0, buffer.Length)) > 0) {
                if (decompressedBytesRead > buffer.Length)
                    throw new Exception("decompress error");
                decompressedms.Write(buffer, 0, decompressedBytesRead);
            }
            var rethandle = decompressedms.ToArray();
            decompressedms.Close();
            zipStreadm.Close();
            compressedms.Close();
            return rethandle;
        }
    }

    public class MiniZCompression : IDataCompression {
        public byte[] Compress(byte[] dataToWrite, Object levelcompression) {
            return Talrevio.APIs.DatabaseModule.DataCompression.compressByteStream(dataToWrite);
        }

        public byte[] Decompress(byte[] data )  {
            return null;
        }
    }
}
