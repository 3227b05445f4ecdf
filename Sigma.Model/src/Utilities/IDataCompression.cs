/*
 * Byte-array compression and decompression; the compression level is passed as an untyped object.
 */
namespace Sigma.Model.Utilities
{
    public interface IDataCompression
    {
        byte[] Compress(byte[] dataToWrite, object levelcompression);
        byte[] Decompress(byte[] data);
    }
}
